/*
 * Drives the loading and menu scenes through typed commands. It checks scene timing, the menu's
 * startup state, panel navigation with its printed sounds, ads and analytics, the shop return
 * paths, video rewards, the saved control choice, level pages, level starts and the per-channel
 * icons. Static counters on UI_Manager outlive Start(1) within a run, so tests that depend on them
 * zero them first. Panels reports which numbered panels are active, so a test can assert that
 * exactly one is open.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Checks Panel0 through Panel11 and keeps the active ones in index order.
    /// </summary>
    static string[] Panels() => Enumerable.Range(0, 12).Select(i => "Panel" + i).Where(Shown).ToArray();

    [Fact]
    public void LoadingLeadsToTheMenuAfterTwoSeconds()
    {
        // Scene 0 is Loading. It is still active at 1.9 s and has become Menu by 2.1 s.
        Start(0);
        Do("wait 1.9");
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Do("wait 0.2");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MenuOpensWithProgressCoinsAdsAndControls()
    {
        // checkonce is zeroed here so the water stunt ad can appear on this load.
        UI_Manager.checkonce = 0;
        // With Unlocklevels 3 the menu hides Cover2 but keeps Cover3. handle=1 greys HandleBtn and
        // leaves tiltBtn pressable.
        PlayerPrefs.SetInt("Unlocklevels", 3);
        PlayerPrefs.SetInt("Score", 1500);
        PlayerPrefs.SetInt("handle", 1);
        Start(1);
        Assert.False(Shown("Cover2"));
        Assert.True(Shown("Cover3"));
        Assert.Equal("1500", TextOf("Coins"));
        // At 0.6 s the water stunt ad and the first in-house ad are up. 1.5 s later the second
        // in-house ad has replaced the first.
        Do("wait 0.6");
        Assert.True(Shown("WaterStuntAd") && Shown("WaterStuntCloseBtn"));
        Assert.True(Shown("InHouseAd0") && !Shown("InHouseAd1"));
        Do("wait 1.5");
        Assert.True(Shown("InHouseAd1") && !Shown("InHouseAd0"));
        Assert.False(Pressable("HandleBtn"));
        Assert.True(Pressable("tiltBtn"));
        Assert.Contains("small banner shown", Do("call UI_Manager closeWaterStuntAd"));
        Assert.False(Shown("WaterStuntAd"));
    }

    [Fact]
    public void WaterStuntAdShowsOncePerRun()
    {
        UI_Manager.checkonce = 0;
        Start(1);
        Do("wait 0.6");
        Assert.True(Shown("WaterStuntAd"));
        // checkonce is not reset between the two loads, so only the first one shows the ad.
        Start(1);
        Do("wait 0.6");
        Assert.False(Shown("WaterStuntAd"));
    }

    [Fact]
    public void PanelNavigationWithItsAdsSoundAndAnalytics()
    {
        Start(1);
        // EnablePanel n leaves only Panel n active and prints a click sound. Panel 1 adds
        // play-game analytics and openInsert(2). Panel 4 adds openInsert(0). Panel 7 shows the
        // large banner.
        var printed = Do("call UI_Manager EnablePanel 1");
        Assert.Equal(new[] { "Panel1" }, Panels());
        Assert.Contains("sound click", printed);
        Assert.Contains("analytics: play game", printed);
        Assert.Contains("openInsert(2)", printed);
        printed = Do("call UI_Manager EnablePanel 4");
        Assert.Equal(new[] { "Panel4" }, Panels());
        Assert.Contains("openInsert(0)", printed);
        Assert.Contains("large banner shown", Do("call UI_Manager EnablePanel 7"));
    }

    [Fact]
    public void CyclesPanelOnTheSecondVisitOfPanel1AndUnlockOfferFromTheSecondVisitOfPanel3()
    {
        // For Panel1 the characters popup appears only on the second visit, not the first or
        // third.
        UI_Manager.checkcycleCharacters = 0;
        UI_Manager.checkInapp = 0;
        Start(1);
        Do("call UI_Manager EnablePanel 1");
        Assert.False(Shown("cycles_charactersPanal"));
        Do("call UI_Manager EnablePanel 1");
        Assert.True(Shown("cycles_charactersPanal"));
        GameObject.Find("cycles_charactersPanal").SetActive(false);
        Do("call UI_Manager EnablePanel 1");
        Assert.False(Shown("cycles_charactersPanal"));

        // For Panel3 the unlock offer appears from the second visit on, again on the third, each
        // time 0.4 s after opening.
        Do("call UI_Manager EnablePanel 3", "wait 0.4");
        Assert.False(Shown("unlocklevels_panal"));
        Do("call UI_Manager EnablePanel 3", "wait 0.4");
        Assert.True(Shown("unlocklevels_panal"));
        GameObject.Find("unlocklevels_panal").SetActive(false);
        Do("call UI_Manager EnablePanel 3", "wait 0.4");
        Assert.True(Shown("unlocklevels_panal"));
    }

    [Fact]
    public void CoinAndBundleShopsReturnWhereTheyCameFrom()
    {
        Start(1);
        // After a failed buy, coinsPanalSetting 4 makes the next mega_Panal from Panel8 return to
        // Panel5 and clear the prompt. A second mega_Panal without it lands on Panel0.
        Do("call UI_Manager EnablePanel 5", "call StoreHandler CustomSelectedCharacter 1", "call StoreHandler BuyCharacter");
        Assert.True(Shown("NotEnoughCharacter"));
        Do("call UI_Manager coinsPanalSetting 4", "call UI_Manager EnablePanel 8", "call UI_Manager mega_Panal");
        Assert.True(Shown("Panel5") && !Shown("NotEnoughCharacter"));
        Do("call UI_Manager EnablePanel 8", "call UI_Manager mega_Panal");
        Assert.True(Shown("Panel0") && !Shown("Panel5"));

        // Two_ does the same for sale_Panal: Panel6 once, then Panel1.
        Do("call UI_Manager Two_", "call UI_Manager EnablePanel 8", "call UI_Manager sale_Panal");
        Assert.True(Shown("Panel6"));
        Do("call UI_Manager EnablePanel 8", "call UI_Manager sale_Panal");
        Assert.True(Shown("Panel1") && !Shown("Panel6"));
    }

    [Fact]
    public void EachVideoEarns1000CoinsOnce()
    {
        Start(1);
        // From cleared prefs one Reward gives 1000 coins and shows cashEarned. Three Rewards make
        // 3000.
        Do("call UI_Manager Reward");
        Assert.True(Shown("cashEarned"));
        Assert.Equal("1000", TextOf("Coins"));
        Do("call UI_Manager Reward", "call UI_Manager Reward");
        Assert.Equal(3000, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void UnlockAllLevels()
    {
        Start(1);
        // InAppLevels leaves none of Cover0 to Cover19 active.
        Do("call UI_Manager InAppLevels");
        Assert.DoesNotContain(Enumerable.Range(0, 20), i => Shown("Cover" + i));
    }

    [Fact]
    public void ControlChoiceIsKeptUntilTheAppIsPaused()
    {
        Start(1);
        // The handle choice survives a menu reload. Select_tilt then saves tilt 1 and handle 0,
        // and buttonsControl greys tilt_toggle.
        Do("call UI_Manager Select_Handle");
        Start(1);
        Do("wait 0.1");
        Assert.False(Pressable("HandleBtn"));
        Do("call UI_Manager Select_tilt");
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("tilt"), PlayerPrefs.GetInt("handle")));
        Do("call UI_Manager buttonsControl");
        Assert.False(Pressable("tilt_toggle"));
        // After tilt, an app pause and a resume, tilt, handle and check all read 0.
        Do("call UI_Manager tilt", "pause", "resume");
        Assert.Equal((0, 0, 0), (PlayerPrefs.GetInt("tilt"), PlayerPrefs.GetInt("handle"), PlayerPrefs.GetInt("check")));
    }

    [Fact]
    public void LevelPagesLeftAndRight()
    {
        Start(1);
        // right shows LevelPage2, greys RightBtn and enables leftBtn's Animator. left goes back
        // and greys leftBtn.
        Do("call UI_Manager right");
        Assert.True(Shown("LevelPage2") && !Shown("LevelPage1"));
        Assert.False(Pressable("RightBtn"));
        Assert.True(GameObject.Find("leftBtn").GetComponent<Animator>().enabled);
        Do("call UI_Manager left");
        Assert.True(Shown("LevelPage1") && !Shown("LevelPage2"));
        Assert.False(Pressable("leftBtn"));
    }

    [Fact]
    public void StartALevelOrAnEndlessRide()
    {
        Start(1);
        // Both starts reach Gameplay within 0.02 s. A level start sets CurrentLevel. Endless sets
        // level 0 and saves Mode as Endless.
        Do("call UI_Manager PlayLevel 5", "wait 0.02");
        Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
        Assert.Equal(5, GameManager.Instance.CurrentLevel);
        Start(1);
        Do("call UI_Manager PlayEndless", "wait 0.02");
        Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
        Assert.Equal(0, GameManager.Instance.CurrentLevel);
        Assert.Equal("Endless", PlayerPrefs.GetString("Mode"));
    }

    [Theory]
    [InlineData(Constant.QuDaoType.HUAWEI, "video libao", "")]
    [InlineData(Constant.QuDaoType.OPPO, "video moregame close yinsi gonggao kefu", "客服QQ：100000002")]
    [InlineData(Constant.QuDaoType.VIVO, "video close yinsi gonggao kefu", "客服QQ：100000001")]
    public void ChannelIconsShowPerChannel(Constant.QuDaoType qudao, string icons, string support)
    {
        Constant.instance.qudao = qudao;
        Start(1);
        Do("wait 0.1");
        var names = new[] { "video", "libao", "moregame", "close", "yinsi", "gonggao", "kefu" };
        Assert.Equal(icons, string.Join(" ", names.Where(n => Shown("MyShow_" + n))));
        Assert.Equal(support, TextOf("MyShow_kefu"));
    }

    [Fact]
    public void ExitMoreGamesPrivacyLinksAndInterstitials()
    {
        Start(1);
        // The first 0.1 s prints openInsertVO(1). Each link handler prints its page line,
        // CustomLink prints the address it was given, and onExitClick sets Host.quit.
        Assert.Contains("openInsertVO(1)", Do("wait 0.1"));
        Assert.Contains("more games page opens", Do("call MyButtonClick onJumpGameClick"));
        Assert.Contains("privacy page opens", Do("call MyButtonClick onYSClick"));
        Assert.Contains("open https://example.com", Do("call UI_Manager CustomLink https://example.com"));
        Do("call MyButtonClick onExitClick");
        Assert.True(Host.quit);
    }

    [Fact]
    public void SelfHidingObject()
    {
        Start(1);
        Assert.False(Shown("MySetEnable"));
        // Any finds MySetEnable while it is inactive. Right after SetActive(true) it reads
        // inactive again, so it switches itself off on enable.
        var hidden = Any("MySetEnable");
        hidden.SetActive(true);
        Assert.False(hidden.activeSelf);
    }
}
