// Stand-in for the bike physics asset (bicycle_code): OnPress sets the bike riding forward (+z).
using UnityEngine;

public class bicycle_code : MonoBehaviour
{
    public static bicycle_code ins;
    public float speed = 10f;

    void Awake()
    {
        ins = this;
    }

    public void OnPress()
    {
        GetComponent<Rigidbody>().velocity = new Vector3(0, 0, speed);
    }
}
