// Stand-in for the traffic asset's car (TrafficCar): drives forward (+z) at maximumSpeed.
using UnityEngine;

public class TrafficCar : MonoBehaviour
{
    public float maximumSpeed;

    void FixedUpdate()
    {
        transform.position += new Vector3(0, 0, maximumSpeed * Time.fixedDeltaTime);
    }
}
