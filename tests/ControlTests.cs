/*
 * Plays the gameplay scene through typed commands and checks the control schemes, their one-time
 * tutorials, the control-switch countdown, the camera views and presets, effects and sounds,
 * traffic, tutorial pointers and the timer. Each test inherits Play, so it begins with a reset
 * engine and cleared prefs. It enters a level with Ride, then steps time and calls methods with
 * Do, and asserts on which objects are active, on prefs, on label text and on printed lines. Held
 * and Rig are looked up again on every read, so they still find their objects after a restart
 * reloads the scene.
 */
using ControlFreak2;
using UnityEngine;
using Xunit;

public class ControlTests : Play
{
    /// <summary>
    /// True while the bike's rigidbody is kinematic. These tests treat that as the sign that a
    /// tutorial or a panel is holding the bike in place.
    /// </summary>
    static bool Held => Bike.GetComponent<Rigidbody>().isKinematic;

    /// <summary>
    /// The roll binding of this rig's tilt element is how the tests tell whether tilt steering is
    /// live.
    /// </summary>
    static InputRig Rig => GameObject.Find("MainMeunu").GetComponent<InputRig>();

    [Fact]
    public void HandleOrTiltWithOneTimeTutorialsCountdownAndControlPanel()
    {
        // With initial1 already set, the first-time buttonTutorial should not appear. The last
        // assert of the first block checks that.
        PlayerPrefs.SetInt("initial1", 1);
        Ride(2);
        // 2.6 s covers the intro timed in RideTests: about 2.1 s of camera move, then 0.5 s of
        // fade, after which the HUD shows the handle controls.
        Do("wait 2.6");
        // Handle is the scheme in use at the start, so its button is not pressable.
        Assert.True(Shown("left_right0") && Shown("Control1") && !Pressable("HandleBtn"));
        // The first switch to tilt shows tiltTutorial and holds the bike. After 1 s the roll
        // binding is on. After 5 s in all, the tutorial is gone and the bike is free.
        Do("call GameManager Select_tilt");
        Assert.True(!Shown("left_right0") && Shown("control2") && Shown("tiltTutorial") && Held);
        Assert.False(Pressable("tiltBtn"));
        Do("wait 1");
        Assert.True(Rig.tilt.rollBinding.enabled);
        Do("wait 4");
        Assert.False(Shown("tiltTutorial") || Held);
        // Switching back to handle turns the roll binding off again.
        Do("call GameManager Select_Handle");
        Assert.False(Rig.tilt.rollBinding.enabled);
        Assert.True(Shown("left_right0") && Shown("Control1") && !Shown("buttonTutorial"));

        // The countdown label steps 3, 2, 1 at about 0.8 s, 0.9 s and 0.9 s. After roughly 2.6 s
        // the panel closes, the bike is released, tilt=1 is saved, and tiltTutorial does not come
        // back.
        Do("call GameManager ChangeController");
        Assert.True(Shown("controllerPanal") && Held);
        Assert.Equal("3", TextOf("Controller_Count"));
        Do("wait 0.8");
        Assert.Equal("2", TextOf("Controller_Count"));
        Do("wait 0.9");
        Assert.Equal("1", TextOf("Controller_Count"));
        Do("wait 0.9");
        Assert.False(Shown("controllerPanal") || Shown("tiltTutorial") || Held);
        Assert.Equal(1, PlayerPrefs.GetInt("tilt"));
        // ChangeController1 runs the same kind of switch toward handle and saves handle=1.
        Do("call GameManager ChangeController1", "wait 2.6");
        Assert.Equal(1, PlayerPrefs.GetInt("handle"));
        Assert.True(Shown("left_right0") && !Held);

        // The controller panel sets time scale to 0 until a choice is made. tilt saves ControlMode
        // 1 and shows left_right2. buttons saves ControlMode 0 and shows left_right0 and
        // left_right3.
        Do("call GameManager controller");
        Assert.True(Shown("controllerPanal") && Time.timeScale == 0);
        Do("call GameManager tilt");
        Assert.True(Shown("left_right2") && !Shown("left_right0") && !Shown("controllerPanal") && Time.timeScale == 1);
        Assert.Equal(1, PlayerPrefs.GetInt("ControlMode"));
        Do("call GameManager buttons");
        Assert.True(Shown("left_right0") && Shown("left_right3") && !Shown("left_right2"));
        Assert.Equal(0, PlayerPrefs.GetInt("ControlMode"));

        // Even with tilt just selected, the app pause and resume followed by Restart bring back
        // the handle layout, with handle 1 and tilt 0.
        Do("call GameManager Select_tilt", "pause", "resume", "call GameManager Buttons Restart", "wait 2.62");
        Assert.True(Shown("left_right0") && Shown("Control1"));
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("handle"), PlayerPrefs.GetInt("tilt")));
    }

    [Fact]
    public void HandlePrefWinsOverTiltAndAPendingCheckIsCancelledOnTheSwitchToTilt()
    {
        // check, handle and tilt are all set to 1. After the 3.7 s start, the handle layout shows
        // and the roll binding is off, so handle wins.
        PlayerPrefs.SetInt("check", 1);
        PlayerPrefs.SetInt("handle", 1);
        PlayerPrefs.SetInt("tilt", 1);
        PlayerPrefs.SetInt("initial1", 1);
        PlayerPrefs.SetInt("initial2", 1);
        Ride(2);
        Do("wait 3.7");
        Assert.True(Shown("left_right0") && Shown("Control1") && !Shown("control2"));
        Assert.False(Rig.tilt.rollBinding.enabled);

        // Check is scheduled 0.5 s ahead and tilt is selected at once. At 0.6 s neither
        // left_right0 nor left_right1 is active, which is how the test sees that the pending Check
        // did not run.
        GameManager.Instance.Invoke("Check", 0.5f);
        Do("call GameManager Select_tilt", "wait 0.6");
        Assert.False(Shown("left_right0") || Shown("left_right1"));
    }

    [Fact]
    public void CameraViewsAndCameraChange()
    {
        PlayerPrefs.SetInt("initial1", 1);
        Ride(2);
        // OuterChange swaps to OuterCam, placed at x > 1, and swaps which view button shows.
        // InnerView reverses both.
        Do("wait 3", "call GameManager OuterChange", "wait 1");
        Assert.True(Shown("OuterCam") && !Shown("MainCam") && Shown("InnerViewBtn") && !Shown("OuterViewBtn"));
        Assert.True(GameObject.Find("OuterCam").transform.position.x > 1);
        Do("call GameManager InnerView");
        Assert.True(Shown("MainCam") && !Shown("OuterCam") && Shown("OuterViewBtn") && !Shown("InnerViewBtn"));

        // ChangeCamera steps through presets. The first call sets distance 7 and height 3. The
        // second leaves z unchanged over 0.5 s. The third sets distance 10 and height 4, and the
        // camera moves again.
        var follow = SmoothFollow.instance;
        Do("call SmoothFollow ChangeCamera");
        Assert.Equal((7f, 3f), (follow.topDistance, follow.topHeight));
        Do("call SmoothFollow ChangeCamera");
        float z = follow.transform.position.z;
        Do("wait 0.5");
        Assert.Equal(z, follow.transform.position.z);
        Do("call SmoothFollow ChangeCamera", "wait 0.1");
        Assert.Equal((10f, 4f), (follow.topDistance, follow.topHeight));
        Assert.NotEqual(z, follow.transform.position.z);
    }

    [Fact]
    public void TunnelCameraStartsOnlyFromCamera0AndLocksCameraChangesUntilRestored()
    {
        Ride(2);
        Do("wait 3");
        var follow = SmoothFollow.instance;
        // After one ChangeCamera the camera is off preset 0, so tunnelEnterCamera is ignored. Two
        // more calls bring it back to preset 0, which implies a cycle of three, and there tunnel
        // mode starts.
        Do("call SmoothFollow ChangeCamera", "call SmoothFollow tunnelEnterCamera");
        Assert.False(follow.isTunnelCam);
        Do("call SmoothFollow ChangeCamera", "call SmoothFollow ChangeCamera", "call SmoothFollow tunnelEnterCamera");
        Assert.True(follow.isTunnelCam);
        // In tunnel mode ChangeCamera leaves distance at 10, and height eases down to between 2.45
        // and 2.5 within 2.5 s.
        Do("call SmoothFollow ChangeCamera", "wait 2.5");
        Assert.Equal(10, follow.topDistance);
        Assert.InRange(follow.topHeight, 2.45f, 2.5f);
        // After the exit call, height climbs back while ChangeCamera is still ignored. Three
        // seconds later it has returned to height 4 and distance 10, tunnel mode is off, and
        // ChangeCamera works again.
        Do("call SmoothFollow tunnelExitCamera", "wait 1");
        Assert.True(follow.isTunnelCam && follow.topHeight > 2.5f);
        Do("call SmoothFollow ChangeCamera");
        Assert.Equal(10, follow.topDistance);
        Do("wait 3");
        Assert.Equal((4f, 10f), (follow.topHeight, follow.topDistance));
        Assert.False(follow.isTunnelCam);
        Do("call SmoothFollow ChangeCamera");
        Assert.Equal(7, follow.topDistance);
    }

    [Fact]
    public void EffectsAndSounds()
    {
        Ride(2);
        // Each effects call prints a sound line and leaves exactly one of Effect0 and Effect1
        // active.
        Assert.Contains("sound effect", Do("call GameManager EffectParticalOn"));
        Assert.True(Shown("Effect0") && !Shown("Effect1"));
        Assert.Contains("sound effect", Do("call GameManager Camera2EffectsPos"));
        Assert.True(Shown("Effect1") && !Shown("Effect0"));
        Assert.Contains("sound coin", Do("call GameManager coinCollectSound"));
        Assert.Contains("sound clock", Do("call GameManager ClockSound"));
        Assert.Contains("sound bell", Do("call GameManager OnBellSound"));
    }

    [Fact]
    public void TrafficHaltsWhileTheBikeIsInItsZone()
    {
        Ride(2);
        var car = GameObject.Find("TrafficCar").transform;
        float z = car.position.z;
        Do("wait 1");
        // The car moves 8 units per second. While the bike is inside TrafficZone it does not move.
        // Traced: z, then z+8, still z+8, then z+16.
        Assert.Equal(z + 8, car.position.z, 0.01);
        Do("enter TrafficZone", "wait 1");
        Assert.Equal(z + 8, car.position.z, 0.01);
        Do("leave TrafficZone", "wait 1");
        Assert.Equal(z + 16, car.position.z, 0.01);
    }

    [Fact]
    public void TutorialPointers()
    {
        // Level 1 shows the accelerator hand pointer within 0.1 s, and ClickedOnAccelerator hides
        // it.
        Ride(1);
        Do("wait 0.1");
        Assert.True(Shown("HandPointer1"));
        Do("call TutorialManager ClickedOnAccelerator");
        Assert.False(Shown("HandPointer1"));
        Do("call TutorialManager CameraPointer");
        // CameraPointer shows the black screen and the camera pointer and swaps Disbale0 for
        // Disbale1. ClickedOnCamera undoes that and sets time scale back to 1 from the 0 set just
        // before it.
        Assert.True(Shown("BlackScreen0") && Shown("HandPointer0") && Shown("Disbale1") && !Shown("Disbale0"));
        Time.timeScale = 0;
        Do("call TutorialManager ClickedOnCamera");
        Assert.False(Shown("BlackScreen0") || Shown("HandPointer0") || Shown("Disbale1"));
        Assert.True(Shown("Disbale0") && Time.timeScale == 1);

        // Level 2 never shows the accelerator pointer.
        Ride(2);
        Do("wait 0.2");
        Assert.False(Shown("HandPointer1"));
    }

    [Fact]
    public void TimerStopAndResume()
    {
        Ride(2);
        Do("wait 2");
        // Stop keeps the label at :40 across two seconds. After start and one more second it reads
        // :41.
        Assert.Equal(":40", TextOf("TimerText"));
        Do("call Timer Stop", "wait 2");
        Assert.Equal(":40", TextOf("TimerText"));
        Do("call Timer start", "wait 1");
        Assert.Equal(":41", TextOf("TimerText"));
    }
}
