/*
 * Runs a store screen where the player previews, buys and selects character and cycle skins.
 * Unlock state, the chosen index and the "Score" balance all live in PlayerPrefs, and an item
 * counts as unlocked as soon as its unlock key exists, whatever string is stored. Awake restores
 * the saved indexes and refreshes both panels. Arrow buttons then change the preview index through
 * CustomSelected*, buying subtracts the price and refreshes the panel, and Save* writes the index
 * back. Slot 0 of each button, price and panel array serves characters and slot 1 serves cycles.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StoreHandler : MonoBehaviour
{
    #region Variables

    #region SingleTon

    /// <summary>
    /// Filled lazily by Instance with a scene search the first time it is read while null.
    /// </summary>
    public static StoreHandler GlobalRefrence;
    public static StoreHandler Instance
    {
        get
        {
            if (GlobalRefrence == null)
            {
                GlobalRefrence = FindObjectOfType<StoreHandler>();
            }
            return GlobalRefrence;
        }
    }

    #endregion SingleTon

    [Space(5)]
    [Header("--> ModelsMesh")]
    [Space(5)]
    public MeshRenderer[] CycleRend;
    public SkinnedMeshRenderer CharacterRend;

    [Space(5)]
    [Header("--> Model Textures")]
    [Space(3)]
    public Texture[] Character;
    public Texture[] Cycle;

    /// <summary>
    /// Index into Character and CharacterPrice, so it must stay within both arrays.
    /// </summary>
    public int CurrentCharacter;
    [HideInInspector]
    public int CurrentCycle;

    [Space(5)]
    [Header("--> Parent ")]
    [Space(5)]
    public GameObject[] Parent;

    [Space(5)]
    [Header("--> Buy Button")]
    [Space(5)]
    public Button[] BuyButton;
    [Header("--> Select Button")]
    [Space(5)]
    public Button[] SelectButton;

    [Space(5)]
    [Header("--> Not Enough Cash")]
    [Space(5)]
    public GameObject[] NotEnough;

    [Space(5)]
    [Header("--> Price Text")]
    [Space(5)]
    public Text[] DisplayPrice;

    [Space(5)]
    [Header("--> Models Price ")]
    [Space(5)]
    public int[] CharacterPrice;
    public int[] CyclePrice;

    public GameObject CombinedObject;

    /// <summary>
    /// Index that was saved when Awake ran; SelectedCharacters falls back to this texture when the
    /// previewed character is locked.
    /// </summary>
    private int selectedcharacterTex;
    private int selectedcycleTex;

    #endregion Variables

    #region Unity Callbacks

    private void Awake()
    {
        // Character 0 is marked unlocked on every load, so the default skin can always be
        // selected.
        PlayerPrefs.SetString("CharacterIsUnlock" + 0, "Unlocked");
        // Both branches read the saved CurrentSelectedCharacter value, and a missing key gives 0.
        if (PlayerPrefs.GetInt("CurrentSelectedCharacter") == 0)
        {
            CurrentCharacter = PlayerPrefs.GetInt("CurrentSelectedCharacter", 0);
        }
        else
        {
            CurrentCharacter = PlayerPrefs.GetInt("CurrentSelectedCharacter");
        }
        StatusUpdateCharacter();

        // Cycle 0 is likewise always unlocked. Its stored value differs from the character one,
        // but only key presence is checked.
        PlayerPrefs.SetString("CycleIsUnlock" + 0, "Unlock");
        // The test reads CurrentCycleModel, but both branches take the index from the saved
        // CurrentSelectedCycle, 0 if absent.
        if (PlayerPrefs.GetInt("CurrentCycleModel") == 0)
        {
            CurrentCycle = PlayerPrefs.GetInt("CurrentSelectedCycle", 0);
        }
        else
        {
            CurrentCycle = PlayerPrefs.GetInt("CurrentSelectedCycle");
        }
        StatusUpdateCycle();

        // These are the only places the fallback indexes are assigned, so they stay at their
        // load-time values until the next Awake.
        selectedcharacterTex = PlayerPrefs.GetInt("CurrentSelectedCharacter", 0);
        selectedcycleTex = PlayerPrefs.GetInt("CurrentSelectedCycle", 0);
        GameAnalytics.instance.SelectedItemEvent("CurrentCharacter " + selectedcharacterTex);
        GameAnalytics.instance.SelectedItemEvent("CurrentCycle " + selectedcycleTex);
    }

    #endregion Unity Callbacks

    #region Methods

    #region PrimaryMethods

    #region SelectedMethods

    /// <summary>
    /// Called by the browse buttons; it only changes the preview and leaves the saved selection
    /// alone.
    /// </summary>
    public void CustomSelectedCharacter(int index)
    {

        CurrentCharacter = index;
        StatusUpdateCharacter();
    }

    public void CustomSelectedCycle(int item)
    {

        CurrentCycle = item;
        StatusUpdateCycle();
    }

    #endregion SelectedMethods

    #region Update Methods

    /// <summary>
    /// Writing to sharedMaterial changes the material asset itself, so anything else using that
    /// material also shows the new texture.
    /// </summary>
    public void StatusUpdateCharacter()
    {
        CharacterRend.sharedMaterial.mainTexture = Character[CurrentCharacter];

        // Unlocked shows Select; locked shows Buy plus the price, e.g. price 500 displays ":500".
        if (PlayerPrefs.HasKey("CharacterIsUnlock" + CurrentCharacter))
        {
            SelectButton[0].gameObject.SetActive(true);
            BuyButton[0].gameObject.SetActive(false);
            DisplayPrice[0].gameObject.SetActive(false);

        }
        else
        {
            BuyButton[0].gameObject.SetActive(true);
            DisplayPrice[0].gameObject.SetActive(true);
            DisplayPrice[0].text = ":" + CharacterPrice[CurrentCharacter];
            SelectButton[0].gameObject.SetActive(false);
        }
    }

    public void StatusUpdateCycle()
    {
        // Each cycle renderer gets the same texture, so every part of the cycle model matches.
        foreach (MeshRenderer Rend in CycleRend)
        {
            Rend.sharedMaterial.mainTexture = Cycle[CurrentCycle];
        }


        if (PlayerPrefs.HasKey("CycleIsUnlock" + CurrentCycle))
        {
            BuyButton[1].gameObject.SetActive(false);
            DisplayPrice[1].gameObject.SetActive(false);
            SelectButton[1].gameObject.SetActive(true);

        }
        else
        {
            BuyButton[1].gameObject.SetActive(true);
            DisplayPrice[1].gameObject.SetActive(true);
            DisplayPrice[1].text = ":" + CyclePrice[CurrentCycle];
            SelectButton[1].gameObject.SetActive(false);
        }
    }

    #endregion Update Methods

    #region Select Methods

    /// <summary>
    /// For an unlocked character it keeps the preview. For a locked one it puts the texture of the
    /// load-time selection back. Both paths leave only the Select button visible.
    /// </summary>
    public void SelectedCharacters()
    {
        print("outer");
        if (PlayerPrefs.HasKey("CharacterIsUnlock" + CurrentCharacter))
        {
            CharacterRend.sharedMaterial.mainTexture = Character[CurrentCharacter];

            print("if");


            SelectButton[0].gameObject.SetActive(true);
            BuyButton[0].gameObject.SetActive(false);
            DisplayPrice[0].gameObject.SetActive(false);

        }

        else
        {
            CharacterRend.sharedMaterial.mainTexture = Character[selectedcharacterTex];
            SelectButton[0].gameObject.SetActive(true);
            BuyButton[0].gameObject.SetActive(false);
            DisplayPrice[0].gameObject.SetActive(false);

        }
    }

    public void SelectedCycles()
    {

        if (PlayerPrefs.HasKey("CycleIsUnlock" + CurrentCycle))
        {
            // The button toggles sit inside the loop, so they repeat per renderer, and with an
            // empty CycleRend array they are never touched.
            foreach (MeshRenderer Rend in CycleRend)
            {
                Rend.sharedMaterial.mainTexture = Cycle[CurrentCycle];

                BuyButton[1].gameObject.SetActive(false);
                DisplayPrice[1].gameObject.SetActive(false);
                SelectButton[1].gameObject.SetActive(true);
            }

        }

        else
        {
            foreach (MeshRenderer Rend in CycleRend)
            {
                Rend.sharedMaterial.mainTexture = Cycle[selectedcycleTex];

                BuyButton[1].gameObject.SetActive(false);
                DisplayPrice[1].gameObject.SetActive(false);
                SelectButton[1].gameObject.SetActive(true);
            }

        }
    }

    #endregion Select Methods

    #region Save Methods

    /// <summary>
    /// Only these Save methods persist a choice, so a selection is lost on reload unless one of
    /// them is called.
    /// </summary>
    public void SaveSelectedCharacter()
    {
        PlayerPrefs.SetInt("CurrentSelectedCharacter", CurrentCharacter);
    }

    public void SaveSelectedCycle()
    {
        PlayerPrefs.SetInt("CurrentSelectedCycle", CurrentCycle);
    }

    #endregion Save Methods

    #endregion PrimaryMethods

    #region BtnClicks Methods

    /// <summary>
    /// Opening either store panel hides CombinedObject, and the matching Disable method brings it
    /// back.
    /// </summary>
    public void CharacterParent()
    {
        Parent[0].SetActive(true);
        CombinedObject.SetActive(false);
    }

    public void CycleParent()
    {
        Parent[1].SetActive(true);
        CombinedObject.SetActive(false);
    }

    public void DisabelCharacterParent()
    {
        Parent[0].SetActive(false);
        CombinedObject.SetActive(true);
    }

    public void DisableCycleParent()
    {
        Parent[1].SetActive(false);
        CombinedObject.SetActive(true);
    }

    public void BuyCharacter()
    {
        // Equal balance is enough. With Score 1200 and price 500 the balance becomes 700, the
        // unlock key is written and the refresh switches the panel to Select.
        if (PlayerPrefs.GetInt("Score") >= CharacterPrice[CurrentCharacter])
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") - CharacterPrice[CurrentCharacter]);
            PlayerPrefs.SetString("CharacterIsUnlock" + CurrentCharacter, "Unlocked");
            StatusUpdateCharacter();

            UI_Manager.instance.RewardCashShow();
        }
        else
        {
            // Only shown here; nothing in this class hides it again.
            NotEnough[0].SetActive(true);
        }


    }

    public void BuyCycle()
    {
        if (PlayerPrefs.GetInt("Score") >= CyclePrice[CurrentCycle])
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") - CyclePrice[CurrentCycle]);
            PlayerPrefs.SetString("CycleIsUnlock" + CurrentCycle, "Unlock");
            StatusUpdateCycle();

            UI_Manager.instance.RewardCashShow();
        }
        else
        {
            NotEnough[1].SetActive(true);
        }
    }

    /// <summary>
    /// Unlocks exactly indexes 0 to 4, whatever the length of the Character array.
    /// </summary>
    public void UnlockAllCharacter()
    {
        PlayerPrefs.SetString("CharacterIsUnlock" + 0, "Unlocked");
        PlayerPrefs.SetString("CharacterIsUnlock" + 1, "Unlocked");
        PlayerPrefs.SetString("CharacterIsUnlock" + 2, "Unlocked");
        PlayerPrefs.SetString("CharacterIsUnlock" + 3, "Unlocked");
        PlayerPrefs.SetString("CharacterIsUnlock" + 4, "Unlocked");
    }

    public void UnlockAllCycle()
    {
        PlayerPrefs.SetString("CycleIsUnlock" + 0, "Unlock");
        PlayerPrefs.SetString("CycleIsUnlock" + 1, "Unlock");
        PlayerPrefs.SetString("CycleIsUnlock" + 2, "Unlock");
        PlayerPrefs.SetString("CycleIsUnlock" + 3, "Unlock");
        PlayerPrefs.SetString("CycleIsUnlock" + 4, "Unlock");

    }



    #endregion BtnClicks Methods

    #endregion Methods
}
