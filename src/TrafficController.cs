/*
 * Holds a traffic car at zero top speed while the player is inside this trigger, and restores
 * MaxSpeed when the player leaves.
 */
using UnityEngine;

public class TrafficController : MonoBehaviour
{
    public static TrafficController ins;
    public TrafficCar cars;
    public float MaxSpeed;
    // Use this for initialization
    public void Start()
    {
        ins = this;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            cars.maximumSpeed = 0;
        }
    }

    void OnTriggerStay(Collider col)
    {
        // Re-applied each physics step so the car stays stopped even if its speed limit is raised
        // elsewhere meanwhile.
        if (col.gameObject.tag == "Player")
        {
            cars.maximumSpeed = 0;
        }
    }


    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            cars.maximumSpeed = MaxSpeed;
        }
    }

}
