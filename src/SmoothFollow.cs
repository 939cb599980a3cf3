/*
 * Moves this camera after the object tagged "Player", and shortens or restores the camera's height
 * values while the player is in a tunnel. Start records the singleton and schedules setPlayer.
 * FixedUpdate does nothing until that finds the target. ChangeCamera cycles through camera
 * indices, but only while isChangeCamera is set. tunnelEnterCamera clears that flag and starts a
 * repeating invoke that lowers topHeight. tunnelExitCamera swaps it for one that raises topHeight,
 * and the raising one restores the defaults and cancels itself.
 */
using UnityEngine;
using DG.Tweening;


public class SmoothFollow : MonoBehaviour
{
    public float topDistance = 9.5f;
    public float topHeight = 6;
    public float topWidth = -1.2f;
    public Transform hoodCam;
    /// <summary>
    /// Static, so FixedUpdate's null check stays false until setPlayer has run, 0.1 s after Start.
    /// </summary>
    public static Transform target;
    public bool isChangeCamera;
    int currentCamera;
    public Vector3 _cameraOffset;
    [Range(0.01f, 30.0f)]
    public float SmoothFactor = 0.5f;
    public static SmoothFollow instance;
    public bool isTunnelCam;
    /// <summary>
    /// Lets tunnelExitCamera start cameraDampingFar only once after it cancels cameraDampingNear.
    /// cameraDampingFar sets it again when it finishes.
    /// </summary>
    bool isCamAnimOnce;

    // Start is called before the first frame update
    void Start()
    {
        
        isChangeCamera = true;
        isTunnelCam = false;
        instance = this;
        currentCamera = 0;
        Invoke("setPlayer" ,0.1f);
    }

    void setPlayer()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
        transform.eulerAngles = new Vector3(15f, 0f, 0f);
    }

    void FixedUpdate()
    {
        // Read before the target check, so hoodCam must be assigned even before a player exists.
        Vector3 wantedPos = hoodCam.position + _cameraOffset;
       
        if (target)
        {

            // Indices 0 and 1 place the camera the same way. When ChangeCamera reaches index 2,
            // neither branch runs and the camera stays where it is.
            if (currentCamera == 0)
            {
                
                // Only x is smoothed, while y and z snap to the wanted position. With SmoothFactor
                // 0.5 and a fixed step of 0.02 s, the lerp factor is 0.01, so x closes 1% of its
                // gap each physics step.
                this.transform.position = new Vector3(Mathf.Lerp(transform.position.x, wantedPos.x, SmoothFactor * Time.fixedDeltaTime), wantedPos.y, wantedPos.z);
            }
            else if (currentCamera == 1)
            {
             
                this.transform.position = new Vector3(Mathf.Lerp(transform.position.x, wantedPos.x, SmoothFactor * Time.fixedDeltaTime), wantedPos.y, wantedPos.z);
            }

        }
    }

    public void ChangeCamera()
    {
       
        if (isChangeCamera)
        {
            currentCamera++;

            // Cycles 0 → 1 → 2 → 0. Index 2 leaves topDistance and topHeight as they were.
            if (currentCamera > 2)
            {
                currentCamera = 0;
            }

            if (currentCamera == 0)
            {
                topDistance = 10f;
                topHeight = 4;
            }
            else if (currentCamera == 1)
            {
                topDistance = 7f;
                topHeight = 3;
            }
        }
    }
    public void tunnelEnterCamera()
    {
        // Acts only from camera 0. It blocks ChangeCamera until cameraDampingFar restores the
        // flag.
        if (currentCamera == 0)
        {
            isTunnelCam = true;
            isChangeCamera = false;

            InvokeRepeating("cameraDampingNear", 0.2f, 0.0001f);
        }
    }

    public void tunnelExitCamera()
    {
        if (isTunnelCam)
        {
            // The near invoke is cancelled only if it is still running. Only then is the far
            // animation allowed to start.
            if (IsInvoking("cameraDampingNear"))
            {
                CancelInvoke("cameraDampingNear");
                isCamAnimOnce = true;
            }

            if (!IsInvoking("cameraDampingFar") && isCamAnimOnce)
            {
                InvokeRepeating("cameraDampingFar", 0.2f, 0.0001f);
                isCamAnimOnce = false;
            }
        }


    }

    void cameraDampingNear()
    {
        // Stops lowering at 2.5, but the invoke keeps being called until tunnelExitCamera cancels
        // it.
        if (topHeight > 2.5f)
        {
            topHeight -= 0.8f * Time.deltaTime;
        }
       
    }

    void cameraDampingFar()
    {
        if (topHeight < 5f)
        {
            topHeight += 0.8f * Time.deltaTime;
        }
      
        else
        {
            // Once topHeight reaches 5, it resets to the camera-0 values of 10 and 4 and hands
            // control back to ChangeCamera.
            topDistance = 10f;
            topHeight = 4;
            isTunnelCam = false;
            isChangeCamera = true;
            isCamAnimOnce = true;
            CancelInvoke("cameraDampingFar");
        }
    }
}
