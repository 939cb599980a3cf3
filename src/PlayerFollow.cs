using UnityEngine;

public class PlayerFollow : MonoBehaviour
{

    public float topDistance = 9.5f;
    public float topHeight = 6f;
    public float topWidth = -1.2f;

    public Transform PlayerTransform;

    public Vector3 _cameraOffset;

    [Range(0.01f, 30f)]
    public float SmoothFactor = 0.5f;
    public float distance;
    public bool LookAtPlayer;

    // Use this for initialization
    void Start()
    {

    }


    // Update is called once per frame
    void FixedUpdate()
    {
        // Subtracts the offset, so a positive offset places the camera behind and below the
        // player. The fraction of the gap closed each tick is SmoothFactor times deltaTime, e.g.
        // 0.5 × 0.02 = 1%, so following is slow at defaults.
        transform.position = Vector3.Lerp(transform.position, PlayerTransform.position - _cameraOffset, SmoothFactor * Time.deltaTime);
    }
}
