// Stand-in for the channel's ad and store SDK bridge (Constant): prints the interstitials and pages
// it is asked for; a video is watched to its end and reported to the scene's RewardNode, as the SDK
// does.
using UnityEngine;
using UnityEngine.Events;

public class Constant
{
    public enum QuDaoType { HUAWEI, OPPO, VIVO }

    public static Constant instance = new Constant();
    public static bool ShowVideo = true;
    public QuDaoType qudao;
    public UnityEvent videoRewarded = new UnityEvent();

    public void openInsert(int type) => Debug.Log($"{qudao}: interstitial openInsert({type})");
    public void openInsertOP(int type) => Debug.Log($"{qudao}: interstitial openInsertOP({type})");
    public void openInsertVO(int type) => Debug.Log($"{qudao}: interstitial openInsertVO({type})");

    public void openVideo()
    {
        Debug.Log($"{qudao}: video watched to its end");
        Object.FindObjectOfType<RewardNode>().RewardSuccess();
    }

    public void exit() => Application.Quit();
    public void jumpGame() => Debug.Log($"{qudao}: more games page opens");
    public void clickYS() => Debug.Log($"{qudao}: privacy page opens");
    public void budan() => Debug.Log($"{qudao}: no unfinished order");
}
