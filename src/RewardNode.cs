/*
 * Persistent node that calls budan once at start and relays a reward callback into
 * Constant.instance.videoRewarded.
 */
using UnityEngine;

public class RewardNode : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Passing the component still keeps its whole GameObject alive across scene loads.
        DontDestroyOnLoad(this);
        Constant.instance.budan();
    }

    public void RewardSuccess()
    {
        Constant.instance.videoRewarded.Invoke();
    }

    public void buySuccess()
    {

    }

    /// <summary>
    /// Clearing the listeners before AddListener stops earlier handlers from also running when
    /// RewardSuccess invokes videoRewarded.
    /// </summary>
    void test()
    {
        Constant.instance.videoRewarded.RemoveAllListeners();
        Constant.instance.videoRewarded.AddListener(() =>
        {

        });

        Constant.instance.openVideo();
    }
}
