/*
 * When tyres enter this trigger, their parent object is attached to the lift rod so it moves with
 * the lift, and the enter-machine button appears. Leaving the trigger hides the button.
 */
using UnityEngine;

public class LiftBaseCollider : MonoBehaviour
{
    public GameObject liftRod;
    public UISprite enterMachineButton;
    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.CompareTag("VehicleTyres")){
            col.gameObject.transform.parent.transform.parent = liftRod.transform;
            enterMachineButton.enabled = true;
        }
    }
    void OnTriggerExit(Collider col)
    {
        if(col.gameObject.CompareTag("VehicleTyres")){
            enterMachineButton.enabled = false;
        }
    }
}
