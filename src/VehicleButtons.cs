/*
 * Keeps five static flags, one for each on-screen control, each set true by its Down handler and
 * false by its Up handler; being static, they are shared by every instance and keep their values
 * when a scene is loaded.
 */
using UnityEngine;

public class VehicleButtons : MonoBehaviour
{
    public static bool acceleration;
    public static bool reverse;
    public static bool left;
    public static bool right;
    public static bool brake;

    #region UI COMPONENTS
    public void AccelerationButtonDown()
    {
        acceleration = true;
    }
    public void AccelerationButtonUp()
    {
        acceleration = false;
    }
    public void ReverseButtonDown()
    {
        reverse = true;
    }
    public void ReverseButtonUp()
    {
        reverse = false;
    }
    public void LeftButtonDown()
    {
        left = true;
    }
    public void LeftButtonUp()
    {
        left = false;
    }
    public void RightButtonDown()
    {
        right = true;
    }
    public void RightButtonUp()
    {
        right = false;
    }
    public void BrakeButtonDown()
    {
        brake = true;
    }
    public void BrakeButtonUp()
    {
        brake = false;
    }
    #endregion
}
