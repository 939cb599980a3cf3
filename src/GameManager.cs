/*
 * Runs one gameplay scene of a bicycle game. At start it reads the saved level number and mode
 * from PlayerPrefs, enables the matching level object and sets up the progress and pause UI. After
 * a short delay it hands the camera to SmoothFollow and picks a steering mode. Every frame it
 * updates speed, distance, score and the progress slider from the bike's rigidbody. Buttons and
 * the other public handlers pause, resume, restart, advance or fail by swapping the exclusive
 * panels in Refrence, and completion runs through counting coroutines and delayed Invoke calls
 * ending in ShowButton and GameComplete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ControlFreak2;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Cached reference returned by Instance, filled on first access by a scene search.
    /// </summary>
    public static GameManager GlobalRefrence;
    [Header("*** GamePlay Panels ***")]
    public GameObject[] Refrence;
    public GameObject gameplay;
    public GameObject MainMeunu;

    [Header("*** GamePlay Levels ***")]
    [Space(5)]
    public GameObject[] Levels;
    public Text levelno;
    public GameObject hideText;
    [HideInInspector]
    public int CurrentLevel;
    [Header("Custom Level Open")]
    public int LevelOpen;

    [Space(5)]
    [Header("*** CameraChanger ***")]
    [Space(5)]
    public Camera[] CameraView;
    public GameObject[] CameraButtons;

    [Space(5)] [Header("*** ScoreSystem ***")] [Space(3)]
    public int score_count = 0;
    public Text ScoreText;
    public Text winText;
    public Text Score_;
    public Text Gameplay_Score;
    /// <summary>
    /// Bike component found by name in Awake; ScoringBehaviour reads its rigidbody velocity and
    /// position every frame.
    /// </summary>
    bicycle_code RMP_Player;
    /// <summary>
    /// Speed, as the rigidbody's velocity magnitude, below which distance ridden adds no score.
    /// </summary>
    public float minSpeedForGainScore;
    [HideInInspector]
    public float score;

    [Space(3)]
    [Header("*** Speed + Distance ***")]
    [Space(3)]
    public Text PlayerSpeed;
    public Text DistanceText;
    public Text ScoreUpdate;


    [Space(3)]
    [Header("*** TotalScoreText ***")]
    [Space(3)]
    public Text[] Texts;
    public AudioSource audio;
    /// <summary>
    /// Used by fixed slots: 0 bell, 1 effect toggles, 2 coin pickup, 4 clock.
    /// </summary>
    public AudioClip[] audioClip;
    public AudioClip coinsSound;
    public AudioClip[] JumpSounds;


    public GameObject CoinCollectEffect;
    

    /// <summary>
    /// Static, so other code can read it without a reference; Start resets it to false and
    /// GameComplete or GameFailed set it true when the round ends.
    /// </summary>
    public static bool IsDone;

    [Header("*** Effects Partical ***")]
    [Space(3)]
    public GameObject[] effectsPartical;
    bool checkPos;

    [HideInInspector]
    public float TotalGainScore;
    [Space(5)]
    public LayerMask trafficCarsLayer;
    [Space(5)]
    public int TotalCollisionChances;
    public Text CoillisionText;
    [Space(3)]
    public Vector3 CoinRotateAmount;
    /// <summary>
    /// Scene build indices indexed by the finished level's number: after level 3, NextToLoad[3] is
    /// loaded.
    /// </summary>
    public int[] NextToLoad;
    /// <summary>
    /// Static count of Pause presses; Start does not reset it, so it keeps growing across scene
    /// loads for the whole app session.
    /// </summary>
    public static int failads;

    public int crntlvl;
    /// <summary>
    /// Static flags that let the level 3 and level 9 panels appear once per app session; scene
    /// reloads do not reset them.
    /// </summary>
    public static int checkInapp;
    public static int checkInapp1;

    [Space(5)] [Header("*** inapps ***")] [Space(5)]
    public GameObject removeadspanal;

    [Space(5)] [Header("*** inapps ***")] [Space(5)]
    public GameObject inhousead;

    [Space(5)] [Header("*** Reward Button ***")] [Space(5)]
    public GameObject okBtn;
    public GameObject ScoreBar;

    [Space(5)] [Header("*** Reward Image ***")] [Space(5)]
    public GameObject coinImg;

    [Space(5)] [Header("*** End Camera Effect ***")] [Space(5)]
    public GameObject[] cams;

    [Space(5)] [Header("*** Control Change ***")] [Space(5)] 
    public GameObject controllerPanal;
    [Space(5)] [Header("*** Control Change ***")] [Space(5)] 
    public GameObject Control1;
    [Space(5)] [Header("*** Control Change ***")] [Space(5)] 
    public GameObject control2;
    public Text Controller_Count;
    public GameObject HandleBtn;
    public GameObject tiltBtn;
    public GameObject[] left_right;

    [Space(5)]
    [Header("***  ***")] [Space(5)]
    public GameObject[] stars;


    [Space(5)] [Header("***player  ***")] [Space(5)] 
    public GameObject player;

    [Space(5)] [Header("***player  ***")] [Space(5)] 
    public GameObject skiplevelBtn;
    public Image playerHealth;
    public Transform player_;
    public GameObject MainCam;
    public GameObject shake;
    /// <summary>
    /// Bike z position from the previous frame, the baseline for each frame's score increment.
    /// </summary>
    float dist;


    [Space(5)] [Header("*** End Values for Slider ***")] [Space(5)]
    public Slider slider;
    public GameObject slider_;

    [Space(5)] [Header("*** Bonuslevel objects ***")] [Space(5)]
    public GameObject[] bonus;

    [Space(5)] [Header("*** Fade ***")] [Space(5)] 
    public GameObject fade;
    [Space(5)] [Header("*** Fade ***")] [Space(5)]
    public GameObject trail;



    [Space(5)] [Header("*** Fade ***")] [Space(5)] 
    public GameObject HUD;

    [Space(5)] [Header("*** CONTROL TUTORIAL ***")] [Space(5)]
    public GameObject buttonTutorial;
    public GameObject tiltTutorial;
    public GameObject TutorialPanal;
    public Text Tutorial;
    [Space(5)] [Header("*** space ***")] [Space(5)]
    public static int count;
    public Text reviveText;
    public GameObject[] bonusObjects;
    public GameObject RevivePanal;
    /// <summary>
    /// Static markers set by SkipReward (ReviveCount) and Revive (skipCount) before a rewarded
    /// video is requested; Start resets both to 0 for each scene.
    /// </summary>
    public static int ReviveCount;
    public static int skipCount;
    public bool isonce;
    public bool Skipreward = false;

    public bool isrevive = false;

    public bool isSteering;
    public bool istilt;
    public GameObject[] Button;
    /// <summary>
    /// Lazy accessor: searches the scene for a GameManager only while the cached reference is null,
    /// then returns the cached one.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if(GlobalRefrence==null)
                GlobalRefrence= FindObjectOfType<GameManager>();
            return GlobalRefrence;
        }
    }
    void Awake()
    {
        // Requires an object named rigid_bike with a bicycle_code component, otherwise this line
        // throws; isonce arms the one-time ad calls in GameFailed.
        RMP_Player = GameObject.Find("rigid_bike").GetComponent<bicycle_code>();
        isonce = true;
    }
    void Start()
    {
        // SetCam runs after 2 seconds of scaled time, so on levels 3 and 9, where timeScale is set
        // to 0 below, it waits until play resumes.
        Invoke("SetCam",2);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        count = 0;
        ReviveCount = 0;
        skipCount = 0;
        GoogleMobileAdsManager.Instance.CheckInternetAndRequestForBannersIfNotRequestedBefore();
        Skipreward = false;
        isrevive = false;

        // Levels 3 and 9 freeze time and the bike's z motion before offering the remove-ads panel,
        // each through its own helper and static flag; any other level runs at normal speed with
        // no constraints.
        if (PlayerPrefs.GetInt("Levels") == 3)
        {
            player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
            Time.timeScale = 0;
            Removeads_panal();
        }
        else if (PlayerPrefs.GetInt("Levels") == 9)
        {
            player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
            Time.timeScale = 0;
            Removeads_panal1();

        }
        else
        {
            Time.timeScale = 1f;
            player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        }
        // Levels 5 and 13 hide the bonus set; every other level hides bonusObjects instead.
        if (PlayerPrefs.GetInt("Levels") == 5 || PlayerPrefs.GetInt("Levels") == 13)
        {
            for (int i = 0; i < bonus.Length; i++)
            {
                bonus[i].gameObject.SetActive(false);
            }
        }
        else
        { 

                for (int i = 0; i < bonusObjects.Length; i++)
                {
                    bonusObjects[i].gameObject.SetActive(false);
                }

        }

        IsDone = false;

        checkPos = false;

        // Mode is matched by substring. In level mode the level object whose index plus one equals
        // the saved level is enabled and its z position becomes the slider maximum, so
        // sliderUpdate shows progress toward it; level 4 enables Levels[3].
        if (PlayerPrefs.GetString("Mode").Contains("Levels")) 
        {
            CurrentLevel = PlayerPrefs.GetInt("Levels");
            for(int i = 0; i < Levels.Length; i++) 
            {
                if(CurrentLevel == i + 1)
                {
                    Levels[i].gameObject.SetActive(true);
                    slider.maxValue = Levels[i].transform.position.z;
                    reviveText.text = "你差一点就可以完成这一关了";
                    levelno.text = "关卡: "+ CurrentLevel.ToString() ;
                }
            }
        }
        else if (PlayerPrefs.GetString("Mode").Contains("Endless"))
        {
            hideText.SetActive(false);
            slider_.SetActive(false);
            reviveText.text = "WATCH VIDEO AND ENJOY THE BICYCLE ROAD DRIVE";
            skiplevelBtn.SetActive(false);
        }

        // Replaces any inspector value for audio with the AudioSource on this object.
        audio = GetComponent<AudioSource>();
        ScoreShowOnText();

       
    }

    /// <summary>
    /// In level mode the panel shows only the first time this session; later visits, and endless
    /// mode, undo the freeze set in Start.
    /// </summary>
    void Removeads_panal()
    {
        if (PlayerPrefs.GetString("Mode").Contains("Levels"))
        {
            if (checkInapp == 0)
            {
                removeadspanal.SetActive(true);
                checkInapp = 1;
               

            }
            else
            {
                Time.timeScale = 1f;
                player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            }

        }
        else if (PlayerPrefs.GetString("Mode").Contains("Endless"))
        {
            Time.timeScale = 1f;
            player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
          

        }
    }
    /// <summary>
    /// Same as Removeads_panal, gated by checkInapp1, the flag for level 9.
    /// </summary>
    void Removeads_panal1()
    {
        if (PlayerPrefs.GetString("Mode").Contains("Levels"))
        {
            if (checkInapp1 == 0)
            {
                removeadspanal.SetActive(true);
                checkInapp1 = 1;

            }
            else
            {
                Time.timeScale = 1f;
                player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            }

        }
        else if (PlayerPrefs.GetString("Mode").Contains("Endless"))
        {
            Time.timeScale = 1f;
            player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        }
    }
    /// <summary>
    /// Undoes the pause and z freeze from Start once the remove-ads panel is dismissed.
    /// </summary>
    public void closeRemoveads()
    {
        Time.timeScale = 1f;
        player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
    }

    void Update()
    {
        ScoringBehaviour();
        sliderUpdate();
      
    }
    void sliderUpdate()
    {
        slider.value = player.transform.position.z;
    }
   

    /// <summary>
    /// Disables every entry in Button; Buttons calls this first, and only its Resume and Pause
    /// branches re-enable them.
    /// </summary>
    public void Onclick()
    {
        foreach (GameObject go in Button)
            go.GetComponent<Button>().interactable = false;
    }
    /// <summary>
    /// Dispatches UI buttons by name; a name matching no branch only disables the buttons. Scene
    /// loads are asynchronous, so lines after them still run in the current scene.
    /// </summary>
    public void Buttons(string BtnName)
    {
        Onclick();
        if (BtnName == "Restart")
        {
            RevivePanal.SetActive(false);
            player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
            ScoreShowOnText();
            Constant.instance.openInsert(0);
        }
        else if (BtnName == "Resume")
        {
            Time.timeScale = 1f;
            RevivePanal.SetActive(false);
            AllPanelDisbale();
            foreach (GameObject go in Button)
                go.GetComponent<Button>().interactable = true;
            Constant.instance.openInsert(0);
        }
        else if (BtnName == "Next")
        {

            RevivePanal.SetActive(false);
            SetPlayerPrefForUnlock();

            if (CurrentLevel != 20)
            {
                // CurrentLevel is 1-based, so the saved level and the NextToLoad index move
                // together: finishing level 7 stores 8 and loads NextToLoad[7].
                PlayerPrefs.SetInt("Levels", CurrentLevel + 1);
                SceneManager.LoadSceneAsync(NextToLoad[CurrentLevel]);
            }
            else
            {
                // Level 20 is the last, so Next goes back to the menu.
                SceneManager.LoadSceneAsync(1);
            }
            Constant.instance.openInsert(0);
        }
        else if (BtnName == "Menu")
        {
            RevivePanal.SetActive(false);
            ScoreShowOnText();
            // Build index 1 is also what the final level's Next loads; home uses index 0.
            SceneManager.LoadSceneAsync(1);
        }
        else if (BtnName == "Pause")
        {
            PanelEnable(0);

            RevivePanal.SetActive(false);
            ScoreShowOnText();
            failads += 1;

                foreach (GameObject go in Button)
                go.GetComponent<Button>().interactable = true;
            // Time stops only after panel 0 is shown; Resume sets timeScale back to 1 and hides
            // all panels.
            Time.timeScale = 0f;
            Constant.instance.openInsert(0);
            Constant.instance.openInsertOP(2);
            Constant.instance.openInsertVO(2);
        }
        else if (BtnName == "BellPress")
        {
            audio.PlayOneShot(audioClip[0]);
            Constant.instance.openInsert(0);
        }
      
    }

   

   
    public void ScoringBehaviour()
    {
        // Both readouts are truncated to whole numbers.
        float speed = RMP_Player.GetComponent<Rigidbody>().velocity.magnitude;
        float z = RMP_Player.transform.position.z;
        PlayerSpeed.text = ((int)speed).ToString();
        DistanceText.text = ((int)z).ToString();
        // Only riding at speed scores, by the distance ridden since the last frame.
        if (speed >= minSpeedForGainScore)
        {
            score += z - dist;
            ScoreUpdate.text = ((int)score).ToString();
        }
        // dist advances every frame, even when too slow to score, so a slow stretch is never
        // counted later; riding backward at speed lowers the score. Example: z going from 100 to
        // 103 above the minimum speed adds 3.
        dist = z;
    }
   
    /// <summary>
    /// Opens the reward panel and counts winText up to the whole part of score; a score of 120.7
    /// counts to 120.
    /// </summary>
    public void Reward()
    {
        PanelEnable(6);
        ScoreBar.SetActive(true);
        



        score_count = (int)score;
        StartCoroutine("bodyCounter", score_count);
    }
    /// <summary>
    /// Counts Score_ up to the saved total Score; UpdateScore then calls ShowButton 1.5 seconds
    /// later.
    /// </summary>
    public void ScoreBarUpdate()
    {
        StartCoroutine("UpdateScore", PlayerPrefs.GetInt("Score"));
    }
    /// <summary>
    /// Final step of a completed level: shows panel 2, marks the round done, raises the unlock
    /// count, reports the level and freezes time. The extra ad call runs only when the saved level
    /// is 2 or more.
    /// </summary>
    public void GameComplete()
    {
       
        ScoreBar.SetActive(false);
        ScoreText.text = PlayerPrefs.GetInt("Score").ToString();
        RevivePanal.SetActive(false);
        PanelEnable(2);
        IsDone = true;
        ScoreShowOnText();
        SetPlayerPrefForUnlock();
        GoogleMobileAdsManager.Instance.ShowLargeAdmobBanner();
        if (PlayerPrefs.GetInt("Levels")>=2)
        {
            GoogleMobileAdsManager.Instance.AdmobUnity();
        }
       
        GameAnalytics.instance.LevelCompleteEvent(CurrentLevel);

        Time.timeScale = 0f;
        Constant.instance.openInsert(0);
        Constant.instance.openInsertOP(2);
        Constant.instance.openInsertVO(2);
    }
    /// <summary>
    /// Shows panel 1 and freezes time; isonce limits the banner and ad pair to the first failure in
    /// this scene, while the failure report is sent on every call.
    /// </summary>
    public void GameFailed()
    {
        PanelEnable(1);
        RevivePanal.SetActive(false);
        IsDone = true;
        ScoreShowOnText();
        if (isonce)
        {
            
            GoogleMobileAdsManager.Instance.ShowLargeAdmobBanner();
            GoogleMobileAdsManager.Instance.AdmobUnity();
            isonce = false;
        }

        GameAnalytics.instance.LevelFailedEvent(CurrentLevel);

        Time.timeScale = 0f;
        Constant.instance.openInsert(0);
        Constant.instance.openInsertOP(2);
        Constant.instance.openInsertVO(2);
    }
    /// <summary>
    /// Raises Unlocklevels by at most one, and only when the current level exceeds it: stored 2
    /// with level 3 gives 3, while replaying level 2 changes nothing.
    /// </summary>
    public void SetPlayerPrefForUnlock()
    {
        int unlockLevel = PlayerPrefs.GetInt("Unlocklevels");
        if (CurrentLevel > unlockLevel)
        {
            PlayerPrefs.SetInt("Unlocklevels", unlockLevel + 1);
        }
    }
    /// <summary>
    /// Shows the saved total Score, not this round's score, in every label in Texts.
    /// </summary>
    public void ScoreShowOnText()
    {
        for (int i = 0; i < Texts.Length; i++)
        {
            Texts[i].text = ":" + PlayerPrefs.GetInt("Score").ToString();
        }
    }
    
    /// <summary>
    /// Leaves only the chosen panel active; an index outside Refrence throws after every panel has
    /// already been turned off.
    /// </summary>
    public void PanelEnable(int index)
    {
        for (int i = 0; i < Refrence.Length; i++)
        {
            Refrence[i].SetActive(false);
        }
        Refrence[index].SetActive(true);
    }
    public void AllPanelDisbale()
    {
        for (int i = 0; i < Refrence.Length; i++)
        {
            Refrence[i].SetActive(false);
        }
    }
   
  
    /// <summary>
    /// Switches to camera 0 and shows the button for the other view; OuterChange mirrors this, and
    /// checkPos records which view is active.
    /// </summary>
    public void InnerView()
    {
      CameraView[0].gameObject.SetActive(true);
      CameraView[1].gameObject.SetActive(false);
        CameraButtons[1].SetActive(true);
        CameraButtons[0].SetActive(false);

        checkPos = false;
    }
    public void OuterChange()
    {
      CameraView[1].gameObject.SetActive(true);
      CameraView[0].gameObject.SetActive(false);
      CameraButtons[0].SetActive(true);
      CameraButtons[1].SetActive(false);
        checkPos = true;
    }
    /// <summary>
    /// Waits in real time, so panel 3 still hides after 2.5 seconds while timeScale is 0.
    /// </summary>
    IEnumerator InstructDisbale()
    {
        Refrence[3].SetActive(true);
        yield return new WaitForSecondsRealtime(2.5f);
        Refrence[3].SetActive(false);
    }
  
    public void OnBellSound()
    {
        if (audio)
        {
            audio.PlayOneShot(audioClip[0]);
        }
    }
    /// <summary>
    /// Always uses the first camera's effect position.
    /// </summary>
    public void EffectParticalOn()
    {
        
 
            Camera1EffectsPos();
            

       
    }
  
    /// <summary>
    /// Only one of the two effect objects is active at a time; both versions play clip 1.
    /// </summary>
    public void Camera1EffectsPos()
    {
        effectsPartical[0].SetActive(true);
        effectsPartical[1].SetActive(false);

        audio.PlayOneShot(audioClip[1]);
    }
    public void Camera2EffectsPos()
    {
        effectsPartical[1].SetActive(true);
        effectsPartical[0].SetActive(false);
        audio.PlayOneShot(audioClip[1]);
    }
    public void coinCollectSound()
    {
        if (audio)
        {
            audio.PlayOneShot(audioClip[2]);
        }
    }
   
    public void ClockSound()
    {
        if (audio)
        {
            audio.PlayOneShot(audioClip[4],1f);
        }
    }
    public void CustomLink(string Link)
    {
        Application.OpenURL(Link);
    }
    /// <summary>
    /// Shows panel 2, then after 0.3 real seconds PanelEnable turns it off again and leaves only
    /// panel 5.
    /// </summary>
    IEnumerator RateUsPanel()
    {
        yield return new WaitForSecondsRealtime(0);
        Refrence[2].SetActive(true);
        yield return new WaitForSecondsRealtime(0.3f);

        PanelEnable(5);
        
    }
    /// <summary>
    /// Counts winText from 1 to count, yielding a frame after every 51 steps: count 120 shows 51,
    /// then 102, then reaches 120 in the frame it finishes; a count of 0 skips the loop.
    /// CoinEffectImg follows half a second later.
    /// </summary>
    IEnumerator bodyCounter(int count)
    {
        int stepCounter = 0;
        for (int start = 0; start != count;)
        {

            winText.text = ": " + (++start);
            if (++stepCounter > 50)
            {
                stepCounter = 0;
                yield return new WaitForSeconds(0);
            }
        }
        Invoke("CoinEffectImg", 0.50f);
    }
    IEnumerator UpdateScore(int count)
    {
        // stepCounter starts at 10 and yields once it passes 250, so the first frame shows 241
        // increments and each later frame 241 more.
        int stepCounter = 10;
        for (int start = 0; start != count;)
        {

            Score_.text = ": " + (++start);
            if (++stepCounter > 250)
            {
                stepCounter = 10;
                yield return new WaitForSeconds(0);
            }
        }
        Invoke("ShowButton", 1.5f);
    }
    void CoinEffectImg()
    {
        coinImg.SetActive(true);

    }
    /// <summary>
    /// Makes the bike kinematic so it stops. On levels 4, 8 and 12, while Rate is still 0, it shows
    /// the rating panel and returns without calling GameComplete; every other case completes the
    /// level.
    /// </summary>
    void ShowButton()
    {
     
        bicycle_code.ins.GetComponent<Rigidbody>().isKinematic = true;
        if (PlayerPrefs.GetInt("Levels") == 4 || PlayerPrefs.GetInt("Levels") == 8|| PlayerPrefs.GetInt("Levels") == 12)
        {
            if (PlayerPrefs.GetInt("Rate") == 0)
            {
                PanelEnable(5);
                StartCoroutine("One");
                return;
            }
            else
            GameComplete();
        }
        else
        {
            GameComplete();
        }


     
      
    }
    /// <summary>
    /// Pauses and shows the control choice panel; tilt and buttons resume at normal speed.
    /// </summary>
    public void controller()
    {

        Time.timeScale = 0;
        controllerPanal.SetActive(true);
    }
    /// <summary>
    /// Tilt layout keeps only left_right[2] visible and saves ControlMode 1; buttons below is the
    /// mirror, showing 0, 1 and 3 and saving 0.
    /// </summary>
    public void tilt()
    {
        Time.timeScale = 1;
        left_right[0].SetActive(false);
        left_right[1].SetActive(false);
        left_right[2].SetActive(true);
        left_right[3].SetActive(false);

        controllerPanal.SetActive(false);
        PlayerPrefs.SetInt("ControlMode", 1);
    }
    public void buttons()
    {
        Time.timeScale = 1;
        controllerPanal.SetActive(false);

        left_right[0].SetActive(true);
        left_right[1].SetActive(true);
        left_right[2].SetActive(false);
        left_right[3].SetActive(true);
        PlayerPrefs.SetInt("ControlMode", 0);
    }
    /// <summary>
    /// One to five light the stars at half-second intervals; five clears them after 0.4 s and calls
    /// One again after 0.6 s, so the sequence repeats. Invoke uses scaled time, so the chain stalls
    /// while timeScale is 0.
    /// </summary>
    public void One()
    {
        stars[0].SetActive(true);
        Invoke("Two", 0.5f);

    }
    public void Two()
    {
        stars[1].SetActive(true);
        Invoke("Three", 0.5f);
    }
    public void Three()
    {
        stars[2].SetActive(true);
        Invoke("four", 0.5f);
    }
    public void four()
    {
        stars[3].SetActive(true);
        Invoke("five", 0.5f);
    }
    public void five()
    {
        stars[4].SetActive(true);
        Invoke("clear", 0.4f);
        Invoke("One", 0.6f);
    }
    public void clear()
    {
        stars[0].SetActive(false);
        stars[1].SetActive(false);
        stars[2].SetActive(false);
        stars[3].SetActive(false);
        stars[4].SetActive(false);
    }
   
    public void home()
    {
        SceneManager.LoadSceneAsync(0);
    }
    /// <summary>
    /// Like Next, but also clears ReviveCount; CurrentLevel + 1 is saved and
    /// NextToLoad[CurrentLevel] is loaded.
    /// </summary>
    public void Skip_level()
    {
        SetPlayerPrefForUnlock();
        RevivePanal.SetActive(false);
        ReviveCount = 0;
        // As with Next, there is no level after 20, so skipping it goes back to the menu.
        if (CurrentLevel != 20)
        {
            PlayerPrefs.SetInt("Levels", CurrentLevel + 1);
            SceneManager.LoadSceneAsync(NextToLoad[CurrentLevel]);
        }
        else
        {
            SceneManager.LoadSceneAsync(1);
        }
    }
    /// <summary>
    /// Sets ReviveCount to 1 before requesting a rewarded video.
    /// </summary>
    public void SkipReward()
    {
        ReviveCount = 1;

       GoogleMobileAdsManager.Instance.ShowUnityRewardedVideoAd();
    }

    /// <summary>
    /// Restores play after a revive: resumes time, makes the bike dynamic again, points the follow
    /// camera at player_, respawns at the checkpoint and turns the trail back on after 2 seconds;
    /// skipCount returns to 0.
    /// </summary>
    public void ResetPlayer()
    {
        Time.timeScale = 1;
        bicycle_code.ins.GetComponent<Rigidbody>().isKinematic = false;
        
        SmoothFollow.target = player_.transform;
        player_ = SmoothFollow.target;
        
        RevivePanal.SetActive(false);
        CheckPoint.ins.SpwanPlayer();
        gameplay.SetActive(true);
        Refrence[4].SetActive(false);
        Invoke("Active_Trail", 2);
        skipCount = 0;
    }
    void Active_Trail()
    {
        trail.GetComponent<TrailRenderer>().emitting = true;
    }
    /// <summary>
    /// Sets skipCount to 1, hides the controller panel and requests a rewarded video; ResetPlayer
    /// clears skipCount.
    /// </summary>
    public void Revive()
    {
        skipCount = 1;
        controllerPanal.SetActive(false);
        GoogleMobileAdsManager.Instance.ShowUnityRewardedVideoAd();
    }
   
    /// <summary>
    /// Turns on tilt steering in the InputRig on MainMeunu; changeController schedules this one
    /// second after tilt is chosen.
    /// </summary>
    public void tilt_Control()
    {
        MainMeunu.GetComponent<InputRig>().tilt.rollBinding.enabled = true;

    }
    /// <summary>
    /// Removes the lerp_cam_main component and hands the camera to SmoothFollow behind a fade;
    /// Fade_off follows 0.5 s later.
    /// </summary>
    public void SetCam()
    {
        
        Destroy(MainCam.GetComponent<lerp_cam_main>());

        fade.SetActive(true);
        MainCam.GetComponent<SmoothFollow>().enabled = true;
        isSteering = false;
        istilt = false;
        Invoke("Fade_off", 0.5f);
    }
    /// <summary>
    /// Ends the fade, shows the HUD and trail, and calls OnPress on the bike. If check is 1 the
    /// stored handle or tilt choice is reapplied; otherwise handle controls are selected, which
    /// also sets check to 1.
    /// </summary>
    void Fade_off()
    {

        fade.SetActive(false);
        HUD.SetActive(true);
        trail.GetComponent<TrailRenderer>().emitting = true;
        bicycle_code.ins.OnPress();
        if (PlayerPrefs.GetInt("check") == 1)
        {
            changeController();
        }
        else
        {
           Select_Handle();
            isSteering = false;
            istilt = true;
        }
        
    }
    /// <summary>
    /// Stores tilt as the choice and applies it; check is left unchanged.
    /// </summary>
    public void Select_tilt()
    {
        
        PlayerPrefs.SetInt("tilt", 1);
        PlayerPrefs.SetInt("handle", 0);
        istilt = true;
        isSteering = false;
        changeController();

    }
    /// <summary>
    /// Stores handle as the choice, sets check so Fade_off reuses the stored choice at the next
    /// start, and applies it.
    /// </summary>
    public void Select_Handle()
    {
        PlayerPrefs.SetInt("check", 1);
        PlayerPrefs.SetInt("tilt", 0);
        PlayerPrefs.SetInt("handle", 1);
        isSteering = true;
        istilt = false;
        changeController();
       

    }
    /// <summary>
    /// Applies whichever of handle or tilt is stored, checking handle first; if neither is 1
    /// nothing changes. The active mode's button becomes non-interactable and the other one
    /// clickable. Each mode's tutorial shows once ever, keyed by initial1 or initial2, and holds
    /// the bike kinematic for 5 seconds.
    /// </summary>
    public void changeController()
    {

        if (PlayerPrefs.GetInt("handle") == 1)
        {
            MainMeunu.GetComponent<InputRig>().tilt.rollBinding.enabled = false;


            left_right[0].SetActive(true);
            left_right[1].SetActive(true);
            tiltBtn.GetComponent<Button>().interactable = true;
            HandleBtn.GetComponent<Button>().interactable = false;
            if (!PlayerPrefs.HasKey("initial1"))
            {
                TutorialPanal.SetActive(true);
                buttonTutorial.SetActive(true);
                Tutorial.text = "PRESS LEFT AND RIGHT BUTTON TO MOVE THE CHARACTER.";
                bicycle_code.ins.GetComponent<Rigidbody>().isKinematic = true;
                Invoke("Off_ButtonTutorial", 5f);
                PlayerPrefs.SetInt("initial1", 1);
                PlayerPrefs.Save();
            }
            Control1.SetActive(true);
            control2.SetActive(false);


        }
        else if (PlayerPrefs.GetInt("tilt") == 1)
        {
            left_right[0].SetActive(false);
            left_right[1].SetActive(false);
            Invoke("tilt_Control",1);
            tiltBtn.GetComponent<Button>().interactable = false;
            HandleBtn.GetComponent<Button>().interactable = true;
            CancelInvoke("Check");
            if (!PlayerPrefs.HasKey("initial2"))
            {
                TutorialPanal.SetActive(true);
                tiltTutorial.SetActive(true);
                Tutorial.text = "MOVE THE DEVICE LEFT AND RIGHT TO MOVE THE CHARACTER.";
                bicycle_code.ins.GetComponent<Rigidbody>().isKinematic = true;

                Invoke("Off_TiltTutorial1", 5f);
                PlayerPrefs.SetInt("initial2", 1);
                PlayerPrefs.Save();
            }
            Control1.SetActive(false);
            control2.SetActive(true);

        }
        
    }
    void Check()
    {
        
            left_right[0].SetActive(true);
            left_right[1].SetActive(true);
        
    }

    /// <summary>
    /// Mid-ride switch to tilt: freezes the bike, stops the trail, shows the panel with a 3-2-1
    /// countdown, then selects tilt. ChangeController1 does the same for handle.
    /// </summary>
    public void ChangeController()
    {
        bicycle_code.ins.GetComponent<Rigidbody>().isKinematic = true;
        trail.GetComponent<TrailRenderer>().emitting = false;
        controllerPanal.SetActive(true);
        Control1.SetActive(false);
        control2.SetActive(true);
        change1();
        Select_tilt();
    }
    public void ChangeController1()
    {
        bicycle_code.ins.GetComponent<Rigidbody>().isKinematic = true;
        trail.GetComponent<TrailRenderer>().emitting = false;
        controllerPanal.SetActive(true);
        Control1.SetActive(true);
        control2.SetActive(false);
        change1();
        Select_Handle();
    }
    /// <summary>
    /// Countdown chain: 3 now, 2 after 0.8 s, 1 after 0.9 s more, then off_controller_panal 0.9 s
    /// after that, about 2.6 s of scaled time in all.
    /// </summary>
    public void change1()
    {
        Controller_Count.text = "3";
        print("3");
        Invoke("change2", 0.8f);
    }
    public void change2()
    {
        Controller_Count.text = "2";
        Invoke("change3", 0.9f);
    }
    public void change3()
    {
        Controller_Count.text = "1";
        Invoke("off_controller_panal", 0.9f);
    }
    /// <summary>
    /// Frees the bike and hides the tilt tutorial when the countdown ends, even if a first-time
    /// tutorial timer is still pending; the trail returns after 2 seconds.
    /// </summary>
    void off_controller_panal()
    {
        controllerPanal.SetActive(false);
        bicycle_code.ins.GetComponent<Rigidbody>().isKinematic = false;
        Off_TiltTutorial1();
        Invoke("Active_Trail", 2);
    }
   
    /// <summary>
    /// On app pause the stored control choice is cleared, so the next Fade_off falls back to handle
    /// controls.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus==true)
        {
            PlayerPrefs.SetInt("check", 0);

            PlayerPrefs.SetInt("tilt", 0);
            PlayerPrefs.SetInt("handle", 0);

        }
    }

    /// <summary>
    /// Ends the first-time tutorial started by changeController and lets the bike move again.
    /// </summary>
    void Off_ButtonTutorial()
    {
        TutorialPanal.SetActive(false);
        buttonTutorial.SetActive(false);
        bicycle_code.ins.GetComponent<Rigidbody>().isKinematic = false;
    }
    void Off_TiltTutorial1()
    {
        TutorialPanal.SetActive(false);
        tiltTutorial.SetActive(false);
        bicycle_code.ins.GetComponent<Rigidbody>().isKinematic = false;
    }
    
}
