/*
 * Each test seeds saved values through Saver or PlayerPrefs, enters the menu through Start or
 * Menu, and drives screens with Run commands such as press, call, wait and key. It then checks the
 * saved state, UI texts, sprites and shown panels. Several tests steer the day logic by setting
 * the next day-turn time relative to Saver.GetNowTime. A past time makes a new day on start;
 * SameDay's future time keeps the day from turning. Level-select tests read the first label of a
 * grid of 18 items, so the page arithmetic below follows those labels.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The jobs of the start screen and the menu, one test each, then the branches they rest on.
public class MenuTests : GameTest
{
    /// <summary>
    /// Single items are addressed by appending #n to this path, with n counted from 0.
    /// </summary>
    const string Grid = "MenuTools/LevelSelect/grid/LevelPre(Clone)";

    static bool Enabled(string path)
    {
        // The Button's enabled flag is read, not whether the object is shown, so a visible but
        // disabled button reads false.
        return Find(path).GetComponent<Button>().enabled;
    }

    // Saved so that no day turns while the test runs.
    static void SameDay()
    {
        // The next day turn is put 3600 s ahead, and the game clock counts in seconds, as the wait
        // 2 check below shows.
        Saver.SetUpdateTime((Saver.GetNowTime() + 3600).ToString());
    }

    [Fact]
    public void StartLoadsTheTablesTurnsTheDayAndRegistersTheGame()
    {
        // With music switched off in PlayerPrefs, MusicVolume starts at 0 while EffectVolume keeps
        // 1.
        PlayerPrefs.SetString(Consts.SoundMusic, "false");
        Start();
        StaticData data = Game.Instance.StaticData;
        Assert.Equal(new[] { 9, 4, 116, 6, 11 }, new[] { data.CarInfo.Count, data.ShopInfo.Count, data.LevelInfo.Count, data.AchieveInfo.Count, data.UpgradeInfo.Count });
        Assert.Equal(200, data.CarInfo[4].carPrice);
        // A fresh save counts day 1 on start, opens sign-in and sets the next day turn later than
        // now.
        Assert.Equal(1, Saver.GetGameDays());
        Assert.Equal("true", Saver.GetSignIsTime());
        Assert.True(long.Parse(Saver.GetUpdateTime()) > Saver.GetNowTime());
        Assert.Equal(5, MVC.CommandMap.Count);
        Assert.NotNull(MVC.GetModel<LevelModel>());
        Assert.Equal(0f, Game.Instance.Sound.MusicVolume);
        Assert.Equal(1f, Game.Instance.Sound.EffectVolume);
        long clock = Game.Instance.Timer.GameTime;
        Run("wait 2");
        // The game clock moves by whole seconds of waiting: 2 s of wait adds 2.
        Assert.Equal(clock + 2, Game.Instance.Timer.GameTime);
        Assert.False(Shown("UILoading/loadingBg"));
    }

    [Fact]
    public void StartScreenGoesToTheMenu()
    {
        Start();
        Run("press StartUI/Play");
        Assert.Equal(1, Engine.ActiveScene);
        // Views are keyed by name, as V_UIAchievement shows for UIAchievement.
        Assert.Equal(10, MVC.Views.Count);
        Assert.IsType<UIAchievement>(MVC.Views["V_UIAchievement"]);
    }

    [Fact]
    public void MenuShowsTheSavedGameOnEntry()
    {
        // 12345 golds appear abbreviated as 12.3K. Progress 10 on achievement 0 makes a reward
        // claimable, which shows tips.
        PlayerPrefs.SetInt(Consts.Golds, 12345);
        PlayerPrefs.SetInt(Consts.Diams, 50);
        PlayerPrefs.SetInt(Consts.GetAchieveProgress + 0, 10);
        // BackScene set to Car opens the car select on entry instead of level select.
        PlayerPrefs.SetString("BackScene", "Car");
        Menu();
        Assert.Equal("12.3K", Text("MenuTools/CoinsTXT"));
        Assert.Equal("50", Text("MenuTools/DiamsTXT"));
        Assert.True(Shown("MenuTools/tips"));
        Assert.True(Shown("MenuTools/tips_upgrade"));
        Assert.Equal("Res/Level/lvl_item_0", Sprite("MenuTools/img_mapIcon"));
        // Car icons are numbered from 1, so the car at index 0 shows car1, and index 3 shows car4
        // later on.
        Assert.Equal("Res/CarUI/car1", Sprite("MenuTools/img_carIcon"));
        Assert.True(Shown("MenuTools/CarSelect"));
        Assert.False(Shown("MenuTools/LevelSelect"));
        Assert.True(Shown("MenuTools/Sign"));
        Assert.Equal("bg_music1", Game.Instance.GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void MenuOpensLevelSelectAndNoSignInOnTheSameDay()
    {
        SameDay();
        Menu();
        Assert.True(Shown("MenuTools/LevelSelect"));
        Assert.False(Shown("MenuTools/Sign"));
        // No golds are saved here and tips_upgrade stays hidden, whereas with 12345 golds it
        // showed.
        Assert.False(Shown("MenuTools/tips_upgrade"));
        Run("call MenuTools OnClickSign");
        Assert.True(Shown("MenuTools/Sign"));
        // The panel opens on demand, but today's button stays disabled because the day has not
        // turned.
        Assert.False(Enabled("MenuTools/Sign/btn_Sign0"));
    }

    [Fact]
    public void SignInPaysTodaysRewardOnce()
    {
        Menu();
        Assert.True(Enabled("MenuTools/Sign/btn_Sign0"));
        Assert.False(Enabled("MenuTools/Sign/btn_Sign1"));
        // Today's button is pressed twice and still pays 500 golds only once.
        Run("press MenuTools/Sign/btn_Sign0", "press MenuTools/Sign/btn_Sign0");
        Assert.Equal(500, Saver.GetGolds());
        Assert.Equal("500", Text("MenuTools/CoinsTXT"));
        Assert.Equal(1, Saver.GetSignIn());
        Assert.True(Shown("MenuTools/Sign/img_SignsOk0"));
        // After 1.8 s the sign-in panel has closed.
        Run("wait 1.8");
        Assert.False(Shown("MenuTools/Sign"));
    }

    [Fact]
    public void SignInGoesOnWithinTheWeekAndStartsAgainAfterDaySeven()
    {
        // A day turn set 10 s in the past makes a new day on start. With 6 days signed, btn_Sign6
        // is the seventh day's reward.
        Saver.SetUpdateTime((Saver.GetNowTime() - 10).ToString());
        Saver.SetSignIn(6);
        Menu();
        Run("press MenuTools/Sign/btn_Sign6");
        Assert.Equal(488, Saver.GetDiams());

        Saver.SetUpdateTime((Saver.GetNowTime() - 10).ToString());
        // After day seven, the next new day sets sign-in back to 0 and reopens the first button.
        Menu();
        Assert.Equal(0, Saver.GetSignIn());
        Assert.True(Enabled("MenuTools/Sign/btn_Sign0"));
    }

    [Fact]
    public void GiftCarIsClaimedOnItsDayAndTheIconMovesOn()
    {
        // Saved as day 1, the start turns the day to 2, which is when the gift car is due.
        Saver.SetGameDays(1);
        Menu();
        Assert.True(Shown("MenuTools/tips_gift"));
        Run("press MenuTools/giftIcon");
        Assert.Equal("Day 2 Now", Text("MenuTools/txt_gameDays"));
        Run("press MenuTools/btn_getGift");
        // Unlock value 3 marks a car as owned here, as the purchases below also show.
        Assert.Equal(3, Saver.GetCarUnlock(4));
        Assert.Equal(4, Saver.GetCurrentShowCar());
        Assert.Equal(4, Saver.GetSelect("CarSelect"));
        Assert.False(Shown("MenuTools/carGiftPlane"));
        Assert.True(Shown("MenuTools/Upgrade"));
        // The next gift waits for day 3.
        Assert.False(Shown("MenuTools/tips_gift"));
        Run("press MenuTools/giftIcon");
        Assert.False(Enabled("MenuTools/btn_getGift"));
    }

    [Fact]
    public void DayTurnsWhileTheMenuIsOpen()
    {
        // The day turn falls 2 s after start. The 3 s wait crosses it while the menu is open, so
        // the day count moves from 0 to 1.
        Saver.SetUpdateTime((Saver.GetNowTime() + 2).ToString());
        Menu();
        Assert.Equal(0, Saver.GetGameDays());
        Run("wait 3");
        Assert.Equal(1, Saver.GetGameDays());
        Assert.Equal("true", Saver.GetSignIsTime());
    }

    [Fact]
    public void MapSelectUnlocksReachedMapsAndGoesOnToLevels()
    {
        // Progress 60 reaches past map 1, whose lock animation plays once and saves 3 in
        // MapLockAnimation1, while map 2 stays locked.
        Saver.SetLevelProgress(60);
        Saver.SetMapProgress(1);
        Menu();
        Run("call MenuTools OnClickMap");
        Assert.True(Shown("MenuTools/MapSelect/Locks1"));
        Run("wait 2");
        Assert.False(Shown("MenuTools/MapSelect/Locks1"));
        Assert.True(Shown("MenuTools/MapSelect/Locks2"));
        Assert.Equal(3, PlayerPrefs.GetInt("MapLockAnimation1"));
        Run("call MenuTools/MapSelect OnClickPlay");
        Assert.False(Shown("MenuTools/MapSelect"));
        Assert.True(Shown("MenuTools/LevelSelect"));
        // Pages hold 18 levels, so first labels run 1, 19, 37, 55. Progress 60 falls on the page
        // that starts at 55.
        Assert.Equal("55", Text(Grid + "#0/txt_Lv"));
        // A map button opens the levels of that map.
        Run("call MenuTools OnClickMap", "call MenuTools/MapSelect SelectCurrent 0");
        // SelectCurrent 0 leads to the page whose first label is 37.
        Assert.Equal("37", Text(Grid + "#0/txt_Lv"));
    }

    [Fact]
    public void MapPlayWithACarNotOwnedOpensItsBuyPanel()
    {
        Menu();
        Run("call MenuTools OnClickMap");
        // Car 1 is not owned, so Play opens its buy panel at 5000 instead of starting a level.
        Saver.SetCurrentShowCar(1);
        Run("call MenuTools/MapSelect OnClickPlay");
        Assert.True(Shown("MenuTools/CarSelect/shopPlane"));
        Assert.Equal("5000", Text("MenuTools/CarSelect/txt_BuyPrice"));
    }

    [Fact]
    public void LevelSelectLocksPastProgressAndStartsTheNextLevel()
    {
        // Progress 2 is the index of the last level cleared, so items 0 to 3 are open and item 3,
        // the next level, is scaled to 1.1.
        Saver.SetLevelProgress(2);
        Saver.SetPassStar(1, 2);
        Menu();
        Assert.Equal(18, Find("MenuTools/LevelSelect/grid").transform.childCount);
        Assert.False(Shown(Grid + "#3/Lock"));
        Assert.True(Shown(Grid + "#4/Lock"));
        Assert.Equal(Color.white, Find(Grid + "#1/star1").GetComponent<Image>().color);
        // A level with 2 stars lights star0 and star1 white and leaves star2 gray.
        Assert.Equal(Color.gray, Find(Grid + "#1/star2").GetComponent<Image>().color);
        Assert.Equal(1.1f, Find(Grid + "#3").transform.localScale.x);
        Run("press " + Grid + "#3");
        // The grid index becomes the model's PlayLevelIndex in scene 2.
        Assert.Equal(2, Engine.ActiveScene);
        Assert.Equal(3, MVC.GetModel<GameModel>().PlayLevelIndex);
    }

    [Fact]
    public void LevelSelectShowsThePageOfTheNextLevel()
    {
        // Progress 20 makes index 21 the next level, which lies on the page whose first label is
        // 19.
        Saver.SetLevelProgress(20);
        Menu();
        Assert.Equal("19", Text(Grid + "#0/txt_Lv"));
    }

    [Fact]
    public void UpgradeTakesThePriceAndRaisesThePart()
    {
        Saver.SetGolds(1000);
        Menu();
        Run("call MenuTools OnClickUpgrade");
        Assert.Equal("0 / 10", Text("MenuTools/Upgrade/TorqueTXT"));
        Assert.Equal("300", Text("MenuTools/Upgrade/priceTorqueTXT"));
        // OnClickInfo 2 selects the torque row, which follows car 0's engine level. Trace: 1000 −
        // 300 = 700, then the price rises to 600.
        Run("call MenuTools/Upgrade OnClickInfo 2", "press MenuTools/Upgrade/btn_Upgrade");
        Assert.Equal(700, Saver.GetGolds());
        Assert.Equal(1, Saver.GetEngineLv(0));
        Assert.Equal("1 / 10", Text("MenuTools/Upgrade/TorqueTXT"));
        Assert.Equal("600", Text("MenuTools/Upgrade/priceTorqueTXT"));
        Run("call MenuTools/Upgrade OnClickInfo 2", "press MenuTools/Upgrade/btn_Upgrade");
        Run("call MenuTools/Upgrade OnClickInfo 2", "press MenuTools/Upgrade/btn_Upgrade");
        // The second upgrade leaves 700 − 600 = 100. The third cannot be paid from 100, so golds
        // stay put and the gold shop opens.
        Assert.Equal(100, Saver.GetGolds());
        Assert.True(Shown("MenuTools/ShopUI"));
    }

    [Fact]
    public void LastUpgradeOfACarCountsItsAchievement()
    {
        Saver.SetGolds(2500);
        Saver.SetEngineLv(0, 10);
        Saver.SetFuelLv(0, 10);
        Saver.SetSuspensionLv(0, 10);
        Saver.SetWheelLv(0, 9);
        Menu();
        // OnClickInfo 3 raises the last part from 9 to 10. With all four parts full, the price
        // reads Full and achievement 1 counts once.
        Run("call MenuTools OnClickUpgrade", "call MenuTools/Upgrade OnClickInfo 3", "press MenuTools/Upgrade/btn_Upgrade");
        Assert.Equal("Full", Text("MenuTools/Upgrade/priceSpeedTXT"));
        Assert.Equal(1, Saver.GetAchieveProgress(1));
        Assert.Equal(3, PlayerPrefs.GetInt("CarLvFull0"));
    }

    [Fact]
    public void UpgradeScreenBuysACarNotOwned()
    {
        Saver.SetGolds(5000);
        Menu();
        Saver.SetCurrentShowCar(1);
        Run("call MenuTools/Upgrade BuyCar");
        Assert.True(Find("MenuTools/Upgrade/shopPlane").activeSelf);
        // Car 1 costs 5000 golds, so 5000 − 5000 leaves 0.
        Run("call MenuTools/Upgrade BuyCarSrue");
        Assert.Equal(0, Saver.GetGolds());
        Assert.Equal(3, Saver.GetCarUnlock(1));
    }

    [Fact]
    public void GoldShopSellsPacksForGems()
    {
        Saver.SetDiams(60);
        Menu();
        Run("call MenuTools GetShoping Golds");
        string item = "MenuTools/ShopUI/grid/BuyItem(Clone)";
        Assert.Equal(4, Find("MenuTools/ShopUI/grid").transform.childCount);
        // Item 1 is priced at 100 gems.
        Assert.Equal("100", Text(item + "#1/txt_BuyPrice"));
        Run("press " + item + "#0/Btn_Buy");
        Assert.Equal(5000, Saver.GetGolds());
        // Item 0 trades gems for 5000 golds: 60 − 50 leaves 10 gems, too few to buy it again.
        Assert.Equal(10, Saver.GetDiams());
        Assert.Equal("5000", Text("MenuTools/CoinsTXT"));
        Run("press " + item + "#0/Btn_Buy");
        Assert.Equal("Lack of diamonds!", Text("MenuTools/ShopUI/GetResAnim(Clone)/txt_tipsInfo"));
        Assert.Equal(5000, Saver.GetGolds());
    }

    [Fact]
    public void GemShopStaysClosed()
    {
        Menu();
        // Diams opens no shop panel.
        Run("call MenuTools GetShoping Diams");
        Assert.False(Shown("MenuTools/ShopUI"));
    }

    [Fact]
    public void AchievementPaysAReachedTierAndMovesOn()
    {
        PlayerPrefs.SetInt(Consts.GetAchieveProgress + 0, 10);
        Menu();
        Run("call MenuTools OnClickAchieve");
        string row = "MenuTools/UIAchievement/grid/AchievePre(Clone)";
        Assert.Equal(6, Find("MenuTools/UIAchievement/grid").transform.childCount);
        Assert.Equal("Clear levels 10/10", Text(row + "#0/txt_info"));
        // Claiming tier 0 pays 10 gems and raises the tier, so the target moves from 10 to 50 and
        // tips hides.
        Run("press " + row + "#0/btn_get");
        Assert.Equal(10, Saver.GetDiams());
        Assert.Equal(1, Saver.GetAchieveLvProgress(0));
        Assert.Equal("Clear levels 10/50", Text(row + "#0/txt_info"));
        Assert.False(Shown("MenuTools/tips"));
    }

    [Fact]
    public void SoundTogglesSaveAndSetTheVolumes()
    {
        Menu();
        Run("call MenuTools OnClickSetting");
        Assert.True(Shown("MenuTools/SettingsMenu"));
        Run("press MenuTools/SettingsMenu/volume");
        Assert.Equal("false", Saver.GetVolumeSwitch());
        // The volume toggle mutes both effect and car sounds. Music is pressed twice, which leaves
        // it on at volume 1.
        Assert.Equal(0f, Game.Instance.Sound.EffectVolume);
        Assert.Equal(0f, Game.Instance.Sound.CarVolume);
        Run("press MenuTools/SettingsMenu/music", "press MenuTools/SettingsMenu/music");
        Assert.Equal("true", Saver.GetMusicSwitch());
        Assert.Equal(1f, Game.Instance.Sound.MusicVolume);
    }

    [Fact]
    public void VideoPaysTwentyGems()
    {
        Menu();
        Assert.True(Shown("MenuTools/btn_freeCions"));
        Run("call MenuTools OnClickPlayVideo");
        Assert.Equal(20, Saver.GetDiams());
        Assert.Equal("20", Text("MenuTools/DiamsTXT"));
    }

    [Fact]
    public void CarListChoosesAndBuysACarForGems()
    {
        Saver.SetDiams(200);
        SameDay();
        Menu();
        Run("call MenuTools OnClickSelectCar");
        // Three Next calls from car 0 reach car 3.
        Run("call MenuTools/CarSelect/CarList Next", "call MenuTools/CarSelect/CarList Next", "call MenuTools/CarSelect/CarList Next");
        Assert.Equal(3, Saver.GetCurrentShowCar());
        Assert.Equal("Res/CarUI/car4", Sprite("MenuTools/img_carIcon"));
        Run("press MenuTools/CarSelect/CarList/Content/CarItems3");
        Assert.True(Shown("MenuTools/CarSelect/shopPlane"));
        Assert.Equal("200", Text("MenuTools/CarSelect/txt_BuyPrice"));
        // Car 3 costs 200 gems: 200 − 200 leaves 0.
        Run("call MenuTools/CarSelect BuyCarSrue");
        Assert.Equal(0, Saver.GetDiams());
        Assert.Equal(3, Saver.GetCarUnlock(3));
        Assert.Equal(2, Saver.GetAchieveProgress(3));
        Assert.False(Shown("MenuTools/CarSelect/Locks3"));
        Run("press MenuTools/CarSelect/CarList/Content/CarItems3");
        // Pressing an owned car opens the upgrade panel instead of the buy panel.
        Assert.True(Shown("MenuTools/Upgrade"));
    }

    [Fact]
    public void CarListStopsAtItsEnds()
    {
        Menu();
        // Last at car 0 stays at 0.
        Run("call MenuTools OnClickSelectCar", "call MenuTools/CarSelect/CarList Last");
        Assert.Equal(0, Saver.GetCurrentShowCar());
    }

    [Fact]
    public void BuyingACarShortOfMoneyShowsTheTipOrTheGoldShop()
    {
        Menu();
        // Car 1 is priced in golds, and with none saved the gold shop opens. Car 3 is priced in
        // gems, so the gem tip shows and the car stays locked.
        Run("call MenuTools OnClickSelectCar", "call MenuTools/CarSelect/CarList Next", "call MenuTools/CarSelect BuyCarSrue");
        Assert.True(Shown("MenuTools/ShopUI"));
        Saver.SetCurrentShowCar(3);
        Run("call MenuTools/CarSelect BuyCarSrue");
        Assert.Equal("No gems!", Text("MenuTools/CarSelect/GetResAnim(Clone)/txt_tipsInfo"));
        Assert.Equal(0, Saver.GetCarUnlock(3));
    }

    [Fact]
    public void MapListMovesTheMenusMapIcon()
    {
        Menu();
        Run("call MenuTools OnClickMap", "call MenuTools/MapSelect/MapList Next");
        Assert.Equal("Res/Level/lvl_item_1", Sprite("MenuTools/img_mapIcon"));
    }

    [Fact]
    public void ClearedLevelsButtonReplaysIt()
    {
        Saver.SetLevelProgress(2);
        Menu();
        // Item 0 is already cleared when progress is 2, and pressing it still starts level 0.
        Run("press " + Grid + "#0");
        Assert.Equal(2, Engine.ActiveScene);
        Assert.Equal(0, MVC.GetModel<GameModel>().PlayLevelIndex);
    }

    [Fact]
    public void DebugKeysAddGoldsAndWipeTheSave()
    {
        Menu();
        // V adds 10000 golds to an empty save, and H wipes the save back to 0.
        Run("key V");
        Assert.Equal(10000, Saver.GetGolds());
        Assert.Equal("10000", Text("MenuTools/CoinsTXT"));
        Run("key H");
        Assert.Equal(0, Saver.GetGolds());
        Assert.Equal("0", Text("MenuTools/CoinsTXT"));
    }

    [Fact]
    public void BackKeyShowsTheTipThenQuits()
    {
        Menu();
        Run("key Escape");
        Assert.True(Shown("UILoading/tips"));
        Run("wait 3");
        Assert.False(Shown("UILoading/tips"));
        // Two presses in a row, with no wait between them, end in a quit request.
        Run("key Escape", "key Escape");
        Assert.True(Application.quitRequested);
    }
}
