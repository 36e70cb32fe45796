/*
 * Returns control to a car leaving the lift. When a Vehicle enters, the vehicle camera follows it
 * and its CarController turns on. The vehicle controls replace the parking controls, the car is
 * unparented and the machine cameras are hidden. This trigger then stays off until
 * LiftControls.UpButton turns it on again.
 */
using UnityEngine;

public class NullParentCollider : MonoBehaviour
{
    public GameObject vehicleCamera;
    public TweenAlpha vehicleControls;
    public TweenAlpha parkingControls;
    public VehicleCamera vCamera;

    public GameObject machineCameraContainer;
    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.CompareTag("Vehicle")){
            vCamera.target = col.gameObject.transform;
            vehicleCamera.SetActive(true);
            col.gameObject.GetComponent<CarController>().enabled = true;
            vehicleControls.PlayForward();
            parkingControls.PlayReverse();
            col.gameObject.transform.parent = null;
            machineCameraContainer.SetActive(false);
            gameObject.SetActive(false);
        }
    }
}
