/*
 * Holds the game's fixed values in one static class with no state or methods: a base timestamp,
 * reward and ad thresholds, touch and physics tuning numbers, and eleven numeric parameter
 * identifiers. The rest are string names for locally cached data, for modules and views, and for
 * events, so callers share one spelling. Each string's value matches its field name, so two fields
 * can only hold the same string if they share a name. Since all are `const`, the values are copied
 * into calling code when it is compiled.
 */
using UnityEngine;

/// <summary>
/// Static and const-only, so nothing here needs creating or setting up before use.
/// </summary>
public static class Consts
{
    #region Field

    /// <summary>
    /// 基准时间戳，从1970-01-01开始的秒数
    /// </summary>
    public const long initialTime = 1514736000; //2018.1.1  00:00 (UTC+8)

    /// <summary>
    /// 跳跃奖励金币数量
    /// </summary>
    public const int JumpAward = 25;

    /// <summary>
    /// 关卡结束广告间隔次数
    /// </summary>
    public const int IntervalAdsNum = 2;

    /// <summary>
    /// 开始显示插屏广告关卡等级
    /// </summary>
    public const int StartAdsLv = 10;

    /// <summary>
    /// Has no summary of its own; only its value, 5 as a float, is given here.
    /// </summary>
    public const float AngularDrag = 5f;

    /// <summary>
    /// 手指最近点口距离
    /// </summary>
    public const float DotClosedDistance = 0.1f;

    /// <summary>
    /// 手指限制范围口大小
    /// </summary>
    public const float RangeClosedDistance = 0.7f;

    /// <summary>
    /// Numbered 1 through 11 with no gaps or repeats. Nothing here enforces that they stay unique,
    /// so a new parameter should take 12 rather than reuse a number.
    /// </summary>
    public const int massParam = 1;
    public const int wheelFrictionParam = 2;
    public const int wheelBouncinessParam = 3;
    public const int motorPowerParam = 4;
    public const int maxSpeedParam = 5;
    public const int speedUpParam = 6;
    public const int dampingRatioParam = 7;
    public const int frequencyParam = 8;
    public const int rotateForceParam = 9;
    public const int fuelTimeParam = 10;
    public const int centerOfMassParam = 11;

    #endregion

    #region 本地数据缓存Key

    //本地数据缓存Key
    public const string LevelProgress = "LevelProgress"; //关卡进度
    /// <summary>
    /// Keeps map progress under its own key, separate from the level progress key above it.
    /// </summary>
    public const string MapProgress = "MapProgress"; //地图进度
    public const string CarUnlock = "CarUnlock"; //解锁车辆
    public const string SignIn = "SignIn"; //今日是否签到过
    public const string SignIsTime = "SignIsTime"; //今日是否过12点
    /// <summary>
    /// This key and the next share one comment but hold different strings, so they keep two
    /// separate records.
    /// </summary>
    public const string GetAchieveProgress = "GetAchieveProgress"; //成就领取记录
    public const string GetAchieveLvProgress = "GetAchieveLvProgress"; //成就领取记录
    public const string FixedUndateTime = "FixedUndateTime"; //5分钟补差修正时间
    //选择关卡相机定位
    public const string MapSelect = "MapSelect";
    /// <summary>
    /// Paired with MapSelect above as the second of the two keys for camera placement on the
    /// selection screens.
    /// </summary>
    public const string LevelSelect = "LevelSelect";
    //选择车辆
    public const string CarSelect = "CarSelect";
    //选择关卡累积的星星个数
    public const string LevelPassStarNum = "LevelPassStarNum";
    //当前解锁的关卡总星星数
    public const string LevelPassAllStarNum = "LevelPassAllStarNum";
    //记录在选择车辆界面用户显示的车量
    public const string CurrentShowCar = "CurrentShowCar";
    //记录当前选择的地图
    public const string CurrentShowMap = "CurrentShowMap";
    /// <summary>
    /// Has no comment; the key string is simply its field name.
    /// </summary>
    public const string GameDays = "GameDays";

    //声音
    public const string SoundVolume = "SoundVolume";
    public const string SoundMusic = "SoundMusic";
    /// <summary>
    /// This key and the three below are separate per-part entries, so each part's level is stored
    /// and read on its own.
    /// </summary>
    public const string EngineLv = "EngineLv";
    public const string FuelLv = "FuelLv";
    public const string SuspensionLv = "SuspensionLv";
    public const string WheelLv = "WheelLv";

    //头模
    public const string AngerFace = "AngerFace";
    /// <summary>
    /// Each face has its own key string, alongside AngerFace above.
    /// </summary>
    public const string CoolFace = "CoolFace";
    public const string DieFace = "DieFace";

    //玩家数据
    public const string Golds = "Golds"; //金币
    /// <summary>
    /// Diamonds are kept under a key separate from gold, so the two currencies never overwrite each
    /// other.
    /// </summary>
    public const string Diams = "Diams"; //钻石

    #endregion

    #region 模块常量

    //模块常量
    public const string M_GameModel = "M_GameModel"; //游戏模块
    public const string M_LevelModel = "M_LevelModel"; //关卡模块

    /// <summary>
    /// Each view name starts with V_, so even where it shares a suffix with an event, such as
    /// V_UIWin and E_UIWin, the two strings differ.
    /// </summary>
    public const string V_Start = "V_Start"; //开始界面
    public const string V_MenuTools = "V_MenuTools"; //菜单工具
    public const string V_MapSelect = "V_MapSelect"; //地图选择
    public const string V_LevelSelect = "V_LevelSelect"; //关卡选择
    public const string V_UICarSelect = "V_UICarSelect"; //汽车挑选
    public const string V_UIUpgrade = "V_UIUpgrade"; //升级
    public const string V_UIShop = "V_UIShop"; //商店
    /// <summary>
    /// The string is its field name, spelling included; code that looks the view up must use
    /// exactly this text.
    /// </summary>
    public const string V_GameManader = "V_GameManader"; //游戏界面视图
    public const string V_Pause = "V_Pause"; //暂停界面
    public const string V_UIWin = "V_UIWin"; //胜利界面
    public const string V_UILost = "V_UILost"; //失败界面
    public const string V_UISign = "V_UISign"; //签到界面
    public const string V_UIAchievement = "V_UIAchievement"; //成就界面
    public const string V_UILoading = "V_UILoading"; //loading界面
    public const string V_SmoothFollow = "V_SmoothFollow"; //Camear View
    public const string V_ButtonScrollRect = "V_ButtonScrollRect";

    //事件常量
    public const string E_StartUp = "E_StartUp"; //启动
    /// <summary>
    /// Event names start with E_, keeping them apart from the model and view names above.
    /// </summary>
    public const string E_EnterScene = "E_EnterScene"; //进入场景
    public const string E_ExitScene = "E_ExitScene"; //退出场景
    public const string E_StartLevel = "E_StartLevel"; //开始一局关卡
    public const string E_EndLevel = "E_EndLevel"; //退出一局关卡
    public const string E_OpenLoading = "E_OpenLoading"; //进入loading
    public const string E_OpenLoadingAdd = "E_OpenLoadingAdd"; //添加进入loading
    public const string E_UIMapSelect = "E_UIMapSelect"; //挑选界面
    /// <summary>
    /// Shares its comment with its neighbours but is a distinct string, so each selection screen
    /// has its own event.
    /// </summary>
    public const string E_UILevelSelect = "E_UILevelSelect"; //挑选界面
    public const string E_UICarSelect = "E_UICarSelect"; //挑选界面
    public const string E_UIUpgrade = "E_UIUpgrade"; //升级界面
    public const string E_UIShop = "E_UIShop"; //商店界面
    public const string E_Pause = "E_Pause"; //暂停
    public const string E_UIWin = "E_UIWin"; //通关界面
    public const string E_UILost = "E_UILost"; //失败界面
    public const string E_UISign = "E_UISign"; //签到界面
    public const string E_UIAchievement = "E_UIAchievement"; //成就界面
    /// <summary>
    /// Raised to refresh shown currency, as its comment states; the string is its field name.
    /// </summary>
    public const string E_UpdataCions = "E_UpdataCions"; //刷新货币
    public const string E_GetAchieve = "E_GetAchieve"; //刷新成就
    public const string E_AchieveTips = "E_AchieveTips"; //成就提示通知
    public const string E_CloseUI = "E_CloseUI"; //关闭界面
    public const string E_OpenMap = "E_OpenMap"; //打开地图
    public const string E_OpenSelectCar = "E_OpenSelectCar"; //打开选择汽车
    public const string E_OpenUpgrade = "E_OpenUpgrade"; //打开升级
    public const string E_OpenSelectLevel = "E_OpenSelectLevel"; //选择关卡
    public const string E_BuyCarSure = "E_BuyCarSure"; //购买车辆确认
    public const string E_ShowMapIndex = "E_ShowMapIndex"; //切换地图界面
    public const string E_ShowCarIndex = "E_ShowCarIndex"; //切换汽车界面
    public const string E_GameWin = "E_GameWin"; //游戏胜利
    public const string E_GameLost = "E_GameLost"; //游戏失败
    public const string E_AddCoin = "E_AddCoin"; //分数增加
    public const string E_AddFuel = "E_AddFuel"; //添加燃料
    public const string E_JumpAward = "E_JumpAward"; //跳跃奖励
    public const string E_Face = "E_Face"; //表情
    public const string E_UpgradeCar = "E_UpgradeCar"; //升级
    public const string E_GetTargetPos = "E_GetTargetPos"; //获取目標位置

    //广告事件
    public const string E_VideoAward = "E_VideoAward"; //视频奖励
    /// <summary>
    /// The ad events are plain strings in the same E_ style as the game events.
    /// </summary>
    public const string E_VideoRevive = "E_VideoRevive"; //视频复活
    public const string E_HasVideoInMain = "E_HasVideoInMain"; //是否有视频没看过，主界面
    public const string E_HasVideoInGift = "E_HasVideoInGift"; //是否有视频没看过，领奖界面

    #endregion
}
