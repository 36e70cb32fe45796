/*
 * Counts a parking spot as reached when a Vehicle enters it. It raises
 * LevelsManager.currentParkings, hides the spot, stops the car's controls and detaches the car
 * from the lift.
 */
using UnityEngine;

public class LevelCollider : MonoBehaviour
{
    public GameObject lift;
    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.CompareTag("Vehicle")){
            LevelsManager.currentParkings += 1;
            gameObject.SetActive(false);
            col.gameObject.GetComponent<CarController>().enabled = false;

            if (col.gameObject.transform.parent == lift.transform)
            {
                col.gameObject.transform.parent = null;
            }
        }
    }
}
