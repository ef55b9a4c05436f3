/*
 * Main menu toolbar that shows coins, diamonds, the map and car icons and red-dot tips, and turns
 * button clicks into events for the other panels. Start loads the day counter and next update
 * time, binds the gift icon and fills the labels. Update then rolls the day counter forward
 * whenever the timer passes the stored update time. A chain of three gifts unlocks on days 2, 3
 * and 7, and claiming one gives a car, records the claim and rebinds the icon to the next gift.
 * HandleEvent reopens the panel named by BackScene on scene entry and refreshes labels and icons
 * on request.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuTools : View
{

    private int m_SelectedIndex;
    public int startScore;

    //显示
    public Text CoinsTXT;                     //显示金币    
    public Text DiamsTXT;                     //显示钻石
    public Text videoAwardTXT;                //视频广告奖励

    public GameObject giftIcon;

    public GameObject carGiftPlane;
    public Image carGiftIcon;
    public GameObject btn_getGift;
    public GameObject btn_freeCions;

    public GameObject tips;
    public GameObject tips_gift;
    public GameObject tips_upgrade;

    //主界面图片
    public Image img_mapIcon;
    public Image img_carIcon;
    //存储日期
    public Text txt_gameDays;
    /// <summary>
    /// The day counter and the time of the next day roll are loaded in Start and advanced together
    /// in Update.
    /// </summary>
    private int gameDays;
    private long updateTime;

    //-------------------------方法---------------------

    #region 方法

    public void MapGoBack()       //返回
    {
        Game.Instance.Sound.PlayEffect("button");
        Game.Instance.LoadScene(1);
    }

    public void GetShoping(string str)
    {
        Game.Instance.Sound.PlayEffect("button");
        SendEvent("E_UIShop", str);
    }

    public void OnClickAchieve()    //成就
    {
        SendEvent("E_UIAchievement");
    }

    public void OnClickSign()      //签到
    {
        SendEvent("E_UISign");
    }

    public void OnClickSetting()   //设置
    {
        SendEvent("E_Pause", "UI");
    }

    /// <summary>
    /// E_CloseUI goes first, so the map panel, whose E_OpenMap handler only shows a hidden panel,
    /// is shown even if it was open.
    /// </summary>
    public void OnClickMap()       //地图选择
    {
        SendEvent("E_CloseUI");
        SendEvent("E_OpenMap");
    }

    
    public void OnClickSelectCar()
    {
        SendEvent("E_CloseUI");
        SendEvent("E_OpenSelectCar");
    }

    public void OnClickSelectLevel()
    {
        SendEvent("E_CloseUI");
        SendEvent("E_OpenSelectLevel");
    }

    public void OnClickUpgrade()   //车
    {
        // A car whose unlock value is not 3 is sent to car selection with its purchase prompt.
        // Otherwise the upgrade tip is cleared before the upgrade panel opens.
        if (Saver.GetCarUnlock(Saver.GetCurrentShowCar()) != 3)
        {
            SendEvent("E_CloseUI");
            SendEvent("E_UICarSelect");
            SendEvent("E_BuyCarSure");
            return;
        }

        tips_upgrade.SetActive(false);
        SendEvent("E_CloseUI");
        SendEvent("E_OpenUpgrade");
    }

    public void ChooseLevel()
    {
        Debug.Log("----------------Start Game");
        Game.Instance.Sound.PlayEffect("button");
        LevelStartArgs arg = new LevelStartArgs();
        arg.LevelIndex = Saver.GetSelect("LevelSelect");
        SendEvent("E_StartLevel", arg);
    }

    public void OnClickGiftClose()
    {
        carGiftPlane.SetActive(false);
    }

    public void OnClickPlayVideo()
    {
        Saver.ShowVideo("Gift");
    }

    #endregion

    public override string Name
    {
        get
        {
            return "V_MenuTools";
        }
    }

    //升级提示是否显示
    private void IsShowUpgradeTips()
    {
        // CarInfo is read at j + 1 while the save getters take j, so CarSelect 0 uses static entry
        // 1. The tip shows when any one of the four upgrade prices is affordable. With 500 coins
        // and prices 600, 450, 800 and 900, it turns on because 500 >= 450.
        int j = Saver.GetSelect("CarSelect");

        int coins = Saver.GetGolds();
        int a = Saver.UpgradePrice(Saver.GetEngineLv(j), Game.Instance.StaticData.CarInfo[j + 1].engineData);
        int b = Saver.UpgradePrice(Saver.GetFuelLv(j), Game.Instance.StaticData.CarInfo[j + 1].fuelData);
        int c = Saver.UpgradePrice(Saver.GetWheelLv(j), Game.Instance.StaticData.CarInfo[j + 1].wheelData);
        int d = Saver.UpgradePrice(Saver.GetSuspensionLv(j), Game.Instance.StaticData.CarInfo[j + 1].suspensionData);

        if (coins >= a || coins >= b || coins >= c || coins >= d)
        {
            tips_upgrade.SetActive(true);
        }
        else
        {
            tips_upgrade.SetActive(false);
        }

    }

    void Start()
    {
      
        // gameDays must be loaded before LoadingGift, which compares it with each gift's day
        // threshold. long.Parse throws if the stored update time is not a whole number.
        gameDays = Saver.GetGameDays();
        updateTime = long.Parse(Saver.GetUpdateTime());

        LoadingGift();

        Saver.HasVideo("Gift");
        //显示金币
        CoinsTXT.text = Saver.scienceNum(Saver.GetGolds());
        DiamsTXT.text = Saver.scienceNum(Saver.GetDiams());

        //进入场景显示小红点
        tips.SetActive(Saver.AchieveTips());

        //进入显示车的选择
        Saver.SetCurrentShowCar(Saver.GetSelect("CarSelect"));
        //升级提示
        IsShowUpgradeTips();
        // The map icon follows the saved map progress. The car icon uses the car index plus one,
        // the same offset as E_ShowCarIndex.
        img_mapIcon.overrideSprite = Resources.Load("Res/Level/lvl_item_" + Saver.GetMapProgress(), typeof(Sprite)) as Sprite;
        img_carIcon.overrideSprite = Resources.Load("Res/CarUI/car" + (Saver.GetSelect("CarSelect") + 1), typeof(Sprite)) as Sprite;
    }

    void Update()
    {

        // The next update time is the stored value plus 86400, not GameTime plus 86400, so after a
        // long gap the day advances once per frame until it catches up. With a stored 1000 and
        // GameTime 173805, it becomes 87400, then 173800, then 260200 stops it, adding two days.
        // Each roll also sets SignIsTime to true, which E_EnterScene uses to open signing.
        if (Game.Instance.Timer.GameTime >= updateTime)
        {
            updateTime = long.Parse(Saver.GetUpdateTime()) + 60 * 60 * 24;
            Saver.SetUpdateTime(updateTime.ToString());
            gameDays++;
            Saver.SetGameDays(gameDays);
            Saver.SetSignIsTime("true");
        }

        if (Input.GetKeyDown(KeyCode.H))
        {
            // H wipes every PlayerPrefs key, then shows the golds as read afterwards.
            PlayerPrefs.DeleteAll();
            CoinsTXT.text = Saver.GetGolds().ToString();
        }

        if (Input.GetKeyDown(KeyCode.V))
        {
            // The V key adds startScore to the saved golds.
            Saver.SetGolds(Saver.GetGolds() + startScore);
            CoinsTXT.text = Saver.GetGolds().ToString();
        }

    }

    //判断领奖是否满足条件
    void LoadingGift()
    {
        // Gifts are taken in order, and the first whose GetGift key is not 3 is bound to the icon.
        // Listeners are cleared before adding because GetGift calls this again after each claim,
        // and handlers would otherwise pile up. Once all three keys are 3, the icon is hidden.
        if (PlayerPrefs.GetInt("GetGift1", 0) != 3)
        {
            giftIcon.GetComponent<Button>().onClick.RemoveAllListeners();
            giftIcon.GetComponent<Button>().onClick.AddListener(delegate { OnClickGift(1, 2); });
           
            if (gameDays >= 2)
            {
                tips_gift.SetActive(true);
            }
            else
            {
                tips_gift.SetActive(false);
            }
        }
        else if (PlayerPrefs.GetInt("GetGift2", 0) != 3)
        {
            giftIcon.GetComponent<Button>().onClick.RemoveAllListeners();
            giftIcon.GetComponent<Button>().onClick.AddListener(delegate { OnClickGift(2, 3); });

            if (gameDays >= 3)
            {
                tips_gift.SetActive(true);
            }
            else
            {
                tips_gift.SetActive(false);
            }
        }
        else if (PlayerPrefs.GetInt("GetGift3", 0) != 3)
        {
            giftIcon.GetComponent<Button>().onClick.RemoveAllListeners();
            giftIcon.GetComponent<Button>().onClick.AddListener(delegate { OnClickGift(3, 7); });

            if (gameDays >= 7)
            {
                tips_gift.SetActive(true);
            }
            else
            {
                tips_gift.SetActive(false);
            }
        }
        else
        {
            giftIcon.SetActive(false);
        }
    }

    //显示礼包
    private void OnClickGift(int giftId,int days)
    {
        // The gift panel opens for any gift, but the claim button is only enabled and given its
        // active sprite once gameDays reaches days. For example, gift 3 on day 5 shows Day 5 Now
        // with the button off.
        carGiftPlane.SetActive(true);
        carGiftIcon.overrideSprite = Resources.Load("Res/Gift/Gift" + giftId, typeof(Sprite)) as Sprite;
        int _giftId = giftId;
        txt_gameDays.text = "Day " + gameDays + " Now";
        if (gameDays < days)
        {
            btn_getGift.GetComponent<Button>().enabled = false;
            btn_getGift.GetComponent<Image>().overrideSprite = Resources.Load("Res/AchievementUI/bt_diban", typeof(Sprite)) as Sprite;

        }
        else
        {
           
            btn_getGift.GetComponent<Image>().overrideSprite = Resources.Load("Res/Pause/restart", typeof(Sprite)) as Sprite;
            btn_getGift.GetComponent<Button>().enabled = true;
        }

        // Rebinding here means the claim button always claims the gift last opened.
        btn_getGift.GetComponent<Button>().onClick.RemoveAllListeners();
        btn_getGift.GetComponent<Button>().onClick.AddListener(delegate { GetGift(_giftId); });

    }

    //领取奖品
    private void GetGift(int grftId)
    {
        // k is the car sprite number, one above the unlocked car index (4 gives car5, 7 gives
        // car8, 8 gives car9), matching the +1 offset used for the car icon. Each case unlocks,
        // shows and selects that car.
        int k = 0;
        switch (grftId)
        {
            case 1:
                Debug.Log("-------------------------red car");
                carGiftPlane.SetActive(false);

                k = 5;
                Saver.SetCarUnlock(4, 3);
                Saver.SetCurrentShowCar(4);
                Saver.SetSelect("CarSelect", 4);
                
                break;
            case 2:
                Debug.Log("-------------------------car 5 ");
                carGiftPlane.SetActive(false);

                k = 8;
                Saver.SetCarUnlock(7, 3);
                Saver.SetCurrentShowCar(7);
                Saver.SetSelect("CarSelect", 7);
                
                break;
            case 3:
                Debug.Log("-------------------------car 8 ");
                carGiftPlane.SetActive(false);

                k = 9;
                Saver.SetCarUnlock(8, 3);
                Saver.SetCurrentShowCar(8);
                Saver.SetSelect("CarSelect", 8);
                break;
            default:
                break;
        }

        // The claim flag is written for whatever id arrives. An id outside 1 to 3 leaves k at 0.
        PlayerPrefs.SetInt("GetGift" + grftId, 3);

        // Achievement 3 gains one progress point per claimed gift.
        Saver.SetAchieveProgress(3, Saver.GetAchieveProgress(3)+1);

        // Open panels are closed and the upgrade panel opens for the newly selected car. The
        // reward animation is destroyed after 2 seconds.
        SendEvent("E_CloseUI");
        SendEvent("E_OpenUpgrade");
        GameObject getAni = Instantiate(Resources.Load("Prefabs/Animation/GetAnimation")) as GameObject;
        GetAnimationArgs arg = new GetAnimationArgs();
        arg.img_car = Resources.Load("Res/CarUI/car" + k , typeof(Sprite)) as Sprite;
        getAni.GetComponent<GetAnimation>().Init(arg);
        getAni.transform.SetParent(this.gameObject.transform);
        getAni.transform.localPosition = Vector3.zero;
        getAni.transform.localScale = Vector3.one;
        Destroy(getAni, 2);

        // Rebinds the icon to the next unclaimed gift, or hides it when none is left.
        LoadingGift();
    }

    public void ResultVideo()       //视频结果
    {
        // These 20 diamonds match the 20 written to videoAwardTXT on scene entry.
        int video = 20;
        Saver.SetDiams(Saver.GetDiams() + video);

        GameObject getAni = Instantiate(Resources.Load("Prefabs/Animation/GetAnimation")) as GameObject;
        GetAnimationArgs arg = new GetAnimationArgs();
        arg.img_coins = Resources.Load("Res/ShopUI/shop_gem_2", typeof(Sprite)) as Sprite;
        arg.num = video.ToString();
        getAni.GetComponent<GetAnimation>().Init(arg);
        getAni.transform.SetParent(this.gameObject.transform);
        getAni.transform.localPosition = Vector3.zero;
        getAni.transform.localScale = Vector3.one;
        Destroy(getAni, 1.5f);

        // Refreshes the coin and diamond labels, including this view's own, through HandleEvent.
        SendEvent("E_UpdataCions");


    }

    // 注册事件
    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_EnterScene");
        AttentionEvents.Add("E_VideoAward");
        AttentionEvents.Add("E_HasVideoInGift");
        AttentionEvents.Add("E_UpdataCions");
        AttentionEvents.Add("E_AchieveTips");
        AttentionEvents.Add("E_ShowMapIndex");
        AttentionEvents.Add("E_ShowCarIndex");
    }

    // 取消事件
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_EnterScene");
        AttentionEvents.Remove("E_VideoAward");
        AttentionEvents.Remove("E_HasVideoInGift");
        AttentionEvents.Remove("E_UpdataCions");
        AttentionEvents.Remove("E_AchieveTips");
        AttentionEvents.Remove("E_ShowMapIndex");
        AttentionEvents.Remove("E_ShowCarIndex");
    }

    // 处理事件
    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_EnterScene":
                SceneArgs arg = (SceneArgs)data;
                // Only scene 1 reacts. BackScene, which Pause.Exit sets to Upgrade or Level,
                // chooses the panel to reopen, and unknown values fall through to level select.
                if (arg.SceneIndex == 1)
                {
                    Game.Instance.Sound.PlayMusic("bg_music1");

                    switch(PlayerPrefs.GetString("BackScene"))
                    {
                        case "Upgrade":
                            SendEvent("E_UIUpgrade");
                            break;
                        case "Level":
                            SendEvent("E_UILevelSelect");
                            break;
                        case "Car":
                            SendEvent("E_UICarSelect");
                            break;
                        case "Map":
                            SendEvent("E_UIMapSelect");
                            break;
                        default:
                            SendEvent("E_UILevelSelect");
                            break;
                    }

                    // Resetting to 0 makes the next entry open level select unless BackScene is
                    // set again.
                    PlayerPrefs.SetString("BackScene", "0");

                    if (Saver.GetSignIsTime() == "true")
                    {
                        SendEvent("E_UISign");
                    }

                    videoAwardTXT.text = 20.ToString();
                }
                break;

            case "E_HasVideoInGift":        //看有没有免费奖励
                // Reveals the free-reward button when a gift video is reported available.
                btn_freeCions.SetActive(true);
                break;

            case "E_VideoAward":         //广告奖励
                ResultVideo();
                break;

            case "E_UpdataCions":		      //更新金币钻石
                CoinsTXT.text = Saver.scienceNum(Saver.GetGolds());
                DiamsTXT.text = Saver.scienceNum(Saver.GetDiams());

                break;
            case "E_AchieveTips":           //成就动态提示
                tips.SetActive(Saver.AchieveTips());
                break;
            case "E_ShowMapIndex":              //更新对应地图显示
                // data must be a boxed int here, since any other type makes the unboxing cast
                // throw.
                int index = (int)data;
                img_mapIcon.overrideSprite = Resources.Load("Res/Level/lvl_item_" + index, typeof(Sprite)) as Sprite;
                break;
            case "E_ShowCarIndex":              //更新对应车显示
                int carIndex = (int)data;
                img_carIcon.overrideSprite = Resources.Load("Res/CarUI/car" + (carIndex + 1), typeof(Sprite)) as Sprite;
                break;

        }
    }
}
