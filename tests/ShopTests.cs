/*
 * Exercises the menu's skin shop through StoreHandler commands: previewing characters and cycles,
 * buying with saved coins, keeping the choice across menu loads, falling back from locked
 * previews, switching category panels and unlocking everything. Skin returns the main texture name
 * of a named renderer, found even while its object is inactive. Tests compare that name with the
 * expected preview and check which Buy, Select and NotEnough objects are active.
 */
using UnityEngine;
using Xunit;

public class ShopTests : Play
{
    /// <summary>
    /// Texture names carry the index, so selecting index 2 should give Character2.
    /// </summary>
    static string Skin(string name) => Any(name).GetComponent<Renderer>().sharedMaterial.mainTexture.name;

    [Fact]
    public void BrowseCharacterAndCycleSkins()
    {
        Start(1);
        // Character 2 is priced at :1000 and cycle 1 at :400. A cycle preview changes both the
        // frame and the wheels.
        Do("call StoreHandler CustomSelectedCharacter 2");
        Assert.Equal("Character2", Skin("CharacterRend"));
        Assert.True(Shown("BuyCharacter") && !Shown("SelectCharacter"));
        Assert.Equal(":1000", TextOf("CharacterPrice"));
        Do("call StoreHandler CustomSelectedCycle 1");
        Assert.Equal("Cycle1", Skin("CycleFrame"));
        Assert.Equal("Cycle1", Skin("CycleWheels"));
        Assert.Equal(":400", TextOf("CyclePrice"));
        // Character 0 is owned from the start, so Select shows and both Buy and the price label
        // are hidden.
        Do("call StoreHandler CustomSelectedCharacter 0");
        Assert.True(Shown("SelectCharacter") && !Shown("BuyCharacter") && !Shown("CharacterPrice"));
    }

    [Fact]
    public void BuyASkinOrSeeTheNotEnoughPanel()
    {
        PlayerPrefs.SetInt("Score", 1200);
        Start(1);
        // From 1200 coins character 1 costs 500, leaving 700. Character 2 then fails without a
        // charge or an unlock key.
        Do("call StoreHandler CustomSelectedCharacter 1", "call StoreHandler BuyCharacter");
        Assert.Equal(700, PlayerPrefs.GetInt("Score"));
        Assert.Equal("700", TextOf("Coins"));
        Assert.True(Shown("SelectCharacter") && !Shown("BuyCharacter"));

        Do("call StoreHandler CustomSelectedCharacter 2", "call StoreHandler BuyCharacter");
        Assert.True(Shown("NotEnoughCharacter"));
        Assert.Equal(700, PlayerPrefs.GetInt("Score"));
        Assert.False(PlayerPrefs.HasKey("CharacterIsUnlock2"));

        // Cycle 1 takes 400, leaving 300. Cycle 2 then fails and the coins stay at 300.
        Do("call StoreHandler CustomSelectedCycle 1", "call StoreHandler BuyCycle");
        Assert.Equal(300, PlayerPrefs.GetInt("Score"));
        Assert.True(Shown("SelectCycle"));
        Do("call StoreHandler CustomSelectedCycle 2", "call StoreHandler BuyCycle");
        Assert.True(Shown("NotEnoughCycle"));
        Assert.Equal(300, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void ChosenSkinIsSavedAndRestoredOnTheNextMenu()
    {
        // The prefs mark character 1 and cycle 3 as owned. After they are selected and saved, the
        // next Start(1) shows them.
        PlayerPrefs.SetString("CharacterIsUnlock1", "Unlocked");
        PlayerPrefs.SetString("CycleIsUnlock3", "Unlock");
        Start(1);
        Do("call StoreHandler CustomSelectedCharacter 1", "call StoreHandler SelectedCharacters", "call StoreHandler SaveSelectedCharacter");
        Do("call StoreHandler CustomSelectedCycle 3", "call StoreHandler SelectedCycles", "call StoreHandler SaveSelectedCycle");
        Start(1);
        Assert.Equal("Character1", Skin("CharacterRend"));
        Assert.Equal("Cycle3", Skin("CycleFrame"));
    }

    [Fact]
    public void LockedPreviewFallsBackToTheSavedSkin()
    {
        PlayerPrefs.SetString("CharacterIsUnlock1", "Unlocked");
        PlayerPrefs.SetInt("CurrentSelectedCharacter", 1);
        PlayerPrefs.SetInt("CurrentSelectedCycle", 0);
        Start(1);
        // Previewing locked character 3 and confirming restores the saved Character1 and the
        // Select button. The cycle does the same and returns to Cycle0.
        Do("call StoreHandler CustomSelectedCharacter 3", "call StoreHandler SelectedCharacters");
        Assert.Equal("Character1", Skin("CharacterRend"));
        Assert.True(Shown("SelectCharacter") && !Shown("BuyCharacter"));
        Do("call StoreHandler CustomSelectedCycle 2", "call StoreHandler SelectedCycles");
        Assert.Equal("Cycle0", Skin("CycleFrame"));
        Assert.True(Shown("SelectCycle") && !Shown("BuyCycle"));
    }

    [Fact]
    public void SkinCategoryPanels()
    {
        Start(1);
        // Each category panel hides CombinedObject, and closing it brings CombinedObject back.
        Do("call StoreHandler CharacterParent");
        Assert.True(Shown("CharacterParent") && !Shown("CombinedObject"));
        Do("call StoreHandler DisabelCharacterParent", "call StoreHandler CycleParent");
        Assert.True(Shown("CycleParent") && !Shown("CharacterParent") && !Shown("CombinedObject"));
        Do("call StoreHandler DisableCycleParent");
        Assert.True(Shown("CombinedObject") && !Shown("CycleParent"));
    }

    [Fact]
    public void UnlockAllSkins()
    {
        Start(1);
        // After both unlock-all calls, index 4 of each kind shows Select rather than Buy.
        Do("call StoreHandler UnlockAllCharacter", "call StoreHandler UnlockAllCycle");
        Do("call StoreHandler CustomSelectedCharacter 4", "call StoreHandler CustomSelectedCycle 4");
        Assert.True(Shown("SelectCharacter") && !Shown("BuyCharacter"));
        Assert.True(Shown("SelectCycle") && !Shown("BuyCycle"));
    }
}
