using UnityEngine;

public class UpdateScoreBar : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Public entry point so a scene reference can trigger GameManager's score bar update.
    /// </summary>
    public void ScoreBar()
    {
        GameManager.Instance.ScoreBarUpdate();
    }
}
