/*
 * When tyres enter, moves their parent object under carsFolder, skipping the assignment if it is
 * already there.
 */
using UnityEngine;

public class ParkingSpotCollider : MonoBehaviour
{
    public GameObject carsFolder;
    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.CompareTag("VehicleTyres"))
        {
            if (col.gameObject.transform.parent.transform.parent != carsFolder.transform)
            {
                col.gameObject.transform.parent.transform.parent = carsFolder.transform;
            }
        }
    }
}
