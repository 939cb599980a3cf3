/*
 * Plays the gameplay scene and checks level setup, endless mode, the remove-ads pause, the camera
 * intro, riding progress, pause and restart, level completion with its score count and rating
 * panel, unlocks, time-up failure, revive and skip. Ride starts a level from the menu and runs one
 * frame. Later waits step game time so the asserts can read positions, labels, prefs and the
 * printed ad and analytics lines. The bike's forward speed is 10 units per second, so expected
 * distances and score gains follow from that speed and the elapsed time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RideTests : Play
{
    [Fact]
    public void ALevelStartsWithItsRootSliderLabelCountdownAndBonusSet()
    {
        // Level 1 shows only its Level1 root, a slider with a maximum of 150, the level and revive
        // labels, the Bonus0 set, no TimerBtn, and the accelerator pointer after 0.1 s.
        Ride(1);
        Assert.True(Shown("Level1") && !Shown("Level2"));
        Assert.Equal(150, GameObject.Find("slider").GetComponent<UnityEngine.UI.Slider>().maxValue);
        Assert.Equal("关卡: 1", TextOf("levelno"));
        Assert.Equal("你差一点就可以完成这一关了", TextOf("reviveText"));
        Assert.True(Shown("Bonus0") && !Shown("BonusObject0"));
        Assert.False(Shown("TimerBtn"));
        Do("wait 0.1");
        Assert.True(Shown("HandPointer1"));

        // Level 5 swaps Bonus0 for BonusObject0 and shows a timer that reads :59 after one second.
        Ride(5);
        Assert.True(Shown("BonusObject0") && !Shown("Bonus0"));
        Assert.True(Shown("TimerBtn"));
        Do("wait 1");
        Assert.Equal(":59", TextOf("TimerText"));
    }

    [Fact]
    public void AnEndlessRideStartsWithTheLevelUiHiddenAndTheTimerCountingUp()
    {
        // Levels 2 is saved, yet the endless ride hides Level2 along with the level-only UI. Its
        // timer reads :2 after two seconds.
        PlayerPrefs.SetInt("Levels", 2);
        Ride(0);
        Assert.False(Shown("hideText") || Shown("slider") || Shown("skiplevelBtn") || Shown("Level2"));
        Assert.Equal("WATCH VIDEO AND ENJOY THE BICYCLE ROAD DRIVE", TextOf("reviveText"));
        Do("wait 2");
        Assert.Equal(":2", TextOf("TimerText"));
    }

    [Fact]
    public void RemoveAdsPauseOnLevels3And9OncePerRunWithNothingMovingUntilClosed()
    {
        // Play sets both flags to 1, so they are cleared here to allow the pause.
        GameManager.checkInapp = GameManager.checkInapp1 = 0;
        foreach (var level in new[] { 3, 9 })
        {
            // The panel appears at once. For four seconds time is stopped, SmoothFollow is off and
            // the bike stays at z 0. Closing the panel plus the 2.6 s intro restores the follow
            // camera and a z velocity of 10.
            Ride(level);
            Assert.True(Shown("removeadspanal"));
            Do("wait 4");
            Assert.Equal(0, Time.timeScale);
            Assert.False(GameObject.Find("MainCam").GetComponent<SmoothFollow>().enabled);
            Assert.Equal(0, Bike.transform.position.z);
            Do("call GameManager closeRemoveads", "wait 2.6");
            Assert.True(GameObject.Find("MainCam").GetComponent<SmoothFollow>().enabled);
            Assert.Equal(10, Bike.GetComponent<Rigidbody>().velocity.z);

            // A second ride of the same level in this run does not show the panel, and time runs.
            Ride(level);
            Assert.False(Shown("removeadspanal"));
            Assert.Equal(1, Time.timeScale);
        }
    }

    [Fact]
    public void CameraIntroHandsOverToTheFollowCameraThenHudBikeAndFirstTimeTutorial()
    {
        Ride(2);
        var cam = GameObject.Find("MainCam");
        // At 1 s lerp_cam_main still moves the camera, now ahead of z -40, and the HUD is hidden.
        // By 2.1 s that component is removed, SmoothFollow runs and the fade shows.
        Do("wait 1");
        Assert.True(cam.transform.position.z > -40 && cam.GetComponent<lerp_cam_main>() != null);
        Assert.False(Shown("HUD"));
        Do("wait 1.1");
        Assert.True(cam.GetComponent<lerp_cam_main>() == null && cam.GetComponent<SmoothFollow>().enabled);
        Assert.True(Shown("fade"));
        // By 2.6 s the HUD is up and the trail emits. The first-time button tutorial holds the
        // bike kinematic, and five seconds later the bike is free and past z 0.
        Do("wait 0.5");
        Assert.True(Shown("HUD") && !Shown("fade"));
        Assert.True(GameObject.Find("trail").GetComponent<TrailRenderer>().emitting);
        Assert.True(Shown("buttonTutorial") && Shown("TutorialPanal"));
        Assert.True(Bike.GetComponent<Rigidbody>().isKinematic);
        Do("wait 5");
        Assert.False(Shown("buttonTutorial") || Bike.GetComponent<Rigidbody>().isKinematic);
        Assert.True(Bike.transform.position.z > 0);

        // On the second ride the tutorial counts as already shown, so the bike is free at 2.6 s.
        Ride(2);
        Do("wait 2.6");
        Assert.False(Shown("buttonTutorial") || Bike.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void RidingMovesTheSliderScoresAndTheCameraFollows()
    {
        Ride(2);
        // After 10 s the slider value equals the bike's z and the speed label reads 10. The
        // distance and score labels show truncated values, so z 75.4 would read 75. The score
        // trails z by at most 0.5. The camera sits 8 units behind, within 0.25.
        Do("wait 10");
        float z = Bike.transform.position.z;
        Assert.Equal(z, GameObject.Find("slider").GetComponent<UnityEngine.UI.Slider>().value);
        Assert.Equal("10", TextOf("PlayerSpeed"));
        Assert.Equal(((int)z).ToString(), TextOf("DistanceText"));
        Assert.Equal(((int)GameManager.Instance.score).ToString(), TextOf("ScoreUpdate"));
        Assert.InRange(GameManager.Instance.score, z - 0.5f, z);
        Assert.Equal(z - 8, GameObject.Find("MainCam").transform.position.z, 0.25);
    }

    [Fact]
    public void PauseResumeRestartMenuBellAndHome()
    {
        Ride(2);
        // Pause shows Panel0 and sets time scale to 0, so z is unchanged after a second. Resume
        // reverses both.
        Do("wait 3", "call GameManager Buttons Pause");
        Assert.True(Shown("Panel0"));
        Assert.Equal(0, Time.timeScale);
        float z = Bike.transform.position.z;
        Do("wait 1");
        Assert.Equal(z, Bike.transform.position.z);
        Do("call GameManager Buttons Resume");
        Assert.False(Shown("Panel0"));
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("sound bell", Do("call GameManager Buttons BellPress"));

        var game = GameManager.Instance;
        // Restart destroys the old GameManager, which now compares equal to null, creates a new
        // one and puts the bike back at z 0.
        Do("call GameManager Buttons Restart", "wait 0.02");
        Assert.True(game == null && GameManager.Instance != null);
        Assert.Equal(0, Bike.transform.position.z);
        // Menu loads the Menu scene. home loads the Loading scene.
        Do("call GameManager Buttons Menu", "wait 0.02");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Ride(2);
        Do("call GameManager home", "wait 0.02");
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LevelCompleteCountsUpThenShowsTheCompletePanelWithTheNextLevelUnlocked()
    {
        // Score 600 is saved first. Reward opens Panel6 and ScoreBar. winText shows the run score
        // by 0.2 s, and the coin image appears by 0.6 s.
        PlayerPrefs.SetInt("Score", 600);
        Ride(2);
        Do("wait 12", "call GameManager Reward");
        int score = (int)GameManager.Instance.score;
        Assert.True(Shown("Panel6") && Shown("ScoreBar"));
        Do("wait 0.2");
        Assert.Equal(": " + score, TextOf("winText"));
        Do("wait 0.4");
        Assert.True(Shown("coinImg"));
        // The ScoreBar call counts Score_ up to the saved 600. 1.5 s later Panel2 replaces both,
        // with ScoreText 600, Unlocklevels 1, time stopped, and the completion analytics and
        // interstitial printed.
        Do("call UpdateScoreBar ScoreBar", "wait 0.2");
        Assert.Equal(": 600", TextOf("Score_"));
        var printed = Do("wait 1.5");
        Assert.True(Shown("Panel2") && !Shown("Panel6") && !Shown("ScoreBar"));
        Assert.Equal("600", TextOf("ScoreText"));
        Assert.Equal(1, PlayerPrefs.GetInt("Unlocklevels"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("analytics: level complete 2", printed);
        Assert.Contains("ads: interstitial shown", printed);
    }

    [Fact]
    public void RatingPanelWithCyclingStarsOnLevels4_8And12()
    {
        Ride(8);
        // Level 8 ends the completion flow on Panel5 instead of Panel2. The stars run Star0 first,
        // Star4 by 2 s, none at 2.4 s and Star0 again at 2.6 s.
        Do("wait 4", "call GameManager Reward", "wait 1", "call UpdateScoreBar ScoreBar", "wait 1.5");
        Assert.True(Shown("Panel5") && !Shown("Panel2"));
        Assert.True(Shown("Star0") && !Shown("Star1"));
        Do("wait 2");
        Assert.True(Shown("Star4"));
        Do("wait 0.4");
        Assert.False(Shown("Star4"));
        Do("wait 0.2");
        Assert.True(Shown("Star0"));
    }

    [Fact]
    public void OneLevelUnlockedPerCompletionAndOnlyPastTheSavedCount()
    {
        // Completing level 2 with Unlocklevels 1 raises it to 2. Completing level 1 afterwards
        // leaves it at 2.
        PlayerPrefs.SetInt("Unlocklevels", 1);
        Ride(2);
        Do("call GameManager GameComplete", "call GameManager Buttons Next");
        Assert.Equal(2, PlayerPrefs.GetInt("Unlocklevels"));
        Ride(1);
        Do("call GameManager GameComplete");
        Assert.Equal(2, PlayerPrefs.GetInt("Unlocklevels"));
    }

    [Fact]
    public void NextLevelAndTheMenuAfterLevel20()
    {
        Ride(6);
        // Next after level 6 loads Level7 with time running. After level 20 it returns to Menu and
        // leaves Levels at 20.
        Do("call GameManager GameComplete", "call GameManager Buttons Next", "wait 0.02");
        Assert.True(Shown("Level7") && !Shown("Level6"));
        Assert.Equal(1, Time.timeScale);

        Ride(20);
        Assert.True(Shown("Level20"));
        Do("call GameManager GameComplete", "call GameManager Buttons Next", "wait 0.02");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(20, PlayerPrefs.GetInt("Levels"));
    }

    [Fact]
    public void TimeUpFailsTheLevelWithItsAdOncePerLoad()
    {
        Ride(2);
        // Level 2's clock, intro included, runs out between 41.9 s and 42.1 s. Panel1 shows, time
        // stops, and failure analytics and an interstitial are printed.
        var printed = Do("wait 41.9");
        Assert.False(Shown("Panel1"));
        printed += Do("wait 0.2");
        Assert.True(Shown("Panel1"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("analytics: level failed 2", printed);
        Assert.Contains("ads: interstitial shown", printed);
        // A second GameFailed in the same load prints no interstitial. After Restart reloads the
        // scene, one prints again.
        Assert.DoesNotContain("ads: interstitial shown", Do("call GameManager GameFailed"));
        Do("call GameManager Buttons Restart", "wait 0.02");
        Assert.Contains("ads: interstitial shown", Do("call GameManager GameFailed"));
    }

    [Fact]
    public void ReviveByVideoAtTheCheckpoint()
    {
        Ride(2);
        Do("wait 12", "call GameManager GameFailed");
        var game = GameManager.Instance;
        // Revive keeps the same GameManager and puts the bike at the z 60 checkpoint, at rest and
        // not kinematic. Time scale is 1 and skipCount is 0.
        Do("call GameManager Revive", "wait 0.1");
        Assert.Same(game, GameManager.Instance);
        Assert.Equal(60, Bike.transform.position.z);
        Assert.Equal(0, Bike.GetComponent<Rigidbody>().velocity.magnitude);
        Assert.False(Bike.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, GameManager.skipCount);
        float score = game.score;
        // After OnPress the score rises by about 10 in one second, matching the speed of 10.
        Do("call bicycle_code OnPress", "wait 1");
        Assert.Equal(score + 10, game.score, 0.5);
    }

    [Fact]
    public void SkipTheLevelByVideo()
    {
        Ride(5);
        // SkipReward from level 5 loads Level6 and saves Levels 6, Unlocklevels 1 and ReviveCount
        // 0.
        Do("call GameManager SkipReward", "wait 0.02");
        Assert.True(Shown("Level6") && !Shown("Level5"));
        Assert.Equal(6, PlayerPrefs.GetInt("Levels"));
        Assert.Equal(1, PlayerPrefs.GetInt("Unlocklevels"));
        Assert.Equal(0, GameManager.ReviveCount);

        // From level 20 the skip goes to Menu and Levels stays at 20.
        Ride(20);
        Do("call GameManager SkipReward", "wait 0.02");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(20, PlayerPrefs.GetInt("Levels"));
    }
}
