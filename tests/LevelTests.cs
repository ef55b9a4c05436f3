/*
 * Each test starts from the empty PlayerPrefs the base class leaves, seeds saved values through
 * Saver where it needs them, then enters level 0 through Menu or Level and drives it with Run
 * commands such as touch, leave, trigger, call and wait. Results are read back from scene paths,
 * from the GameModel that MVC holds and from Saver. Level marks the first run as done, so its
 * tests begin already playing, while the first test enters by hand to see the guide.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The jobs of a level, one test each, then the branches they rest on.
public class LevelTests : GameTest
{
    const string Car = "StartPoint/Car0(Clone)";
    const string Terrain = "Terrain/TerrainLevel0(Clone)";

    static GameModel Model
    {
        get { return MVC.GetModel<GameModel>(); }
    }

    static NewCarController Controller
    {
        // The body is looked up again on every read instead of cached, so it finds the car of
        // whatever level is loaded at the time.
        get { return Find(Car + "/Body").GetComponent<NewCarController>(); }
    }

    static float Fuel()
    {
        // The HUD text is parsed with the invariant culture, so a decimal point reads the same
        // whatever the machine's locale.
        return float.Parse(Text("Canvas/FuelTXT"), System.Globalization.CultureInfo.InvariantCulture);
    }

    [Fact]
    public void LevelStartsWithItsBackdropTerrainAndUpgradedCar()
    {
        // This is saved before Menu starts the game, which reads PlayerPrefs. With engine level 5
        // on car 0, the body mass is expected to be 1.1.
        Saver.SetEngineLv(0, 5);
        Menu();
        // ChooseLevel is called by hand here instead of through Level, which would save IsFirstRun
        // as false and hide the guide checked below.
        Run("call MenuTools ChooseLevel");
        Assert.Equal(2, Engine.ActiveScene);
        Assert.Equal("Res/Map/SkyBox/Texture/skyBox0", Find("Canvas/skybox").GetComponent<SpriteRenderer>().sprite.name);
        Assert.NotNull(Find(Terrain).GetComponent<GroundCollision>());
        // The third argument is a decimal precision, so 1.1 is matched to three places.
        Assert.Equal(1.1f, Find(Car + "/Body").GetComponent<Rigidbody2D>().mass, 3);
        Assert.True(Shown("Canvas/guide"));
        Assert.False(Model.IsPlaying);
        Run("call Canvas OnClickGuide");
        Assert.True(Model.IsPlaying);
        Assert.False(Shown("Canvas/guide"));
    }

    [Fact]
    public void GuideShowsOnTheFirstRunOnly()
    {
        // IsFirstRun is saved as false, so play starts at once without the guide.
        Level();
        Assert.False(Shown("Canvas/guide"));
        Assert.True(Model.IsPlaying);
    }

    [Fact]
    public void CarDrivesBrakesAndTurnsInTheAir()
    {
        Level();
        // The wheel is put on the ground before Gas, so one second of driving runs the motor at a
        // negative speed.
        Run("touch " + Car + "/WheelL " + Terrain, "call Canvas Gas", "wait 1");
        Assert.True(Controller.WheelJoints[0].useMotor);
        Assert.True(Controller.WheelJoints[0].motor.motorSpeed < 0);
        Assert.True(Game.Instance.Sound.CarPitch > 1.2f);
        Run("call Canvas ReleaseGas", "call Canvas Brake", "wait 1");
        Assert.True(Controller.WheelJoints[0].motor.motorSpeed > 0);
        // With the wheel lifted off the ground, gas turns the body instead. In the stub, AddTorque
        // adds torque / mass × deltaTime to angularVelocity.
        Run("leave " + Car + "/WheelL " + Terrain, "call Canvas ReleaseBrake", "call Canvas Gas", "wait 0.5");
        Assert.True(Find(Car + "/Body").GetComponent<Rigidbody2D>().angularVelocity > 0);
        Find(Car + "/Body").transform.position = new Vector3(12, 3, 0);
        // A wait of 0.1 s is enough for the camera to reach the body's new x and y exactly.
        Run("wait 0.1");
        Assert.Equal(12f, Find("Camera").transform.position.x);
        Assert.Equal(3f, Find("Camera").transform.position.y);
    }

    [Fact]
    public void ClockAndFuelRunAndAirTimePays()
    {
        Level();
        // Nothing has touched the ground yet, so the whole first second counts as air time and
        // moves the clock, the award text and achievement 4.
        Run("wait 1");
        Assert.Equal("1s", Text("Canvas/txt_GameTime"));
        Assert.Equal("AIR TIME", Text("Canvas/AwardInfoTXT"));
        Assert.Equal(1, Saver.GetAchieveProgress(4));
        Run("wait 1");
        Assert.Equal(75, Saver.GetGolds());
        Assert.Equal("Res/WinLoseUI/CoolFace", Find("Canvas/Face").GetComponent<Image>().overrideSprite.name);
        // By the end of this wait, 31 s have passed since play began, and the tank is low enough
        // to show the warning image.
        Run("touch " + Car + "/WheelL " + Terrain, "wait 29");
        Assert.InRange(Fuel(), 3.5f, 4.5f);
        Assert.True(Shown("Canvas/img_FuelLow"));
    }

    [Fact]
    public void EmptyTankOpensTheRevivalAndGemsRevive()
    {
        Saver.SetDiams(20);
        Level();
        // A wait of 37.2 s from the start runs the tank dry. The revival panel opens and timeScale
        // drops to 0.
        Run("wait 37.2");
        Assert.True(Shown("Canvas/resurgencePlane"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("Canvas/btn_free"));
        // The gem revival spends all 20 gems saved above, lifts the body to y 8 and fills the tank
        // again.
        Run("call Canvas DiamsResurgence");
        Assert.Equal(0, Saver.GetDiams());
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(8f, Find(Car + "/Body").transform.position.y);
        Assert.InRange(Fuel(), 29.5f, 30f);
        // The second empty tank ends the level once, even when time runs on after it.
        Run("wait 37.2", "call Canvas Pausing", "call Canvas/Pause_Menu Resume", "wait 2");
        Assert.Equal(1, PlayerPrefs.GetInt("LostNum"));
    }

    [Fact]
    public void SecondDeathLosesTheLevel()
    {
        Level();
        Run("touch " + Car + "/Body/Head " + Terrain);
        Assert.True(Shown("Canvas/resurgencePlane"));
        Run("call Canvas OnClickPlayVideo");
        Assert.False(Shown("Canvas/resurgencePlane"));
        Assert.Equal(1f, Time.timeScale);
        // After a revival, a second death goes straight to the loss menu with no second offer.
        Run("touch " + Car + "/Body/Head " + Terrain);
        Assert.True(Shown("Canvas/Lost_Menu"));
    }

    [Fact]
    public void RevivalWithoutGemsShowsTheTip()
    {
        Level();
        Run("touch " + Car + "/Body/Head " + Terrain, "call Canvas DiamsResurgence", "wait 0.1");
        Assert.Equal("No gems!", Text("Canvas/resurgencePlane/GetResAnim(Clone)/txt_tipsInfo"));
        Assert.True(Shown("Canvas/resurgencePlane"));
    }

    [Fact]
    public void FinishWinsAndSavesProgressStarsAndGems()
    {
        Level();
        // Reaching the finish after 5 s lights stars2, pays 2 gems, and saves progress 0, 3 stars
        // for level 0 and one count on achievement 0.
        Run("wait 5", "trigger " + Car + "/Body " + Terrain);
        Assert.True(Shown("Canvas/Win_Menu"));
        Assert.Equal("Your time :5s", Text("Canvas/Win_Menu/txt_UsedTime"));
        Assert.Equal(Color.white, Find("Canvas/Win_Menu/stars2").GetComponent<Image>().color);
        Assert.Equal("2", Text("Canvas/Win_Menu/txt_diansNum"));
        Assert.Equal(Saver.GetGolds().ToString(), Text("Canvas/Win_Menu/txt_goidsNum"));
        Assert.Equal(2, Saver.GetDiams());
        Assert.Equal(0, Saver.GetLevelProgress());
        Assert.Equal(3, Saver.GetPassStar(0));
        Assert.Equal(1, Saver.GetAchieveProgress(0));
        Run("call Canvas/Win_Menu Next");
        Assert.Equal(1, Model.PlayLevelIndex);
        Assert.NotNull(Find("Terrain/TerrainLevel1(Clone)"));
        Run("trigger " + Car + "/Body Terrain/TerrainLevel1(Clone)", "call Canvas/Win_Menu Exit", "call MenuTools ChooseLevel");
        Assert.NotNull(Find("Terrain/TerrainLevel1(Clone)"));
    }

    [Fact]
    public void WinRetryReplaysAndExitReturnsToLevelSelect()
    {
        Level();
        Run("trigger " + Car + "/Body " + Terrain, "call Canvas/Win_Menu Retry");
        Assert.Equal(0, Model.PlayLevelIndex);
        Assert.True(Model.IsPlaying);
        // Exit after a win returns to scene 1 with level select shown and time at 1.
        Run("trigger " + Car + "/Body " + Terrain, "call Canvas/Win_Menu Exit");
        Assert.Equal(1, Engine.ActiveScene);
        Assert.True(Shown("MenuTools/LevelSelect"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void GivingUpLosesAndTheMenuReopensOnUpgrade()
    {
        Level();
        // Giving up the revival loses at once. The loss menu gives 30 s as level 0's three-star
        // time.
        Run("wait 37.2", "call Canvas WaiveResurgence");
        Assert.True(Shown("Canvas/Lost_Menu"));
        Assert.Equal("Got 3 stars time :30s", Text("Canvas/Lost_Menu/txt_timeInfo"));
        Assert.Equal(Saver.GetGolds().ToString(), Text("Canvas/Lost_Menu/txt_goidsNum"));
        Assert.Equal(Saver.GetGolds(), Saver.GetAchieveProgress(5));
        Run("call Canvas/Lost_Menu Retry");
        Assert.Equal(0, Model.PlayLevelIndex);
        Assert.True(Model.IsPlaying);
        // Exit from the loss menu opens the upgrade panel, whereas Exit from the win menu opens
        // level select.
        Run("call Canvas WaiveResurgence", "call Canvas/Lost_Menu Exit");
        Assert.True(Shown("MenuTools/Upgrade"));
    }

    [Fact]
    public void PickupsPayCoinsRefillFuelAndGoBackToThePool()
    {
        Level();
        // The wheel is grounded first, so the 50 golds are the coin's alone.
        Run("touch " + Car + "/WheelL " + Terrain, "trigger " + Car + "/Body " + Terrain + "/Coin", "wait 1");
        Assert.Equal(50, Saver.GetGolds());
        Assert.Equal("50", Text("Canvas/CoinTXT"));
        Run("trigger " + Car + "/Body " + Terrain + "/Fuel");
        Assert.InRange(Fuel(), 29.5f, 30f);
        Assert.Equal(2, Find(Terrain).transform.childCount);
        Run("call Canvas Pausing", "call Canvas/Pause_Menu Exit");
        // On leaving, the taken coin lies inactive under Game. Entering again gives the terrain
        // back its 4 children and leaves Game empty.
        Assert.Equal(4, Find("Game").transform.childCount);
        Assert.False(Find("Game/Coin").activeSelf);
        Run("call MenuTools ChooseLevel");
        Assert.Equal(4, Find(Terrain).transform.childCount);
        Assert.Equal(0, Find("Game").transform.childCount);
    }

    [Fact]
    public void PauseStopsTimeAndEverySecondPauseShowsAnAd()
    {
        StringWriter log = new StringWriter();
        Level();
        // The log is swapped in only after Level, so output from starting the game and the level
        // is not captured.
        Engine.Log = log;
        Run("call Canvas Pausing");
        Assert.True(Shown("Canvas/Pause_Menu"));
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Game.Instance.GetComponent<AudioSource>().isPlaying);
        Run("call Canvas/Pause_Menu Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Game.Instance.GetComponent<AudioSource>().isPlaying);
        Assert.DoesNotContain("interstitial", log.ToString());
        // The first pause showed no ad; this second one, left through Exit, logs an interstitial
        // and returns to the upgrade panel.
        Run("call Canvas Pausing", "call Canvas/Pause_Menu Exit");
        Engine.FlushLog();
        Assert.Contains("[ads] interstitial Main", log.ToString());
        Assert.Equal(1, Engine.ActiveScene);
        Assert.True(Shown("MenuTools/Upgrade"));
    }
}
