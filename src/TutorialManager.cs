/*
 * Runs the tutorial overlays. On level 1 it shows the accelerator hand pointer. The camera step
 * swaps the two Disbale objects and dims the screen, and clicking the camera undoes this.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    public GameObject[] BlackScreen;
    public GameObject[] HandPointer;
    public GameObject[] Disbale;
    public GameObject Accel;

    public static TutorialManager ins;
	
	void Start ()
    {
        ins = this;
        if(GameManager.Instance.CurrentLevel == 1)
        {
            // Invoked by method name, so renaming AcceleratorPointer breaks the call without any
            // compile error.
            Invoke("AcceleratorPointer", 0.1f);
        }
	}

    public void CameraPointer()
    {
        BlackScreen[0].SetActive(true);
        HandPointer[0].SetActive(true);
        Disbale[1].SetActive(true);
        Disbale[0].SetActive(false);
    }

    public void ClickedOnCamera()
    {
        BlackScreen[0].SetActive(false);
        HandPointer[0].SetActive(false);
        Disbale[0].SetActive(true);
        Disbale[1].SetActive(false);
        // Puts game time back to normal speed in case it had been paused while the camera hint was
        // shown.
        Time.timeScale = 1;
    }

    public void AcceleratorPointer()
    {
        HandPointer[1].SetActive(true);
    }

    public void ClickedOnAccelerator()
    {
        HandPointer[1].SetActive(false);
    }


}
