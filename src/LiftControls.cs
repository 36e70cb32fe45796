/*
 * Drives the parking lift from UI buttons. The buttons only change index counters; Update moves
 * the lift each frame. Position moves toward liftHeights[heightCounter] at 2 units per second, and
 * the Y angle toward rotations[rotationCounter] at 40 degrees per second. The power button, which
 * returns to driving, shows only at height index 0. Other buttons cycle four cameras, play lift
 * rod animations, or swap between vehicle and lift views.
 */
using UnityEngine;

public class LiftControls : MonoBehaviour
{
    public GameObject lift;
    public GameObject liftRod;
    public GameObject nullParentCollider;
    public GameObject vehicleCamera;
    public GameObject machineCameraContainer;

    public UISprite powerButton;

    public TweenAlpha vehicleControlsPanel;
    public TweenAlpha liftControlsPanel;

    public Camera[] cameras;

    /// <summary>
    /// The counters need liftHeights to hold at least 6 entries (indices 0 to 5), rotations 10 (0
    /// to 9) and cameras 4 (0 to 3).
    /// </summary>
    public Transform[] liftHeights;
    public float[] rotations;

    int rotationCounter;
    public int heightCounter;
    int cameraCounter;

	// Use this for initialization
	void Start () {
        heightCounter = 0;
        rotationCounter = 0;
        cameraCounter = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(lift.transform!= liftHeights[heightCounter]){
            lift.transform.position = Vector3.MoveTowards(lift.transform.position, liftHeights[heightCounter].position, Time.deltaTime*2);
        }
        if (lift.transform.localEulerAngles.y != rotations[rotationCounter])
        {
            // The Euler angles move as a plain vector toward (0, target, 0), so X and Z are also
            // pulled to 0. Going from 350 to 10 degrees passes through 180 instead of wrapping.
            lift.transform.localEulerAngles = Vector3.MoveTowards(lift.transform.localEulerAngles, new Vector3(0, rotations[rotationCounter], 0), Time.deltaTime * 40);
        }

        if(heightCounter == 0){
            powerButton.enabled = true;
        }else{
            powerButton.enabled = false;
        }
	}

    #region UI COMPONENTS
    public void RotateRightButton()
    {
        // Wraps from 9 back to 0, giving ten rotation steps; RotateLeftButton wraps the other way.
        if (rotationCounter != 9)
        {
            rotationCounter++;
        }
        else
        {
            rotationCounter = 0;
        }
    }
    public void RotateLeftButton()
    {
        if (rotationCounter != 0)
        {
            rotationCounter--;
        }
        else
        {
            rotationCounter = 9;
        }
    }
    public void CameraButton()
    {
        // Cycles through 0 to 3, enables the new camera, then disables the previous one, which is
        // camera 3 when the new index is 0.
        if (cameraCounter == 3)
        {
            cameraCounter = 0;
        }
        else
        {
            cameraCounter++;
        }
        cameras[cameraCounter].gameObject.SetActive(true);

        if (cameraCounter != 0)
        {
            cameras[cameraCounter-1].gameObject.SetActive(false);
        }else{
            cameras[3].gameObject.SetActive(false);
        }
    }
    public void DownButton()
    {
        // The index grows as the lift goes down and is capped at 5.
        if(heightCounter != 5){
            heightCounter++;
        }
    }
    public void UpButton()
    {
        // Going up turns the null-parent trigger back on and resets rotation to step 0. At index 0
        // the call does nothing.
        if(heightCounter != 0){
            heightCounter--;
            nullParentCollider.SetActive(true);
            rotationCounter = 0;
        }
    }
    public void ParkCar()
    {
        liftRod.GetComponent<Animation>().Play("MainLiftPark");
    }
    public void RecieveCar()
    {
        liftRod.GetComponent<Animation>().Play("MainLiftRecieve");
    }
    /// <summary>
    /// EnterMachineButton and PowerButton undo each other. Each swaps the active camera, fades one
    /// control panel in and fades the other out.
    /// </summary>
    public void EnterMachineButton()
    {
        vehicleCamera.SetActive(false);
        vehicleControlsPanel.PlayReverse();
        machineCameraContainer.SetActive(true);
        liftControlsPanel.PlayForward();
    }
    public void PowerButton()
    {
        vehicleCamera.SetActive(true);
        vehicleControlsPanel.PlayForward();
        machineCameraContainer.SetActive(false);
        liftControlsPanel.PlayReverse();
    }
    #endregion
}
