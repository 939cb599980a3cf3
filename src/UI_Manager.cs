/*
 * Drives the main menu. It shows one panel from the Refrence array at a time and switches ad
 * banners to match the panel. It also stores the player's score, unlocked levels, control scheme
 * and play mode in PlayerPrefs for the gameplay scene, which is build index 2. Static counters
 * such as checkonce, checkInapp and checkcycleCharacters are not reset by Start. A promo that
 * depends on them therefore appears only on a particular visit within one run. Awake fills the
 * level list and coin labels first. Start then restores the control buttons and starts the promo
 * timers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class UI_Manager : MonoBehaviour
{
    public static UI_Manager GlobalRefrence;
    [Space(3f)]
    [Header("Menu Panels")]
    public GameObject[] Refrence;

    [Space(3f)]
    [Header("GetActivePanel")]
    [Space(3f)]
    public int CurrentActivePanel;

    [Space(3f)]
    [Header("Menu Levels")]
    [Space(3f)]
    public GameObject[] Levels;
    public GameObject[] selection;
    public GameObject RightBtn;
    public GameObject leftBtn;
    
    [Space(3f)]
    [Header("RewardCoins")]
    public Text[] RewardCoins;

    [Header("Audio")]
    public AudioClip[] audioClip;
    public AudioSource audio;


    [Space(3f)]
    [Header("inhouseads")]
    public GameObject[] buttons;
    public GameObject WaterStuntAd;
    public GameObject unlocklevels_panal;
    public GameObject cycles_charactersPanal;
    public GameObject WaterStuntCloseBtn;
    static public int checkonce;
    static public int checkInapp;
    static public int checkcycleCharacters;

    [Space(3f)]
    [Header("Rewarded video panal")]
    public GameObject WatchVideoNotFound;
    public GameObject cashEarned;

    [Space(3f)]
    [Header("*** Controller ***")]
    public GameObject tilt_toggle;
    public GameObject tiltBtn;
    public GameObject HandleBtn;
    public GameObject buttons_toggle;

    public bool isreward;
    static public int reward;
    static public int BundlesStatus;
    static public int CoinsStatus;
    /// <summary>
    /// Finds the scene's UI_Manager on first use when GlobalRefrence is still null, and caches it.
    /// </summary>
    public static UI_Manager instance
    {
        get
        {
            if (GlobalRefrence == null)
            {
                GlobalRefrence = FindObjectOfType<UI_Manager>();

            }
            return GlobalRefrence;
        }
    }

    void Awake()
    {
        UnlockLevels();
        RewardCashShow();
    }
    void Start()
    {
        // Restores normal time in case the previous scene left it paused or slowed.
        Time.timeScale = 1f;
        reward = 0;
        GoogleMobileAdsManager.Instance.CheckInternetAndRequestForBannersIfNotRequestedBefore();
        Invoke("ad1", 0.1f);
        Invoke("dalay", 0.5f);

        isreward = false;
        audio = GetComponent<AudioSource>();
        // If neither key is 1, both buttons keep their scene state. OnApplicationPause clears both
        // keys, so after a pause neither branch matches.
        if (PlayerPrefs.GetInt("tilt") == 1)
        {
            tiltBtn.GetComponent<Button>().interactable = false;
            HandleBtn.GetComponent<Button>().interactable = true;
        }
        else if (PlayerPrefs.GetInt("handle") == 1)
        {
            tiltBtn.GetComponent<Button>().interactable = true;
            HandleBtn.GetComponent<Button>().interactable = false;
        }
       

    }

    void dalay()
    {
        // Shows the promo only on the first menu load of the run, because checkonce is static and
        // is never cleared.
        if (checkonce == 0)
        {
            WaterStuntAd.SetActive(true);
            Invoke("closeBtn", 0);
            checkonce = 1;
        }
    }

    void closeBtn()
    {
        WaterStuntCloseBtn.SetActive(true);
    }

    public void closeWaterStuntAd()
    {
        WaterStuntAd.SetActive(false);
        GoogleMobileAdsManager.Instance.ShowSmallAdmobBanner();
        GoogleMobileAdsManager.Instance.HideLargeAdmobBanner();
        GoogleMobileAdsManager.Instance.HideSmallAdmobBanner2();

    }
    void unlocklevels_inapp()
    {
        // The first call only advances the counter. The panel appears from the second call onward,
        // since checkInapp stays at 1. For example, opening panel 3 twice shows it on the second
        // opening.
        if (checkInapp == 0)
        {
            checkInapp++;
            return;
        }
        else if (checkInapp == 1)
        {
            
            unlocklevels_panal.SetActive(true);
        }
    }

    public void EnablePanel(int index)
    {

        // Every panel is turned off before the requested one is shown. An index outside Refrence
        // throws.
        foreach (GameObject Items in Refrence)
        {

            Items.SetActive(false);


        }

        Refrence[index].SetActive(true);

        if (index == 0)
        {
            GoogleMobileAdsManager.Instance.HideLargeAdmobBanner();
            GoogleMobileAdsManager.Instance.ShowSmallAdmobBanner();
            GoogleMobileAdsManager.Instance.HideSmallAdmobBanner2();

        }

        else if (index == 1)
        {
            GoogleMobileAdsManager.Instance.ShowSmallAdmobBanner();
            GoogleMobileAdsManager.Instance.HideLargeAdmobBanner();
            GoogleMobileAdsManager.Instance.HideSmallAdmobBanner2();
            ClickSound();
            GameAnalytics.instance.PlayGameEvent();

           

            // Equals 2 only on the second opening of panel 1 in a run, so the characters panel
            // appears that once.
            checkcycleCharacters++;
            if (checkcycleCharacters == 2)
            {
                cycles_charactersPanal.SetActive(true);
              
            }
        }


        else if (index == 2)
        {
            ClickSound();
        }

        else if (index == 3)
        {
            Invoke("unlocklevels_inapp", 0.3f);
        }
        else if (index == 7)
        {
            GoogleMobileAdsManager.Instance.ShowLargeAdmobBanner();
            ClickSound();
          

        }


        else if (index == 11)
        {

            ClickSound();
        }
       


        // Index 4 uses its own arguments for openInsert and openInsertVO. Every other index uses
        // the same pair.
        if (index == 4)
        {
            Constant.instance.openInsert(0);
            Constant.instance.openInsertVO(2);
        }
        else
        {
            Constant.instance.openInsert(2);
            Constant.instance.openInsertVO(1);
        }

    }

    public void RewardCashShow()
    {
        foreach (Text items in RewardCoins)
        {

            items.text = PlayerPrefs.GetInt("Score").ToString();


        }
    }


    public void ClickSound()
    {
        audio.PlayOneShot(audioClip[0]);
    }
    public void UnlockLevels()
    {


        // Hides the first N Levels entries, where N is the saved "Unlocklevels" value, or 0 when
        // the key is absent. A value larger than Levels.Length throws.
        for (int i = 0; i < PlayerPrefs.GetInt("Unlocklevels"); i++)
        {

            Levels[i].gameObject.SetActive(false);


        }

    }

    public void InAppLevels()
    {
        foreach (GameObject levels in Levels)
        {
            levels.SetActive(false);
        }
      
    }

    /// <summary>
    /// ad1 and ad2 schedule each other, swapping the two ad buttons every 1.5 s for as long as this
    /// object lives.
    /// </summary>
    void ad1()
    {
        buttons[0].SetActive(true);
        buttons[1].SetActive(false);
        Invoke("ad2", 1.5f);
    }

    void ad2()
    {
        buttons[0].SetActive(false);
        buttons[1].SetActive(true);
        Invoke("ad1", 1.5f);
    }
   
    public void inapp_Panal()
    {
        Refrence[8].SetActive(true);
        ClickSound();
    }

    public void mega_Panal()
    {
        // CoinsStatus is set beforehand by coinsPanalSetting. Each known value opens its panel and
        // resets to 0. For example, status 4 opens Refrence[5] and hides StoreHandler's first
        // NotEnough object. Status 0 or any other value opens Refrence[0]. Unlike EnablePanel, no
        // other panel is turned off.
        if (CoinsStatus == 1)
        {
            Refrence[1].SetActive(true);
            CoinsStatus = 0;
        }
        else if (CoinsStatus == 2)
        {
            Refrence[5].SetActive(true);
            CoinsStatus = 0;
        }
        else if (CoinsStatus == 3)
        {
            Refrence[6].SetActive(true);
            CoinsStatus = 0;
        }
       else if( CoinsStatus == 4)
        {
            Refrence[5].SetActive(true);
            StoreHandler.Instance.NotEnough[0].SetActive(false);
            CoinsStatus = 0;
        }
        else if (CoinsStatus == 5)
        {
            Refrence[6].SetActive(true);
            StoreHandler.Instance.NotEnough[1].SetActive(false);
            CoinsStatus = 0;
        }
        else
        {
            Refrence[0].SetActive(true);
        }
        ClickSound();
    }
    public void sale_Panal()
    {
        // BundlesStatus comes from one_ or Two_ and is cleared after use. Otherwise panel 1 opens.
        if (BundlesStatus == 1)
        {
            Refrence[5].SetActive(true);
            BundlesStatus = 0;
        }
        else if (BundlesStatus == 2)
        {
            Refrence[6].SetActive(true);
            BundlesStatus = 0;
        }
        else
        {
            Refrence[1].SetActive(true);
        }
        ClickSound();
    }
    public void CustomLink(string Link)
    {
        Application.OpenURL(Link);
    }

    /// <summary>
    /// A level button and the endless button: GameManager and Timer read Mode and Levels when the
    /// gameplay scene starts.
    /// </summary>
    public void PlayLevel(int level)
    {
        PlayerPrefs.SetString("Mode", "Levels");
        PlayerPrefs.SetInt("Levels", level);
        SceneManager.LoadSceneAsync(2);
    }

    public void PlayEndless()
    {
        // Leaves the saved "Levels" value untouched.
        PlayerPrefs.SetString("Mode", "Endless");
        SceneManager.LoadSceneAsync(2);
    }

 
  
    public void Reward()
    {
        ClickSound();
        print("click");
        reward = 1;
        GoogleMobileAdsManager.Instance.ShowUnityRewardedVideoAd();
        // Clearing first keeps listeners from earlier taps from piling up, so one completed video
        // grants 1000 once. The listener is registered before openVideo is called.
        Constant.instance.videoRewarded.RemoveAllListeners();
        Constant.instance.videoRewarded.AddListener(() =>
        {

            instance.cashEarned.SetActive(true);
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + 1000);
            instance.RewardCashShow();
            reward = 0;
        });
        Constant.instance.openVideo();

    }

    public void one_()
    {
        BundlesStatus = 1;
    }
    public void Two_()
    {
        BundlesStatus = 2;
    }



    public void coinsPanalSetting(int panal)
    {
        CoinsStatus = panal;
    }

    public void tilt()
    {
        tilt_toggle.GetComponent<Button>().interactable = true;
        buttons_toggle.GetComponent<Button>().interactable = false;
        // Writes only "tilt". Select_tilt and Select_Handle also write "handle".
        PlayerPrefs.SetInt("tilt", 1);
    }

    public void buttonsControl()
    {
        tilt_toggle.GetComponent<Button>().interactable = false;
        buttons_toggle.GetComponent<Button>().interactable = true;
        PlayerPrefs.SetInt("tilt", 0);
    }


    public void left()
    {
        // The two selection pages are mutually exclusive. The arrow toward the page already shown
        // is disabled and its animation stopped.
        selection[0].SetActive(true);
        selection[1].SetActive(false);
        RightBtn.GetComponent<Button>().interactable = true;
        leftBtn.GetComponent<Button>().interactable = false;
        leftBtn.GetComponent<Animator>().enabled = false;
        RightBtn.GetComponent<Animator>().enabled = true;
    }
    
    public void right()
    {
      
        RightBtn.GetComponent<Button>().interactable = false;
        leftBtn.GetComponent<Button>().interactable = true;
        leftBtn.GetComponent<Animator>().enabled = true;
        RightBtn.GetComponent<Animator>().enabled = false;
        selection[0].SetActive(false);
        selection[1].SetActive(true);
    }




    public void Select_tilt()
    {
        tiltBtn.GetComponent<Button>().interactable = false;
        HandleBtn.GetComponent<Button>().interactable = true;
        
        PlayerPrefs.SetInt("tilt", 1);

        PlayerPrefs.SetInt("handle", 0);
    }

    public void Select_Handle()
    {
        tiltBtn.GetComponent<Button>().interactable = true;
        HandleBtn.GetComponent<Button>().interactable = false;
        // Only this method sets "check" to 1, and OnApplicationPause clears it.
        PlayerPrefs.SetInt("check", 1);
        PlayerPrefs.SetInt("handle", 1);
        PlayerPrefs.SetInt("tilt", 0);
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // Runs only when the app is paused, not when it resumes. It clears every control-scheme
        // key, so Start restores no choice after that.
        if (pauseStatus)
        {
            PlayerPrefs.SetInt("check", 0);
            PlayerPrefs.SetInt("tilt",0);
            PlayerPrefs.SetInt("handle", 0);
        }
    }

}
