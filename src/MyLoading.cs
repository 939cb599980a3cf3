using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MyLoading : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Starts the coroutine by name, so renaming DelayToInvokeDo silently stops the scene
        // change.
        StartCoroutine("DelayToInvokeDo");
    }

    private IEnumerator DelayToInvokeDo()
    {
        yield return new WaitForSeconds(2);
        // Loads by build index, so the menu must stay at index 1 in build settings.
        SceneManager.LoadScene(1);
    }
}
