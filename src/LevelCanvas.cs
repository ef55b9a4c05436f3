/*
 * Runs the in-level HUD and play loop. When the scene-enter event arrives for scene 2, it builds
 * the level terrain and the selected car, then either shows a first-run guide or starts the timer
 * and fuel coroutines, which keep going while GameModel.IsPlaying is true. Update tracks the
 * furthest x the car has reached and shows a hand hint after three seconds without touches.
 * Running out of fuel, or a lost event, opens a one-time revive panel that pauses time; a gem or
 * video revive refills fuel and respawns the car above its last position, and a later loss ends
 * the level through E_EndLevel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class LevelCanvas : View 
{
    #region Field
    public Text DistanceTXT;
    public Text CoinTXT;
    public Text DiamsTXT;
    public Text FuelTXT;
    public Text AwardInfoTXT;
    public Text AwardNumTXT;
    public GameObject coinAwardedBox;
    public Slider FuelSlider;
    public Slider DitanceSlider;
    public Text txt_GameTime;
    /// <summary>
    /// Whole seconds counted by TimeStarts, copied to GameModel.GameTime on every tick.
    /// </summary>
    private int gameTime;

    /// <summary>
    /// Transform of the car body, the first child of the spawned car; SpawnCar sets it, Update
    /// reads it for distance and Resurgence reads it for the respawn point.
    /// </summary>
    private Transform player;
    /// <summary>
    /// Remaining fuel in seconds; AddFuel fills it and FuelStarts takes 0.05 off every 0.05 s, so
    /// it falls by one unit per second of scaled time.
    /// </summary>
    private float FuelTime;
    /// <summary>
    /// On-screen coin count; it trails the saved total while TakeCoins counts it up.
    /// </summary>
    private int Golds;
    /// <summary>
    /// Furthest x reached so far, so the distance slider only moves forward.
    /// </summary>
    private float DistanceTemp;
    [HideInInspector]
    public bool isWin ;

    public Image img_FuelLow;
    public Transform TerrainLevelGird;
    private GameModel GameModel;
    /// <summary>
    /// Allows one revive panel per level; Resurgence clears it, after which a loss ends the level
    /// at once.
    /// </summary>
    private bool IsFirstResurgence = true;
    private string AdsType = string.Empty;

    //ui
    public GameObject cloud;
    public GameObject skybox;
    public GameObject[] bg1;
    public GameObject[] bg2;
    public GameObject guide;

    private GameObject CarPrefabs;
    private NewCarController carController;

    public Transform StartPoint;
    public GameObject resurgencePlane;
    #region Property
    
    public GameObject Face;
    public GameObject facePlane;

    public GameObject btn_free;
    public GameObject btn_diams;
    public GameObject HandGuide;
    private bool isPlayAinm;
    /// <summary>
    /// Seconds of scaled time since a frame last had a touch.
    /// </summary>
    private float touchTime;
    /// <summary>
    /// Keeps the hand hint from being switched on again once it is showing.
    /// </summary>
    private bool IsPlayGasAim;
    #endregion
    #endregion

    #region FSM Event Handler

    public override string Name
    {
        get { return "V_GameManader"; }
    }

    private void Awake()
    {
        // The model must be fetched first, because every later handler reads the played index and
        // play flag through it.
        GameModel = GetModel<GameModel>();

        // Background sets follow the played index: below 54 uses set 0, 54 to 79 set 1, 80 to 91
        // set 2 with no cloud sprite, 92 to 103 set 3, and the rest set 4; level 53 therefore
        // still shows set 0.
        if (GameModel.PlayLevelIndex < 54)
        {
            cloud.GetComponent<SpriteRenderer>().sprite                 = Resources.Load("Res/Map/Cloud/cloud0", typeof(Sprite)) as Sprite;
            skybox.GetComponent<SpriteRenderer>().sprite                = Resources.Load("Res/Map/SkyBox/Texture/skyBox0", typeof(Sprite)) as Sprite;
            bg1[0].GetComponent<SpriteRenderer>().sprite                = Resources.Load("Res/Map/MapBg/Bg1_Map0", typeof(Sprite)) as Sprite;
            bg1[1].GetComponent<SpriteRenderer>().sprite                = Resources.Load("Res/Map/MapBg/Bg2_Map0", typeof(Sprite)) as Sprite;
            bg2[0].GetComponent<SpriteRenderer>().sprite                = Resources.Load("Res/Map/MapBg/mid1_Map0", typeof(Sprite)) as Sprite;
            bg2[1].GetComponent<SpriteRenderer>().sprite                = Resources.Load("Res/Map/MapBg/mid2_Map0", typeof(Sprite)) as Sprite;
        }
        else if (GameModel.PlayLevelIndex >= 54 && GameModel.PlayLevelIndex < 80)
        {
            cloud.GetComponent<SpriteRenderer>().sprite                 = Resources.Load("Res/Map/Cloud/cloud1", typeof(Sprite)) as Sprite;
            skybox.GetComponent<SpriteRenderer>().sprite                = Resources.Load("Res/Map/SkyBox/Texture/skyBox1", typeof(Sprite)) as Sprite;
            bg1[0].GetComponent<SpriteRenderer>().sprite                = Resources.Load("Res/Map/MapBg/Bg1_Map1", typeof(Sprite)) as Sprite;
            bg1[1].GetComponent<SpriteRenderer>().sprite                = Resources.Load("Res/Map/MapBg/Bg2_Map1", typeof(Sprite)) as Sprite;
            bg2[0].GetComponent<SpriteRenderer>().sprite                = Resources.Load("Res/Map/MapBg/mid1_Map1", typeof(Sprite)) as Sprite;
            bg2[1].GetComponent<SpriteRenderer>().sprite                = Resources.Load("Res/Map/MapBg/mid2_Map1", typeof(Sprite)) as Sprite;
        }
        else if (GameModel.PlayLevelIndex >= 80 && GameModel.PlayLevelIndex < 92)
        {
            cloud.GetComponent<SpriteRenderer>().sprite                 = null;
            skybox.GetComponent<SpriteRenderer>().sprite                = Resources.Load("Res/Map/SkyBox/Texture/skyBox2", typeof(Sprite)) as Sprite;
            bg1[0].GetComponent<SpriteRenderer>().sprite                = Resources.Load("Res/Map/MapBg/Bg1_Map2", typeof(Sprite)) as Sprite;
            bg1[1].GetComponent<SpriteRenderer>().sprite                = Resources.Load("Res/Map/MapBg/Bg2_Map2", typeof(Sprite)) as Sprite;
            bg2[0].GetComponent<SpriteRenderer>().sprite                = Resources.Load("Res/Map/MapBg/mid1_Map2", typeof(Sprite)) as Sprite;
            bg2[1].GetComponent<SpriteRenderer>().sprite                = Resources.Load("Res/Map/MapBg/mid2_Map2", typeof(Sprite)) as Sprite;
        }
        else if (GameModel.PlayLevelIndex >= 92 && GameModel.PlayLevelIndex < 104)
        {
            cloud.GetComponent<SpriteRenderer>().sprite                 = Resources.Load("Res/Map/Cloud/cloud3", typeof(Sprite)) as Sprite;
            skybox.GetComponent<SpriteRenderer>().sprite                = Resources.Load("Res/Map/SkyBox/Texture/skyBox3", typeof(Sprite)) as Sprite;
            bg1[0].GetComponent<SpriteRenderer>().sprite                = Resources.Load("Res/Map/MapBg/Bg1_Map3", typeof(Sprite)) as Sprite;
            bg1[1].GetComponent<SpriteRenderer>().sprite                = Resources.Load("Res/Map/MapBg/Bg2_Map3", typeof(Sprite)) as Sprite;
            bg2[0].GetComponent<SpriteRenderer>().sprite                = Resources.Load("Res/Map/MapBg/mid1_Map3", typeof(Sprite)) as Sprite;
            bg2[1].GetComponent<SpriteRenderer>().sprite                = Resources.Load("Res/Map/MapBg/mid2_Map3", typeof(Sprite)) as Sprite;
        }
        else
        {
            cloud.GetComponent<SpriteRenderer>().sprite                 = Resources.Load("Res/Map/Cloud/cloud4", typeof(Sprite)) as Sprite;
            skybox.GetComponent<SpriteRenderer>().sprite                = Resources.Load("Res/Map/SkyBox/Texture/skyBox4", typeof(Sprite)) as Sprite;
            bg1[0].GetComponent<SpriteRenderer>().sprite                = Resources.Load("Res/Map/MapBg/Bg1_Map4", typeof(Sprite)) as Sprite;
            bg1[1].GetComponent<SpriteRenderer>().sprite                = Resources.Load("Res/Map/MapBg/Bg2_Map4", typeof(Sprite)) as Sprite;
            bg2[0].GetComponent<SpriteRenderer>().sprite                = Resources.Load("Res/Map/MapBg/mid1_Map4", typeof(Sprite)) as Sprite;
            bg2[1].GetComponent<SpriteRenderer>().sprite                = Resources.Load("Res/Map/MapBg/mid2_Map4", typeof(Sprite)) as Sprite;
        }
        // Filling the tank here also sets the fuel slider's range before play starts, and it plays
        // the fuel sound.
        AddFuel();
    }

    /// <summary>
    /// Starts play after the first-run guide is closed, doing what the scene-enter handler does
    /// directly on later runs; the flag must be set before the coroutines start, since both loops
    /// exit at once when it is false.
    /// </summary>
    public void OnClickGuide()
    {
        GameModel.IsPlaying = true;
        guide.SetActive(false);
        StartCoroutine(TimeStarts());
        StartCoroutine(FuelStarts());
    }

    public void Pausing() 
    {
        SendEvent("E_Pause","Level");
    }

    public void Gas()
    {
        // carController is set only by SpawnCar, so these input handlers need the car to exist
        // first.
        carController.IsGasDownOn();
    }

    public void Brake() 
    {
        carController.IsBrakeDownOn();
    }

    public void ReleaseGas()
    {
        carController.IsGasDownOff();
    }

    public void ReleaseBrake()
    {
        carController.IsBrakeDownOff();
    }

    public void OnClickPlayVideo()
    {
        Saver.ShowVideo("Main");
    }
    #region Resurgence

    /// <summary>
    /// A revive costs 20 gems: with 25, the balance becomes 5 and the revive runs; with fewer than
    /// 20, nothing is spent and a No gems tip appears after 0.06 s of real time.
    /// </summary>
    public void DiamsResurgence()
    {
        if (Saver.GetDiams() >= 20)
        {
            Saver.SetDiams(Saver.GetDiams() - 20);
            DiamsTXT.text = Saver.GetDiams().ToString();
            Resurgence();
        }
        else 
        { 
            StartCoroutine(HideLabel(0.06f)); 
        }
    }

    public void FreeResurgence()
    {
        Debug.Log("-----------------on click FreeResurgence");
    }
    #endregion

    /// <summary>
    /// Reads the selected car's part levels and its base stats from CarInfo at CarIndex + 1, so car
    /// 0 uses entry 1. Each stat is scaled by Saver.UpgradeFormula with the level of the part that
    /// governs it and a formula id, and the results go to the car controller before the car is
    /// placed.
    /// </summary>
    void SpawnCar()
    {
        // Hides the revive panel here because Resurgence respawns through this method.
        resurgencePlane.SetActive(false);
        int CarIndex = Saver.GetSelect("CarSelect");
        int engineLv            = Saver.GetEngineLv(CarIndex);
        int sharelvGas          = Saver.GetFuelLv(CarIndex);
        int sharelvSuspension   = Saver.GetSuspensionLv(CarIndex);
        int sharelvWheel        = Saver.GetWheelLv(CarIndex);
        
        float carMass           = Game.Instance.StaticData.CarInfo[CarIndex + 1].carMass;
        float wheelFriction     = Game.Instance.StaticData.CarInfo[CarIndex + 1].wheelFriction;
        float wheelBounciness   = Game.Instance.StaticData.CarInfo[CarIndex + 1].wheelBounciness;
        float motorPower        = Game.Instance.StaticData.CarInfo[CarIndex + 1].motorPower;
        float maxSpeed          = Game.Instance.StaticData.CarInfo[CarIndex + 1].maxSpeed;
        float speedUp           = Game.Instance.StaticData.CarInfo[CarIndex + 1].speedUp;
        float rotateForce       = Game.Instance.StaticData.CarInfo[CarIndex + 1].rotateForce;
        float dampingRatio      = Game.Instance.StaticData.CarInfo[CarIndex + 1].dampingRatio;
        float frequency         = Game.Instance.StaticData.CarInfo[CarIndex + 1].frequency;
        
        CarPrefabs              = Instantiate(Resources.Load ("Prefabs/Car/Car" + CarIndex)) as GameObject;

        CarInfoArgs args = new CarInfoArgs();
        args.carMass            = Saver.UpgradeFormula(carMass,         engineLv,           1);
        args.wheelFriction      = Saver.UpgradeFormula(wheelFriction,   sharelvWheel,       2);
        args.wheelBounciness    = Saver.UpgradeFormula(wheelBounciness, sharelvWheel,       3);
        args.motorPower         = Saver.UpgradeFormula(motorPower,      engineLv,           4);
        args.maxSpeed           = Saver.UpgradeFormula(maxSpeed,        engineLv,           5);
        args.speedUp            = Saver.UpgradeFormula(speedUp,         engineLv,           6);
        args.rotateForce        = Saver.UpgradeFormula(rotateForce,     sharelvSuspension,  9);
        args.dampingRatio       = Saver.UpgradeFormula(dampingRatio,    sharelvSuspension,  7);
        args.frequency          = Saver.UpgradeFormula(frequency,       sharelvSuspension,  8);
        // The centre-of-mass value grows linearly with suspension level: with parameter p it is 3p
        // at level 3 and 0 at level 0.
        args.centerOfMass       = Game.Instance.StaticData.UpgradeInfo[11].parameter * sharelvSuspension;
        CarPrefabs.GetComponentInChildren<NewCarController>().Init(args);

        CarPrefabs.transform.SetParent(StartPoint);
        
        
        // The car appears at StartPoint; Resurgence moves StartPoint before calling here, which is
        // how a revive spawns near the old spot.
        CarPrefabs.transform.localPosition  = Vector2.zero;
        player                              = CarPrefabs.transform.GetChild(0).transform;
        carController                       = CarPrefabs.transform.GetChild(0).GetComponent<NewCarController>();
        // Passes the new car object with E_GetTargetPos after every spawn, respawns included.
        SendEvent("E_GetTargetPos", CarPrefabs);
    }
    /// <summary>
    /// Loads the terrain prefab named after the played index, e.g. TerrainLevel12 for index 12, and
    /// resets its local position and scale under the grid so it sits at the grid origin.
    /// </summary>
    void SpawnLevel()
    {
        GameObject _level   = Instantiate(Resources.Load<GameObject>("Prefabs/TerrainLevelNEW/TerrainLevel" + GameModel.PlayLevelIndex)) as GameObject;
        _level.transform.SetParent(TerrainLevelGird);
        _level.transform.localPosition  = Vector3.zero;
        _level.transform.localScale     = Vector3.one;
    }

    private void Start()
    {
        Game.Instance.Sound.PlayMusic("bg_music2");
        // Golds starts from the saved total; later pickups save at once and only animate this
        // display copy.
        Golds                   = Saver.GetGolds();
        CoinTXT.text            = Golds.ToString();
        DiamsTXT.text           = Saver.GetDiams().ToString();
    }
    /// <summary>
    /// Each tick shows the value from before the drain on the slider, then subtracts 0.05; the loop
    /// ends once IsPlaying is false when it checks.
    /// </summary>
    IEnumerator FuelStarts()
    {
        while (GameModel.IsPlaying)
        {
            yield return new WaitForSeconds(0.05f);
            FuelSlider.value = FuelTime;
            FuelTime -= 0.05f;
            // Starting from 10, the label reads 9.95 after the first tick, and the low-fuel image
            // shows from about 5 down to 0.
            if (FuelTime >= 0)
            {
                FuelTXT.text = FuelTime.ToString("f2");
                if (FuelTime <= 5f)
                {
                    img_FuelLow.gameObject.SetActive(true);
                }
                else 
                {
                    img_FuelLow.gameObject.SetActive(false);
                }
            }
            else 
            {

                FuelTXT.text = "0";
                img_FuelLow.gameObject.SetActive(false);
                // This keeps being called every 0.05 s while the value stays negative and play
                // continues, so several DeadFuel coroutines can stack up. Each one only opens the
                // panel if the fuel is still empty and the level has not ended.
                StartFuelFinish();
            }
        }
    }
    /// <summary>
    /// 游戏计时器
    /// </summary>
    /// <returns></returns>
    IEnumerator TimeStarts()
    {
        // Counts seconds of scaled time, so it stands still while the revive panel holds timeScale
        // at 0; if play ends during a wait, that last second is still counted before the loop
        // exits.
        while(GameModel.IsPlaying)
        {
            yield return new WaitForSeconds(1f);
            gameTime ++;
            txt_GameTime.text = gameTime+"s";
            GameModel.GameTime = gameTime;
        }
    }
    private void Update()
    {
        // player is set only by SpawnCar, and both start paths spawn the car before IsPlaying
        // turns true.
        if (GameModel.IsPlaying)
        {
            // Using >= keeps the slider at the best x: after reaching 120 and rolling back to 110,
            // it stays at 120.
            if (player.position.x >= DistanceTemp)
            {
                DistanceTemp = player.position.x;
                DitanceSlider.value = player.position.x;
            }
            

            //检测手指是否没按屏幕三秒
            if (Input.touchCount <= 0)
            {
                Debug.Log("Input.touchCount =====   0");
                // After 3 seconds untouched, the hint is shown once; any touch hides it and
                // restarts the count.
                touchTime += Time.deltaTime;
                if (touchTime >= 3 && !IsPlayGasAim)
                {
                    IsPlayGasAim = true;
                    HandGuide.SetActive(true);
                }
            }
            else
            {
                HandGuide.SetActive(false);
                Debug.Log("Input.touchCount !====   0");
                IsPlayGasAim = false;
                touchTime = 0;
            }
        }
    }

    /// <summary>
    /// Hides the hint 2 s later and resets the idle count, as a touch would.
    /// </summary>
    IEnumerator StopDoTween()
    {
        yield return new WaitForSeconds(2f);
        HandGuide.SetActive(false);
        IsPlayGasAim = false;
        touchTime = 0;
    }

    public void AddCoin(int value)
    {
        Game.Instance.Sound.PlayEffect("car_coin");
        StartCoroutine(TakeCoins(value));
    }
    /// <summary>
    /// Saves the full amount at once, then counts the display up in ten 0.1 s steps: nine equal
    /// parts and then the remainder. For 50 coins, temp is 5 and each part is 5, so the label rises
    /// by 5 ten times; for 7 coins each part is 0 and all 7 arrive in the last step.
    /// </summary>
    IEnumerator TakeCoins(int value)
    {
        Saver.SetGolds(Saver.GetGolds() + value);
        int temp = value % 9;
        int curValue = (value - temp) / 9;
        for (int i = 0; i < 9; i++)
        {
            yield return new WaitForSeconds(.1f);
            Golds += curValue;
            CoinTXT.text = Golds.ToString();
        }

        yield return new WaitForSeconds(.1f);
        Golds += temp;
        CoinTXT.text = Golds.ToString();
    }

    /// <summary>
    /// Refills rather than adds: tank = floor(base + base × UpgradeInfo[10].parameter × fuel
    /// level). With base 30, parameter 0.1 and level 2 that is floor(36) = 36, and the slider
    /// maximum is reset to match.
    /// </summary>
    public void AddFuel()
    {
        Game.Instance.Sound.PlayEffect("car_fuel");
        int sharelvGas          = Saver.GetFuelLv(Saver.GetSelect("CarSelect"));
        float fuelTime          = Game.Instance.StaticData.CarInfo[Saver.GetSelect("CarSelect") + 1].fuelTime;

        FuelTime                = Mathf.Floor(fuelTime + fuelTime * Game.Instance.StaticData.UpgradeInfo[10].parameter * sharelvGas);
        FuelSlider.maxValue     = FuelTime;
        FuelSlider.value        = FuelTime;
        FuelTXT.text            = FuelTime.ToString();
    }

    public void GameWin()
    {
        StartCoroutine(Win());
    }
    /// <summary>
    /// After 0.1 s of scaled time the level ends as won only if isWin is still true at that moment.
    /// </summary>
    IEnumerator Win()
    {
        yield return new WaitForSeconds(0.1f);
        if (isWin)
        {
            SendEvent("E_EndLevel", new LevelEndArgs{ LevelIndex = GameModel.PlayLevelIndex, IsSuccess = true });
        }
    }

    public void StartFuelFinish()
    {
        StartCoroutine(DeadFuel());
    }
    IEnumerator DeadFuel()
    {
        yield return new WaitForSeconds(1f);
        // The level is only lost if fuel has not been refilled during the 1 s grace period, for
        // example by a pickup, and no earlier ending has stopped play.
        if (FuelTime <= 0 && GameModel.IsPlaying)
        {
            ResurgencePlane();
        }
    }
    /// <summary>
    /// Closes the air-time popup 0.99 s of scaled time after E_JumpAward opened it.
    /// </summary>
    IEnumerator Awardfalse()
    {
        yield return new WaitForSeconds(.99f);
        coinAwardedBox.GetComponent<Image>().transform.DOScale(new Vector2(0.8f, 0.8f), 0.1f);
        coinAwardedBox.SetActive(false);
    }
    /// <summary>
    /// Closes the face popup 1.56 s of scaled time after E_Face opened it.
    /// </summary>
    IEnumerator FaceTrue()
    {
        yield return new WaitForSeconds(1.56f);
        facePlane.GetComponent<Image>().transform.DOScale(new Vector2(.1f, .1f), 0.6f);
        facePlane.SetActive(false);
    }


    #region Resurgence
    /// <summary>
    /// 复活界面
    /// </summary>
    private void ResurgencePlane()
    {
		// From the second call on, the level simply ends as lost. The first call sets timeScale to
		// 0, which halts the scaled-time timer, the fuel loop and pending DeadFuel waits until
		// Resurgence restores it. The gem button stays unless E_HasVideoInMain swaps it for the
		// free one.
		if (!IsFirstResurgence) 
		{
			SendEvent("E_EndLevel", new LevelEndArgs{ LevelIndex = GameModel.PlayLevelIndex, IsSuccess = false });
			return;
		}
        //判断是否有广告
        Saver.HasVideo("Main");
        
        Time.timeScale = 0;
        resurgencePlane.SetActive(true);
    }
    /// <summary>
    /// 放弃复活界面
    /// </summary>
    public void WaiveResurgence()
    {
        SendEvent("E_EndLevel", new LevelEndArgs{ LevelIndex = GameModel.PlayLevelIndex, IsSuccess = false });
        resurgencePlane.SetActive(false);
    }

    /// <summary>
    /// Waits on realtimeSinceStartup because the revive panel has set timeScale to 0, under which a
    /// scaled wait would not finish; the tip appears after waitTime and is destroyed one real
    /// second later.
    /// </summary>
    IEnumerator HideLabel(float waitTime)
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + waitTime)
        {
            yield return null;
        }
        GameObject tx   = Instantiate(Resources.Load("Prefabs/Animation/GetResAnim")) as GameObject;
        GetResAnimArgs args = new GetResAnimArgs();
        args.tipsInfo   = "No gems!";
        tx.GetComponent<GetResAnim>().Init(args);
        tx.transform.SetParent(resurgencePlane.transform);
        tx.transform.localPosition = new Vector3(0, 50, 0);
        tx.transform.localScale =  Vector3.one;
        while (Time.realtimeSinceStartup < start + waitTime + 1f)
        {
            yield return null;
        }
        Destroy(tx);
    }

    /// <summary>
    /// Fuel is refilled first, so DeadFuel checks that resume with time see a full tank. The car's
    /// position is read before the old car is destroyed. SpawnCar then builds the new car and hides
    /// the panel, and time resumes last.
    /// </summary>
    private void Resurgence() 
    {
        AddFuel();
        Debug.Log("------------------ is Resurgence fuhuo");

        var playerX = player.position.x;
        var playerY = player.position.y;
        // A car body at (150, 4) moves StartPoint to (150, 12), keeping its z, so the new car
        // drops in from above.
        StartPoint.position = new Vector3(playerX, playerY + 8, StartPoint.position.z);
        if (CarPrefabs != null)
        {
            Destroy(CarPrefabs);
        }
        SpawnCar();
        IsFirstResurgence = false;
        Time.timeScale = 1;
    }
    #endregion
    #endregion

    #region FSM Event Handler
    /// <summary>
    /// Each of the nine events handled in HandleEvent is added here and removed in
    /// UnRegisterEvents; the three lists must stay in step.
    /// </summary>
    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_EnterScene");
        AttentionEvents.Add("E_GameWin");
        AttentionEvents.Add("E_GameLost");
        AttentionEvents.Add("E_JumpAward");
        AttentionEvents.Add("E_Face");
        AttentionEvents.Add("E_VideoRevive");
        AttentionEvents.Add("E_HasVideoInMain");
        AttentionEvents.Add("E_AddCoin");
        AttentionEvents.Add("E_AddFuel");
    }
    public override void UnRegisterEvents() 
    {
        AttentionEvents.Remove("E_EnterScene");
        AttentionEvents.Remove("E_GameWin");
        AttentionEvents.Remove("E_GameLost");
        AttentionEvents.Remove("E_JumpAward");
        AttentionEvents.Remove("E_Face");
        AttentionEvents.Remove("E_VideoRevive");
        AttentionEvents.Remove("E_HasVideoInMain");
        AttentionEvents.Remove("E_AddCoin");
        AttentionEvents.Remove("E_AddFuel");
    }
    public override void HandleEvent(string eventName, object data) 
    {
        switch (eventName)
        {
            case "E_EnterScene":
                SceneArgs args = (SceneArgs)data;
                // Only scene index 2 builds a level; for other scene indices this event does
                // nothing here.
                if (args.SceneIndex == 2)
                {
                    SpawnLevel();
                    SpawnCar();
                    // LevelInfo is read at played index + 1, like CarInfo, so level 0 uses entry
                    // 1; its length becomes the slider's full range, which Update fills with the
                    // car's x.
                    DitanceSlider.maxValue = Game.Instance.StaticData.LevelInfo[GameModel.PlayLevelIndex + 1].levelLength;

                    // On first run the guide waits for OnClickGuide to start play; the flag is
                    // saved as false at once, so the guide appears only that one time.
                    if (Saver.GetIsFirstRun() == "true")
                    {
                        Saver.SetIsFirstRun("false");
                        guide.SetActive(true);
                    }
                    else 
                    {
                        GameModel.IsPlaying = true;
                        guide.SetActive(false);
                        StartCoroutine(TimeStarts());
                        StartCoroutine(FuelStarts());
                    }
                }
                break;
            // Ends the level as won straight away, without the isWin check and delay that GameWin
            // uses.
            case"E_GameWin":
                SendEvent("E_EndLevel", new LevelEndArgs
                {
                    LevelIndex = GameModel.PlayLevelIndex,
                    IsSuccess = true,
                });
                break;
            case "E_GameLost":
                // A loss goes through the revive panel, so the first loss in a level can still be
                // revived.
                ResurgencePlane();
                break;
            case "E_JumpAward":
                int num = (int)data;
                // Air-time award is 25 coins per unit below 3 and doubled from 3 on: 2 gives 50, 3
                // gives 150.
                if (num >= 3)
                {
                    AwardInfoTXT.text = "BIG AIR TIME";
                    AwardNumTXT.text = "+ " + (num * 25 * 2).ToString();
                    AddCoin(num * 25 * 2);
                }
                else
                {
                    AwardInfoTXT.text = "AIR TIME";
                    AwardNumTXT.text = "+ " + (num * 25).ToString();
                    AddCoin(num * 25);
                }
                coinAwardedBox.SetActive(true);
                coinAwardedBox.GetComponent<Image>().transform.DOScale(new Vector2(1f, 1f), 0.1f);
                StartCoroutine(Awardfalse());
                break;
            case "E_Face":
                string str = data.ToString();
                // The event data's text names a sprite under Res/WinLoseUI.
                Face.GetComponent<Image>().overrideSprite = Resources.Load("Res/WinLoseUI/" + str, typeof(Sprite)) as Sprite;
                facePlane.SetActive(true);
                facePlane.GetComponent<Image>().transform.DOScale(new Vector2(1f, 1f), 0.6f);
                StartCoroutine(FaceTrue());
                break;
            case "E_HasVideoInMain":
                btn_diams.SetActive(false);
                btn_free.SetActive(true);
                break;
            case "E_VideoRevive":
                Debug.Log(" ------------------   shou dao fuhuo hui diao ");
                Resurgence();
                break;
            case "E_AddCoin":
				int startCoin = (int)data;
				AddCoin(startCoin);
				break;
			case "E_AddFuel":
				AddFuel ();
				break;
        }
    }

    #endregion

}
