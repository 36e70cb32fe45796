/*
 * On collision with a Vehicle, moves it under liftCarFolder if it is not already there and
 * disables its CarController.
 */
using UnityEngine;

public class LiftColliderScript : MonoBehaviour
{
    public GameObject liftCarFolder;
    
    void OnCollisionEnter(Collision col)
    {
        if(col.gameObject.CompareTag("Vehicle")){
            if (col.gameObject.transform.parent != liftCarFolder.transform)
            {
                col.gameObject.transform.parent = liftCarFolder.transform;
            }
            col.gameObject.GetComponent<CarController>().enabled = false;
            
        }
    }
}
