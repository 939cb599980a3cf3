using UnityEngine;

public class MySetEnable : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnEnable()
    {
        // Deactivates on every enable, so this object never stays visible; activating it only
        // fires OnEnable again.
        gameObject.SetActive(false);        
    }
}
