/*
 * Drives a four-wheel vehicle from the static flags in VehicleButtons. Each frame it sets drive
 * torque, steering and brake torque on four WheelColliders, then turns the front colliders'
 * transforms to match the steering and spins the four wheel meshes. Touching another object tagged
 * Vehicle raises General.gameover. LevelsManager and the lift triggers enable or disable this
 * component to pass control between cars.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{
    public GameObject wheelRight;
    public GameObject wheelLeft;
    public GameObject WheelBackRight;
    public GameObject wheelBackLeft;

    public WheelCollider frontWheel;
    public WheelCollider frontWheel2;
    public WheelCollider rearWheel;
    public WheelCollider rearWheel2;

    // Update is called once per frame
    void Update()
    {
        // Acceleration wins when both it and reverse are set. With neither set, torque drops to 0,
        // so the car coasts instead of keeping its last torque.
        if (VehicleButtons.acceleration == true)
        {
            frontWheel.motorTorque = 500;
            frontWheel2.motorTorque = 500;
            rearWheel.motorTorque = 500;
            rearWheel2.motorTorque = 500;
        }
        else if (VehicleButtons.reverse == true)
        {
            frontWheel.motorTorque = -500;
            frontWheel2.motorTorque = -500;
            rearWheel.motorTorque = -500;
            rearWheel2.motorTorque = -500;
        }
        else
        {
            frontWheel.motorTorque = 0;
            frontWheel2.motorTorque = 0;
            rearWheel.motorTorque = 0;
            rearWheel2.motorTorque = 0;
        }

        if (VehicleButtons.right == true)
        {
            // Steering eases toward ±30 degrees at 50 degrees per second, and with no button it
            // eases back to 0. At 60 fps each frame moves about 0.83 degrees, so full lock takes
            // 0.6 seconds.
            frontWheel.steerAngle = Mathf.MoveTowards(frontWheel.steerAngle, 30, Time.deltaTime * 50);
            frontWheel2.steerAngle = Mathf.MoveTowards(frontWheel2.steerAngle, 30, Time.deltaTime * 50);
        }
        else if (VehicleButtons.left == true)
        {
            frontWheel.steerAngle = Mathf.MoveTowards(frontWheel.steerAngle, -30, Time.deltaTime * 50);
            frontWheel2.steerAngle = Mathf.MoveTowards(frontWheel2.steerAngle, -30, Time.deltaTime * 50);
        }
        else
        {
            frontWheel.steerAngle = Mathf.MoveTowards(frontWheel.steerAngle, 0, Time.deltaTime * 50);
            frontWheel2.steerAngle = Mathf.MoveTowards(frontWheel2.steerAngle, 0, Time.deltaTime * 50);
        }

        // Brake torque is set apart from motor torque, so braking while accelerating applies both
        // at once.
        if (VehicleButtons.brake == true)
        {
            frontWheel.brakeTorque = 1000;
            frontWheel2.brakeTorque = 1000;
            rearWheel.brakeTorque = 1000;
            rearWheel2.brakeTorque = 1000;
        }
        else
        {
            frontWheel.brakeTorque = 0;
            frontWheel2.brakeTorque = 0;
            rearWheel.brakeTorque = 0;
            rearWheel2.brakeTorque = 0;
        }

        // Only the Y angle is replaced with the steer angle; X and Z keep their current values.
        frontWheel.transform.localEulerAngles = new Vector3(frontWheel.transform.localEulerAngles.x, frontWheel.steerAngle, frontWheel.transform.localEulerAngles.z);
        frontWheel2.transform.localEulerAngles = new Vector3(frontWheel2.transform.localEulerAngles.x, frontWheel2.steerAngle, frontWheel2.transform.localEulerAngles.z);

        // All four meshes turn by the first front collider's rpm × 0.1 degrees each frame, so they
        // spin together.
        wheelLeft.transform.Rotate(frontWheel.rpm * 0.1f, 0, 0);
        wheelRight.transform.Rotate(frontWheel.rpm * 0.1f, 0, 0);
        wheelBackLeft.transform.Rotate(frontWheel.rpm * 0.1f, 0, 0);
        WheelBackRight.transform.Rotate(frontWheel.rpm * 0.1f, 0, 0);
    }

    void OnCollisionEnter(Collision col)
    {
        if(col.gameObject.CompareTag("Vehicle")){
            General.gameover = true;
        }
    }
}
