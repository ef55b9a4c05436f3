/// <summary>
/// 数据表载入工具类
/// </summary>
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds each comma-separated table as a dictionary of rows keyed by the row's first field, each
/// row mapping header names to raw strings; the typed getters below look rows up by
/// index.ToString(), so a table's first column must hold 1, 2, 3 and so on for StaticData's loops
/// to find every row.
/// </summary>
public class DataTools
{
    private const string path = "Assets/HillRacing/Resources/Data/";

    /// <summary>
    /// These five fields are filled by Init and cleared by ReleaseData; each getter reads them
    /// directly, so calling one before Init throws a NullReferenceException.
    /// </summary>
    public static Dictionary<string, Dictionary<string, string>> dataCarInfo = null;

    public static Dictionary<string, Dictionary<string, string>> dataShopInfo = null;

    public static Dictionary<string, Dictionary<string, string>> dataLevelInfo = null;

    public static Dictionary<string, Dictionary<string, string>> dataAchieveInfo = null;

    public static Dictionary<string, Dictionary<string, string>> dataUpgradeInfo = null;

    /// <summary>
    /// 数据初始化
    /// </summary>
    public static void Init()
    {
        //汽车表
        if (dataCarInfo == null)
            dataCarInfo = LoadData(path, "CarInfo");

        //商店表
        if (dataShopInfo == null)
            dataShopInfo = LoadData(path, "ShopInfo");

        //关卡表
        if (dataLevelInfo == null)
            dataLevelInfo = LoadData(path, "LevelInfo");

        //成就表
        if (dataAchieveInfo == null)
            dataAchieveInfo = LoadData(path, "AchievementInfo");

        //升级表
        if (dataUpgradeInfo == null)
            dataUpgradeInfo = LoadData(path, "UpgradeInfo");
    }

    /// <summary>
    /// 数据释放 (备用)
    /// </summary>
    public static void ReleaseData()
    {
        // Setting the tables back to null makes the next Init call load every file again, since
        // Init only loads a table that is still null.
        dataCarInfo = null;
        dataShopInfo = null;
        dataLevelInfo = null;
        dataAchieveInfo = null;
        dataUpgradeInfo = null;
    }

    /// <summary>
    /// 载入数据
    /// </summary>
    /// <param name="sPath"></param>
    /// <param name="sName"></param>
    /// <returns></returns>
    public static Dictionary<string, Dictionary<string, string>> LoadData(string sPath, string sName)
    {
        Dictionary<string, Dictionary<string, string>> Datas = new Dictionary<string, Dictionary<string, string>>();

        string line = string.Empty;

        // The asset is found through Resources.Load at Data/ plus sName, relative to a Resources
        // folder; if it is missing the cast yields null and the next line throws.
        TextAsset t = Resources.Load("Data/" + sName, typeof(TextAsset)) as TextAsset;
        line = t.ToString();

        // Each text line becomes one record, and fields are split on plain commas with no quoting,
        // so a value cannot itself contain a comma.
        string[] res = line.Split('\n');
        string currLine;
        string[] type = null;
        Dictionary<string, string> Data = null;

        for (int i = 0; i < res.Length; i++)
        {
            currLine = res[i];

            // Blank lines and lines shorter than three characters are skipped, which drops a
            // trailing empty line left by a final newline.
            if (currLine == null || currLine == string.Empty || currLine.Length < 3)
                continue;

            // Only the first line of the text is the header; its fields become the column names
            // that key every row dictionary.
            if (i == 0)
            {
                int length = currLine.Split(',').Length;
                type = new string[length];
                for (int j = 0; j < length; j++)
                {
                    // Example: a header line id,name,mass gives type = [id, name, mass].
                    type[j] = currLine.Split(',')[j];
                }
                continue;
            }
            else if (i >= 1)
            {
                // Each later line becomes one row; field j is stored under header name type[j], so
                // a row with more fields than the header throws IndexOutOfRangeException and a row
                // with fewer simply lacks those keys.
                int length = currLine.Split(',').Length;
                Data = new Dictionary<string, string>();
                for (int j = 0; j < length; j++)
                {
                    Data.Add(type[j], currLine.Split(',')[j]);
                }
                // The outer key is the row's first field, so the example row is stored under "2";
                // a repeated first field makes Add throw ArgumentException.
                Datas.Add(currLine.Split(',')[0], Data);
            }
        }

        // A file holding only a header yields an empty dictionary, which makes the list-length
        // getters return 0.
        return Datas;
    }

    //汽车表-------------------------------------------------------------
    //汽车表数量
    public static int GetCarListLength()
    {
        // Counts data rows only, since the header is never added; StaticData loops from 1 to this
        // count inclusive.
        return dataCarInfo.Count;
    }

    //汽车id
    public static int GetCarID(int index)
    {
        // Looks the row up by the decimal string of index, then parses its id column; StaticData
        // keys its own dictionary by this id, not by the index.
        return int.Parse(dataCarInfo[index.ToString()]["id"].ToString());
    }

    //汽车名
    public static string GetCarName(int index)
    {
        // The header text must match this column name exactly; a missing column throws
        // KeyNotFoundException.
        return dataCarInfo[index.ToString()]["名字"].ToString();
    }

    //车身质量
    public static float GetCarMass(int index)
    {
        // float.Parse throws FormatException on an empty or non-numeric cell, so every car row
        // must fill this column.
        return float.Parse(dataCarInfo[index.ToString()]["车身质量"].ToString());
    }

    //车轮摩擦力
    public static float GetWheelFriction(int index)
    {
        return float.Parse(dataCarInfo[index.ToString()]["车轮摩擦力"].ToString());
    }

    //车轮弹力
    public static float GetWheelBounciness(int index)
    {
        return float.Parse(dataCarInfo[index.ToString()]["车轮弹性"].ToString());
    }

    //马达力
    public static float GetMotorPower(int index)
    {
        return float.Parse(dataCarInfo[index.ToString()]["马达功率"].ToString());
    }

    //最大速度
    public static float GetMaxSpeed(int index)
    {
        return float.Parse(dataCarInfo[index.ToString()]["最大速度"].ToString());
    }

    //瞬间提速
    public static float GetSpeedUp(int index)
    {
        return float.Parse(dataCarInfo[index.ToString()]["瞬间提速"].ToString());
    }

    //伸缩阻尼
    public static float GetDampingRatio(int index)
    {
        return float.Parse(dataCarInfo[index.ToString()]["悬挂阻尼"].ToString());
    }

    //伸缩弹性
    public static float GetFrequency(int index)
    {
        return float.Parse(dataCarInfo[index.ToString()]["悬挂频率"].ToString());
    }

    //旋转力
    public static float GetRotateForce(int index)
    {
        return float.Parse(dataCarInfo[index.ToString()]["车身旋转力"].ToString());
    }

    //初始油量
    public static float GetFuelTime(int index)
    {
        return float.Parse(dataCarInfo[index.ToString()]["初始油时间"].ToString());
    }

    //车辆星级
    public static int GetCarStar(int index)
    {
        // int.Parse rejects decimals, so a value such as 3.0 in this column throws
        // FormatException.
        return int.Parse(dataCarInfo[index.ToString()]["车辆星级"].ToString());
    }

    //引擎最大等级
    public static int GetEngineMaxLv(int index)
    {
        return int.Parse(dataCarInfo[index.ToString()]["引擎最大等级"].ToString());
    }

    //悬浮最大等级
    public static int GetSuspensionMaxLv(int index)
    {
        return int.Parse(dataCarInfo[index.ToString()]["悬浮最大等级"].ToString());
    }

    //轮胎最大等级
    public static int GetWheelMaxLv(int index)
    {
        return int.Parse(dataCarInfo[index.ToString()]["轮胎最大等级"].ToString());
    }

    //油箱最大等级
    public static int GetFuelMaxLv(int index)
    {
        return int.Parse(dataCarInfo[index.ToString()]["油箱最大等级"].ToString());
    }


    //购买价格
    public static int GetCarPrice(int index)
    {
        return int.Parse(dataCarInfo[index.ToString()]["车辆购买价格"].ToString());
    }

    //升级引擎基础健
    public static int GetUpgradeEngineData(int index)
    {
        return int.Parse(dataCarInfo[index.ToString()]["升级引擎基础数值"].ToString());
    }

    //升级悬浮基础健
    public static int GetUpgradeSuspensionData(int index)
    {
        return int.Parse(dataCarInfo[index.ToString()]["升级悬浮基础数值"].ToString());
    }

    //升级轮胎基础健
    public static int GetUpgradeWheelData(int index)
    {
        return int.Parse(dataCarInfo[index.ToString()]["升级轮胎基础数值"].ToString());
    }

    //升级油箱基础健
    public static int GetUpgradeFuelData(int index)
    {
        return int.Parse(dataCarInfo[index.ToString()]["升级油箱基础数值"].ToString());
    }

    //车辆介绍
    public static string GetCarInfo(int index)
    {
        // A comma inside the description would split it into an extra field during LoadData, which
        // throws there.
        return dataCarInfo[index.ToString()]["汽车介绍"].ToString();
    }

    //商店表-------------------------------------------------------------

    //数量
    public static int GetShopListLength()
    {
        // Counts shop rows; StaticData reads rows 1 through this count.
        return dataShopInfo.Count;
    }

    //商店id
    public static int GetShopID(int index)
    {
        return int.Parse(dataShopInfo[index.ToString()]["id"].ToString());
    }

    //购买金币数量
    public static float GetBuyGoldsNum(int index)
    {
        return float.Parse(dataShopInfo[index.ToString()]["购买金币数量"].ToString());
    }

    //额外金币数量
    public static float GetFreeGoldsNum(int index)
    {
        return float.Parse(dataShopInfo[index.ToString()]["额外赠送金币"].ToString());
    }

    //金币价格
    public static int GetBuyGoldsPrice(int index)
    {
        // The header must use the same full-width parentheses as this key, or the lookup throws
        // KeyNotFoundException.
        return int.Parse(dataShopInfo[index.ToString()]["购买金币价格（钻石）"].ToString());
    }

    //买钻石数量
    public static int GetBuyDiamsNum(int index)
    {
        return int.Parse(dataShopInfo[index.ToString()]["购买钻石数量"].ToString());
    }

    //额外钻石数量
    public static int GetFreeDiamsNum(int index)
    {
        return int.Parse(dataShopInfo[index.ToString()]["额外赠送钻石"].ToString());
    }

    //钻石价格
    public static int GetBuyDiamsPrice(int index)
    {
        // Same exact-match rule as the gold price column, full-width parentheses included.
        return int.Parse(dataShopInfo[index.ToString()]["购买钻石价格（RMB）"].ToString());
    }


    //关卡表-------------------------------------------------------------

    //数量
    public static int GetLevelListLength()
    {
        // Counts level rows, read by StaticData as indices 1 to this count.
        return dataLevelInfo.Count;
    }

    //id
    public static int GetLevelID(int index)
    {
        return int.Parse(dataLevelInfo[index.ToString()]["id"].ToString());
    }

    //一星通关时间
    public static int GetLevelOneStarTime(int index)
    {
        // Star times are parsed as whole numbers; a fractional value in the table throws
        // FormatException.
        return int.Parse(dataLevelInfo[index.ToString()]["一星通关时间"].ToString());
    }

    //二星通关时间
    public static int GetLevelTowStarTime(int index)
    {
        return int.Parse(dataLevelInfo[index.ToString()]["二星通关时间"].ToString());
    }

    //三星通关时间
    public static int GetLevelShreeStarTime(int index)
    {
        return int.Parse(dataLevelInfo[index.ToString()]["三星通关时间"].ToString());
    }

    //通关长度
    public static int GetLevelLength(int index)
    {
        return int.Parse(dataLevelInfo[index.ToString()]["关卡长度"].ToString());
    }

    //钻石奖励
    public static int GetAwardGem(int index)
    {
        return int.Parse(dataLevelInfo[index.ToString()]["通关钻石奖励"].ToString());
    }

    //成就表-------------------------------------------------------------
    //数量
    public static int GetAchieveListLength()
    {
        // Counts achievement rows; this table is loaded from the AchievementInfo asset.
        return dataAchieveInfo.Count;
    }

    //成就id
    public static int GetAchieveID(int index)
    {
        return int.Parse(dataAchieveInfo[index.ToString()]["id"].ToString());
    }

    //成就名
    public static string GetchieveName(int index)
    {
        return dataAchieveInfo[index.ToString()]["成就名称"].ToString();
    }

    //成就条件
    public static string GetchieveGoal(int index)
    {
        // Condition and award are kept as raw strings; no parsing happens here.
        return dataAchieveInfo[index.ToString()]["条件"].ToString();
    }

    //成就奖励
    public static string GetchieveAward(int index)
    {
        return dataAchieveInfo[index.ToString()]["奖励"].ToString();
    }

    //成就说明
    public static string GetchieveInfo(int index)
    {
        return dataAchieveInfo[index.ToString()]["说明"].ToString();
    }

    //引擎升级表-------------------------------------------------------------

    //数量
    public static int GetUpgradeListLength()
    {
        // Counts upgrade rows, read by StaticData as indices 1 to this count.
        return dataUpgradeInfo.Count;
    }

    //引擎升级id
    public static int GetUpgradeID(int index)
    {
        return int.Parse(dataUpgradeInfo[index.ToString()]["id"].ToString());
    }

    //升级提升参数
    public static float GetUpgradeParameter(int index)
    {
        // Example: GetUpgradeParameter(2) reads the row whose first field is "2" and parses its
        // 升级提升参数 cell as a float.
        return float.Parse(dataUpgradeInfo[index.ToString()]["升级提升参数"].ToString());
    }
}
