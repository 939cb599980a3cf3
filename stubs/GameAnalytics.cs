// Stand-in for the analytics service (GameAnalytics): prints each event it is sent.
using UnityEngine;

public class GameAnalytics
{
    public static GameAnalytics instance = new GameAnalytics();

    public void LevelCompleteEvent(int level) => Debug.Log("analytics: level complete " + level);
    public void LevelFailedEvent(int level) => Debug.Log("analytics: level failed " + level);
    public void PlayGameEvent() => Debug.Log("analytics: play game");
    public void SelectedItemEvent(string item) => Debug.Log("analytics: selected " + item);
}
