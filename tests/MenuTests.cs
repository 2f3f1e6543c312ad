/*
 * Drives the menu scene through typed commands and checks the resulting UI text, sprites, fill
 * amounts, live objects and saved PlayerPrefs. xunit builds a new instance per test, so the
 * constructor's Start gives each test a reset engine and a menu showing 300 cash. Several tests
 * set PlayerPrefs directly to reach a cash amount or star count without playing for it.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Game;

public class MenuTests
{
    public MenuTests() { Start(); }

    [Fact]
    public void MenuOpensWithNewPlayerValuesAndOneAdsObjectKeptAcrossScenes()
    {
        Assert.Equal("300", Text("AvailableCash"));
        Assert.Equal("0", Text("PlayerStars"));
        Assert.Equal("player name", Text("playerNameTextInStatus"));
        Assert.Equal("playerIcon0", Image("playerIconImage0").sprite.name);
        Assert.True(Find("carModels0").activeSelf);
        Assert.Equal(3000f / 13000, Image("GarageDetailsSliders0").fillAmount);
        Assert.Equal("controlButton1", Image("controlButtons0").sprite.name);
        Assert.Equal("0   Hours     0   Mins", Text("playerStatus0"));
        GameObject ads = GameObject.FindWithTag("Ads");
        // A race and the way back reload the menu; the kept Ads object must still be the same
        // instance and the only one tagged Ads.
        Do("MainMenus.loadLevel 0", "GamePlayManager.backToMenu");
        Assert.Same(ads, GameObject.FindWithTag("Ads"));
        Assert.Single(Engine.Live().FindAll(go => go.tag == "Ads"));
    }

    [Fact]
    public void GarageWalksTheCarsAndShowsPriceOrSelect()
    {
        // Two forward steps reach car 2, where the price shows, the upgrade button is off and car
        // 0's model is no longer found.
        Do("MainMenus.gurageNextBackCar true", "MainMenus.gurageNextBackCar true");
        Assert.True(Find("carModels2").activeSelf);
        Assert.Null(Find("carModels0"));
        Assert.Equal("4000", Text("BuyButtonPrice"));
        Assert.False(Find("upgradeButton").GetComponent<UnityEngine.UI.Button>().interactable);
        // Back at car 0, Select is shown and Buy is gone.
        Do("MainMenus.gurageNextBackCar false", "MainMenus.gurageNextBackCar false");
        Assert.True(Find("carModels0").activeSelf);
        Assert.NotNull(Find("SelectButton"));
        Assert.Null(Find("BuyButton"));
        // Seven more steps from car 0 end on car 5, so forward steps stop there rather than
        // reaching 7 or wrapping.
        for (int i = 0; i < 7; i++)
            Do("MainMenus.gurageNextBackCar true");
        Assert.True(Find("carModels5").activeSelf);
    }

    [Fact]
    public void BuyingACarNeedsItsPrice()
    {
        // Car 1 costs 2000: the starting 300 is refused, 1999 still leaves it locked, and 2000
        // unlocks it with 2000 - 2000 = 0 left.
        Do("MainMenus.gurageNextBackCar true", "MainMenus.buyCar 0");
        Assert.Equal("Can not buy, insufficient Cash, please win races or watch reward video to earn cash.", Text("popupMessageText"));
        PlayerPrefs.SetInt("cash", 1999);
        Do("MainMenus.buyCar 0");
        Assert.Equal(0, PlayerPrefs.GetInt("CarLockedStatus1"));
        PlayerPrefs.SetInt("cash", 2000);
        Do("MainMenus.buyCar 0");
        Assert.Equal("Vehicle has been unlocked, Enjoy racing.", Text("popupMessageText"));
        Assert.Equal("0", Text("AvailableCash"));
        Assert.NotNull(Find("SelectButton"));
        // Leaving and coming back still shows Select, so the unlock is saved and not just
        // displayed.
        Do("MainMenus.gurageNextBackCar true", "MainMenus.gurageNextBackCar false");
        Assert.NotNull(Find("SelectButton"));
    }

    [Fact]
    public void SelectedCarIsTheOneThatRaces()
    {
        PlayerPrefs.SetInt("cash", 5000);
        // After buying and selecting car 1, the race spawns a clone of PlayerCar1 tagged Player.
        Do("MainMenus.gurageNextBackCar true", "MainMenus.buyCar 0", "MainMenus.selectCar", "MainMenus.loadLevel 0");
        Assert.Equal("PlayerCar1(Clone)", Player().name);
    }

    [Fact]
    public void UpgradesCostTheirTierAndMoveTheBars()
    {
        PlayerPrefs.SetInt("cash", 20000);
        // Speed tier 2 costs 5000, so 20000 - 5000 = 15000, and it moves the second bar to 220 of
        // 320.
        Do("MainMenus.SetUpgradeMode SpeedUpgradeLevel", "MainMenus.buyCarUpdate 2");
        Assert.Equal("15000", Text("AvailableCash"));
        Assert.Equal(220f / 320, Image("UpgradeDetailsSliders1").fillAmount);
        Assert.NotNull(Find("TopSpeedUpgradeButtons2"));
        Assert.Null(Find("TopSpeedUpgradeButtons0"));
        // Nitro tiers 1 and 3 cost 12000 together (15000 - 3000); tier 2 can be skipped, the level
        // jumps to 3, and three purchases are counted in all.
        Do("MainMenus.SetUpgradeMode NitroUpgradeLevel", "MainMenus.buyCarUpdate 1", "MainMenus.buyCarUpdate 3");
        Assert.Equal("3000", Text("AvailableCash"));
        Assert.Equal(3, PlayerPrefs.GetInt("upgradePurchased"));
        Assert.Equal(3, PlayerPrefs.GetInt("Car0NitroUpgradeLevel"));
        // AccUpgradeLevel tier 2 at 4999 cash is refused and leaves that level at 0.
        PlayerPrefs.SetInt("cash", 4999);
        Do("MainMenus.SetUpgradeMode AccUpgradeLevel", "MainMenus.buyCarUpdate 2");
        Assert.Equal("Can not buy, insufficient Cash, please win races or watch reward video to earn cash.", Text("popupMessageText"));
        Assert.Equal(0, PlayerPrefs.GetInt("Car0AccUpgradeLevel"));
    }

    [Fact]
    public void PaintIsKeptPerCarAndAppliedAtMenuStart()
    {
        // The chosen paint reaches the shared body material; after painting it white, a menu
        // reload brings the saved color back.
        Color paint = Get<MainMenus>().carPaintColors[3];
        Do("MainMenus.ChangeCarPaint 3");
        Material body = Find("carModels0Body").GetComponent<MeshRenderer>().sharedMaterial;
        Assert.Equal(paint, body.color);
        body.color = Color.white;
        Do("load Menu");
        Assert.Equal(paint, body.color);
    }

    [Fact]
    public void ProfileIconAndNameAreSaved()
    {
        // Icon 2 and the name survive a menu reload, so both are saved.
        Do("MainMenus.playerIcon 2", "MainMenus.savePlayerName Racer", "load Menu");
        Assert.Equal("playerIcon2", Image("playerIconImage1").sprite.name);
        Assert.Equal("Racer", Text("playerNameTextInStatus"));
    }

    [Fact]
    public void SettingsApplyNowOrAtRaceStart()
    {
        // Music volume and controls apply at once; the volume slider's 0.5 waits for race start,
        // where it replaces the 0.3 effects volume set just before.
        Do("MainMenus.VolumeSliderValue 0.5", "MainMenus.MusicVolumeValue 0.2", "MainMenus.changeControls 1");
        Assert.Equal(0.2f, Get<MainMenus>().MusicAudioSource.volume);
        Assert.Equal("controlButton3", Image("controlButtons1").sprite.name);
        Do("MainMenus.SFXVolumeValue 0.3");
        Assert.Equal(0.3f, AudioListener.volume);
        Do("MainMenus.loadLevel 0");
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.Equal(0.2f, Get<GamePlayManager>().MusicAudioSource.volume);
        Assert.False(Player().GetComponent<RCCCarControllerV2>().useAccelerometerForSteer);
        // Controls 1 turns accelerometer steering off in the race car, and controls 0 turns it
        // back on.
        Do("GamePlayManager.backToMenu", "MainMenus.changeControls 0", "MainMenus.loadLevel 0");
        Assert.True(Player().GetComponent<RCCCarControllerV2>().useAccelerometerForSteer);
    }

    [Fact]
    public void RewardVideoPaysOnlyWhenReadyAndWatched()
    {
        // A ready, finished video pays 300 (300 + 300 = 600) and adds to the earned total; a
        // skipped one pays nothing; an unready one shows a message and pays nothing.
        Do("MainMenus.showRewardVideo");
        Assert.Equal("You have been rewarded 300 cash.", Text("popupMessageText"));
        Assert.Equal("600", Text("AvailableCash"));
        Assert.Equal(300, PlayerPrefs.GetInt("totalCashEarned"));
        Advertisement.result = ShowResult.Skipped;
        Do("MainMenus.showRewardVideo");
        Assert.Equal("600", Text("AvailableCash"));
        Advertisement.ready = false;
        Do("MainMenus.showRewardVideo");
        Assert.Equal("Video Ad not available at the moment, try again later.", Text("popupMessageText"));
        Assert.Equal("600", Text("AvailableCash"));
    }

    [Fact]
    public void StagesScrollInThreeStepsAndUnlockByStars()
    {
        // With 5 stars, level 0 lights image 4; with 2, level 1 lights image 1 but not image 2.
        // Level 2 is open, while level 3 stays locked with its button off.
        PlayerPrefs.SetInt("Level0Stars", 5);
        PlayerPrefs.SetInt("Level1Stars", 2);
        PlayerPrefs.SetInt("ContinueToLevelSelection", 1);
        Do("load Menu");
        Assert.Equal(new Color(1, 1, 1, 1), Image("0.starImages4").color);
        Assert.Equal(new Color(1, 1, 1, 1), Image("1.starImages1").color);
        Assert.NotEqual(new Color(1, 1, 1, 1), Image("1.starImages2").color);
        Assert.Null(Find("2.lockPanel"));
        Assert.NotNull(Find("3.lockPanel"));
        Assert.False(Find("3").GetComponent<UnityEngine.UI.Button>().interactable);
        // Each step moves one season: two steps reach scrollbar value 1 and season 3, and two
        // steps back return to season 1.
        Do("MainMenus.scrollStages true");
        Assert.Equal("Season 2 - Skyline", Text("SeasonText"));
        Assert.Equal(new Color(0f, 0.5f, 1f), Image("scrollbarDots1").color);
        Do("MainMenus.scrollStages true");
        Assert.Equal(1f, Get<UnityEngine.UI.Scrollbar>().value);
        Assert.Equal("Season 3 - Coming Soon", Text("SeasonText"));
        Do("MainMenus.scrollStages false", "MainMenus.scrollStages false");
        Assert.Equal("Season 1 - Desert", Text("SeasonText"));
    }

    [Fact]
    public void LevelsLoadTheirSeasonSceneWithTheNativeAdHidden()
    {
        // Level 7 hides the native ad and loads Race2, and the race keeps index 7; level 5 loads
        // Race1.
        Assert.Contains("Native ad hidden", Printed("MainMenus.loadLevel 7"));
        Assert.Equal("Race2", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(7, Get<GamePlayManager>().selectedTrack);
        Do("GamePlayManager.backToMenu", "MainMenus.loadLevel 5");
        Assert.Equal("Race1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void StoreLinksPrintAndQuitEndsTheRun()
    {
        // The Application stub only prints store links, and quitting just sets Engine.quit.
        Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.example.carracing", Printed("MainMenus.RateUs"));
        Assert.Contains("Open URL: https://play.google.com/store/apps/developer?id=Example+Studio", Printed("MainMenus.MoreGames"));
        Do("MainMenus.quitGame");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void AdsLoadAndCountPlayTime()
    {
        // The start shows the native ad, and 1.1 seconds later the video ad has loaded. After 60.6
        // seconds in all, the saved play time is 60 and the status shows one minute.
        Assert.Contains("Native ad shown", Start());
        Assert.Contains("OnAdLoaded event received.", Printed("wait 1.1"));
        Assert.True(GameObject.FindWithTag("Ads").GetComponent<Ads>().videoAdLoaded);
        Do("wait 59.5");
        Assert.Equal(60f, PlayerPrefs.GetFloat("totalTimePlayed"));
        Assert.Equal("0   Hours     1   Mins", Text("playerStatus0"));
    }
}
