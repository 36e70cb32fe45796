/*
 * When a Vehicle enters, switches to lift control. It fades the lift panel in and the vehicle
 * panel out, swaps cameras, detaches the car and deactivates this trigger so it fires once.
 */
using UnityEngine;

public class LiftControlsActive : MonoBehaviour
{
    public GameObject vehicleCamera;
    public GameObject liftCamera;
    public TweenAlpha vehicleControls;
    public TweenAlpha liftControls;
    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.CompareTag("Vehicle")){
            liftControls.PlayForward();
            vehicleControls.PlayReverse();
            vehicleCamera.SetActive(false);
            liftCamera.SetActive(true);
            gameObject.SetActive(false);
            col.transform.parent = null;
        }
    }
}
