/*
 * When a Player enters, fades in the machine panel, disables the touchManager camera and switches
 * from the third-person camera to the machine camera.
 */
using UnityEngine;

public class MachineOnOffScript : MonoBehaviour {
    public Camera touchManager;
    public GameObject tpcCamera;
    public GameObject machineCamera;

    public TweenAlpha machineControlsPanel;
    void OnTriggerEnter(Collider col){
        if(col.gameObject.CompareTag("Player")){
            machineControlsPanel.PlayForward();
            touchManager.enabled = false;
            tpcCamera.SetActive(false);
            machineCamera.SetActive(true);
        }
    }
}
