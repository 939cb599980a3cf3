using UnityEngine;

/// <summary>
/// The last checkpoint the player reached; a revive puts the bike back on it, standing still.
/// </summary>
public class CheckPoint : MonoBehaviour
{
    public static CheckPoint ins;
    // Use this for initialization
    public void Start()
    {
        ins = this;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            ins = this;
        }
    }

    public void SpwanPlayer()
    {
        bicycle_code.ins.transform.position = transform.position;
        bicycle_code.ins.GetComponent<Rigidbody>().velocity = Vector3.zero;
    }
}
