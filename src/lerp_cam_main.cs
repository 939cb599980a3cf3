using UnityEngine;

public class lerp_cam_main : MonoBehaviour
{
    public Transform target;
    [Range(0.01f, 30.0f)]
    public float SmoothFactor = 2f;

    // Update is called once per frame
    void Update()
    {
        // Eases the intro camera toward target until GameManager.SetCam destroys this component.
        transform.position = Vector3.Lerp(transform.position, target.position, SmoothFactor * Time.deltaTime);
    }
}
