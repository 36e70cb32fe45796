using UnityEngine;

public class VehicleCamera : MonoBehaviour
{
    public Transform target;
    public float distance = 6;
    public float height = 3;
    public float speed = 20;

    // LateUpdate is called once per frame, after the cars have moved
    void LateUpdate()
    {
        if (target)
        {
            Vector3 behind = target.position + new Vector3(0, height, -distance);
            transform.position = Vector3.MoveTowards(transform.position, behind, Time.deltaTime * speed);
        }
    }
}
