/*
 * Builds typed lookup tables from the raw string tables at scene start: Awake registers the
 * singleton, has DataTools load every file, then converts each table into a dictionary of record
 * objects keyed by its id column. Each Init method reads rows 1 to the table's count through
 * DataTools' per-column getters, so a row key must exist for every number in that range. The
 * dictionaries are exposed by read-only properties that hand out the live instances.
 */
using System.Collections.Generic;

public class StaticData : Singleton<StaticData>
{
    CarInfo m_CarLock;
    Dictionary<int, CarInfo> m_CarInfo = new Dictionary<int, CarInfo>();
    ShopInfo m_ShopLock;
    Dictionary<int, ShopInfo> m_ShopInfo = new Dictionary<int, ShopInfo>();
    LevelInfo m_LevelLock;
    Dictionary<int, LevelInfo> m_LevelInfo = new Dictionary<int, LevelInfo>();
    AchieveInfo m_AchieveLock;
    Dictionary<int, AchieveInfo> m_AchieveInfo = new Dictionary<int, AchieveInfo>();
    UpgradeInfo m_UpgradeLock;
    Dictionary<int, UpgradeInfo> m_UpgradeInfo = new Dictionary<int, UpgradeInfo>();

    /// <summary>
    /// base.Awake must run first so Instance is set, and DataTools.Init must run before the Init
    /// methods, whose getters read its static tables.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        DataTools.Init();
        InitCarInfo();
        InitShopInfo();
        InitLevelInfo();
        InitAchieveInfo();
        InitUpgradeInfo();
    }

    /// <summary>
    /// 初始化转换
    /// </summary>
    void InitCarInfo()
    {
        int nLength = DataTools.GetCarListLength();
        // Index 0 is skipped, so the loop visits 1 to nLength inclusive; example: three car rows
        // give i = 1, 2, 3, matching keys "1" to "3".
        for (int i = 0; i <= nLength; i++)
        {
            if (i == 0)
                continue;
            // Each getter parses one column; an unparsable cell or a missing column throws here
            // and stops the remaining tables in Awake from being built.
            int carID = DataTools.GetCarID(i);
            string name = DataTools.GetCarName(i);
            float carMass = DataTools.GetCarMass(i);
            float wheelFriction = DataTools.GetWheelFriction(i);
            float wheelBounciness = DataTools.GetWheelBounciness(i);
            float motorPower = DataTools.GetMotorPower(i);
            float maxSpeed = DataTools.GetMaxSpeed(i);
            float speedUp = DataTools.GetSpeedUp(i);
            float dampingRatio = DataTools.GetDampingRatio(i);
            float frequency = DataTools.GetFrequency(i);
            float rotateForce = DataTools.GetRotateForce(i);
            float fuelTime = DataTools.GetFuelTime(i);
            int carStar = DataTools.GetCarStar(i);
            int maxEngineLv = DataTools.GetEngineMaxLv(i);
            int maxSuspensionLv = DataTools.GetSuspensionMaxLv(i);
            int maxWheelLv = DataTools.GetWheelMaxLv(i);
            int maxFuelLv = DataTools.GetFuelMaxLv(i);
            int carPrice = DataTools.GetCarPrice(i);
            int engineData = DataTools.GetUpgradeEngineData(i);
            int suspensionData = DataTools.GetUpgradeSuspensionData(i);
            int wheelData = DataTools.GetUpgradeWheelData(i);
            int fuelData = DataTools.GetUpgradeFuelData(i);
            string carInfo = DataTools.GetCarInfo(i);

            // The dictionary key is the parsed id, not the row index; two rows with the same id
            // make Add throw ArgumentException.
            m_CarInfo.Add(carID, new CarInfo { id = carID, name = name, carMass = carMass, wheelFriction = wheelFriction, wheelBounciness = wheelBounciness, motorPower = motorPower, maxSpeed = maxSpeed, speedUp = speedUp, dampingRatio = dampingRatio, frequency = frequency, rotateForce = rotateForce, fuelTime = fuelTime, carStar = carStar, maxEngineLv = maxEngineLv, maxSuspensionLv = maxSuspensionLv, maxWheelLv = maxWheelLv, maxFuelLv = maxFuelLv, carPrice = carPrice, engineData = engineData, suspensionData = suspensionData, wheelData = wheelData, fuelData = fuelData, carInfo = carInfo });
        }
    }

    /// <summary>
    /// 载入单一汽车信息
    /// </summary>
    public CarInfo GetCarLock()
    {
        return m_CarLock;
    }

    public Dictionary<int, CarInfo> CarInfo
    {
        // Returns the same dictionary this class fills, not a copy, so any change a caller makes
        // is seen by every other reader.
        get { return m_CarInfo; }
    }






    /// 商店---------------------------------------------------------------------------------
    void InitShopInfo()
    {
        int nLength = DataTools.GetShopListLength();
        // Same 1-to-count walk as InitCarInfo, over shop rows.
        for (int i = 0; i <= nLength; i++)
        {
            if (i == 0)
                continue;
            int shopID = DataTools.GetShopID(i);
            float buyGoldsNum = DataTools.GetBuyGoldsNum(i);
            float freeGoldsNum = DataTools.GetFreeGoldsNum(i);
            int buyGoldsPrice = DataTools.GetBuyGoldsPrice(i);
            int buyDiamsNum = DataTools.GetBuyDiamsNum(i);
            int freeDiamsNum = DataTools.GetFreeDiamsNum(i);
            int buyDiamsPrice = DataTools.GetBuyDiamsPrice(i);

            // Keyed by the shop id column; a repeated id throws on Add.
            m_ShopInfo.Add(shopID, new ShopInfo { id = shopID, buyGoldsNum = buyGoldsNum, freeGoldsNum = freeGoldsNum, buyGoldsPrice = buyGoldsPrice, buyDiamsNum = buyDiamsNum, freeDiamsNum = freeDiamsNum, buyDiamsPrice = buyDiamsPrice });
        }
    }

    /// <summary>
    /// 载入单一商店信息
    /// </summary>
    public ShopInfo GetShopLock()
    {
        return m_ShopLock;
    }

    public Dictionary<int, ShopInfo> ShopInfo
    {
        // Live dictionary, shared as with CarInfo.
        get { return m_ShopInfo; }
    }

    /// 关卡--------------------------------------------------------------------------------
    void InitLevelInfo()
    {
        int nLength = DataTools.GetLevelListLength();
        // Level rows are read 1 to count and keyed by id, as for cars.
        for (int i = 0; i <= nLength; i++)
        {
            if (i == 0)
                continue;
            int LvID = DataTools.GetLevelID(i);
            int OneStarTime = DataTools.GetLevelOneStarTime(i);
            int TowStarTime = DataTools.GetLevelTowStarTime(i);
            int ShreeStarTime = DataTools.GetLevelShreeStarTime(i);
            int LvLength = DataTools.GetLevelLength(i);
            int AwardGem = DataTools.GetAwardGem(i);

            // The star times and length are stored exactly as the table holds them; no ordering
            // between one, two and three star times is checked.
            m_LevelInfo.Add(LvID, new LevelInfo { id = LvID, oneStarTime = OneStarTime, towStarTime = TowStarTime, shreeStarTime = ShreeStarTime, levelLength = LvLength, awardGem = AwardGem });
        }
    }

    /// <summary>
    /// 载入单一关卡信息
    /// </summary>
    public LevelInfo GetLevelLock()
    {
        return m_LevelLock;
    }

    public Dictionary<int, LevelInfo> LevelInfo
    {
        get { return m_LevelInfo; }
    }

    //成就----------------------------------------------------------------

    void InitAchieveInfo()
    {
        int nLength = DataTools.GetAchieveListLength();
        // Achievement rows are walked 1 to count like the other tables.
        for (int i = 0; i <= nLength; i++)
        {
            if (i == 0)
                continue;
            int achieveID = DataTools.GetAchieveID(i);
            string achieveName = DataTools.GetchieveName(i);
            string achieveInfo = DataTools.GetchieveInfo(i);
            string achieveGoal = DataTools.GetchieveGoal(i);
            string achieveAward = DataTools.GetchieveAward(i);

            // Name, info, goal and award are copied as raw strings from the table.
            m_AchieveInfo.Add(achieveID, new AchieveInfo { id = achieveID, name = achieveName, info = achieveInfo, goal = achieveGoal, award = achieveAward });
        }
    }

    /// <summary>
    /// 载入单一成就信息
    /// </summary>
    public AchieveInfo GetAchieveLock()
    {
        return m_AchieveLock;
    }

    public Dictionary<int, AchieveInfo> AchieveInfo
    {
        get { return m_AchieveInfo; }
    }

    //升级----------------------------------------------------------------
    void InitUpgradeInfo()
    {
        int nLength = DataTools.GetUpgradeListLength();
        // Upgrade rows follow the same 1-to-count walk.
        for (int i = 0; i <= nLength; i++)
        {
            if (i == 0)
                continue;
            int upgradeID = DataTools.GetUpgradeID(i);
            float Parameter = DataTools.GetUpgradeParameter(i);

            // Keyed by upgrade id; a repeated id throws ArgumentException.
            m_UpgradeInfo.Add(upgradeID, new UpgradeInfo { id = upgradeID, parameter = Parameter});
        }
    }

    /// <summary>
    /// 载入单一升级信息
    /// </summary>
    public UpgradeInfo GetUpgradeLock()
    {
        return m_UpgradeLock;
    }

    public Dictionary<int, UpgradeInfo> UpgradeInfo
    {
        get { return m_UpgradeInfo; }
    }
}
