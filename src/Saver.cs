/*
 * Reads and writes the saved game through PlayerPrefs, and each getter returns a fixed default
 * when its key was never written. Per-item values append the item's number to the Consts key, so
 * each car, level or achievement has its own key. A few methods derive game rules from saved
 * values and from the StaticData tables of Game.Instance, and the ad methods forward to Ads.
 */
using System;
using System.Globalization;
using UnityEngine;
using GA;

/// <summary>
/// 本地存档: the saved game on PlayerPrefs under the keys of Consts (a per-car, per-level or
/// per-achievement key ends with its number), the rules built on it, and the ad calls.
/// </summary>
public static class Saver
{
    #region 时间

    public static long GetNowTime()
    {
        // Seconds since the Unix epoch, in UTC.
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    /// <summary>
    /// The time at which the next game day begins; the base time's midnight until a day has turned.
    /// </summary>
    public static string GetUpdateTime()
    {
        // The default is Consts.initialTime as a string, so the base time is returned until
        // SetUpdateTime is called.
        return PlayerPrefs.GetString(Consts.FixedUndateTime, Consts.initialTime.ToString());
    }

    public static void SetUpdateTime(string time)
    {
        PlayerPrefs.SetString(Consts.FixedUndateTime, time);
    }

    public static int GetGameDays()
    {
        return PlayerPrefs.GetInt(Consts.GameDays, 0);
    }

    public static void SetGameDays(int days)
    {
        PlayerPrefs.SetInt(Consts.GameDays, days);
    }

    public static int GetSignIn()
    {
        // A fresh save starts with no game days and no sign-in day.
        return PlayerPrefs.GetInt(Consts.SignIn, 0);
    }

    public static void SetSignIn(int day)
    {
        PlayerPrefs.SetInt(Consts.SignIn, day);
    }

    public static string GetSignIsTime()
    {
        // Flags here are stored as the strings "true" and "false", not as ints.
        return PlayerPrefs.GetString(Consts.SignIsTime, "false");
    }

    public static void SetSignIsTime(string value)
    {
        PlayerPrefs.SetString(Consts.SignIsTime, value);
    }

    #endregion

    #region 货币

    public static int GetGolds()
    {
        return PlayerPrefs.GetInt(Consts.Golds, 0);
    }

    public static void SetGolds(int golds)
    {
        PlayerPrefs.SetInt(Consts.Golds, golds);
    }

    public static int GetDiams()
    {
        return PlayerPrefs.GetInt(Consts.Diams, 0);
    }

    public static void SetDiams(int diams)
    {
        PlayerPrefs.SetInt(Consts.Diams, diams);
    }

    #endregion

    #region 进度

    /// <summary>
    /// The highest level cleared, -1 before any.
    /// </summary>
    public static int GetLevelProgress()
    {
        // The default of -1 tells a fresh save apart from one where level 0 is cleared.
        return PlayerPrefs.GetInt(Consts.LevelProgress, -1);
    }

    public static void SetLevelProgress(int level)
    {
        PlayerPrefs.SetInt(Consts.LevelProgress, level);
    }

    public static int GetMapProgress()
    {
        // ButtonScrollRect takes its starting map index from this value.
        return PlayerPrefs.GetInt(Consts.MapProgress, 0);
    }

    public static void SetMapProgress(int map)
    {
        PlayerPrefs.SetInt(Consts.MapProgress, map);
    }

    public static int GetPassStar(int level)
    {
        // Level 12 reads the key LevelPassStarNum followed by "12", and an unplayed level gives 0
        // stars.
        return PlayerPrefs.GetInt(Consts.LevelPassStarNum + level, 0);
    }

    public static void SetPassStar(int level, int stars)
    {
        PlayerPrefs.SetInt(Consts.LevelPassStarNum + level, stars);
    }

    /// <summary>
    /// key is a select key of Consts, such as CarSelect or LevelSelect.
    /// </summary>
    public static int GetSelect(string key)
    {
        // The caller's key is used as given, so the Consts key passed in decides which selection
        // is read.
        return PlayerPrefs.GetInt(key, 0);
    }

    public static void SetSelect(string key, int index)
    {
        PlayerPrefs.SetInt(key, index);
    }

    public static int GetCurrentShowCar()
    {
        // The car scroll list reads this as its current position and writes it on each move.
        return PlayerPrefs.GetInt(Consts.CurrentShowCar, 0);
    }

    public static void SetCurrentShowCar(int car)
    {
        PlayerPrefs.SetInt(Consts.CurrentShowCar, car);
    }

    #endregion

    #region 车辆

    /// <summary>
    /// 3 means owned; car 0 is owned from the start.
    /// </summary>
    public static int GetCarUnlock(int car)
    {
        // Only car 0 defaults to 3, so a fresh save owns that car alone.
        return PlayerPrefs.GetInt(Consts.CarUnlock + car, car == 0 ? 3 : 0);
    }

    public static void SetCarUnlock(int car, int state)
    {
        PlayerPrefs.SetInt(Consts.CarUnlock + car, state);
    }

    public static int GetEngineLv(int car)
    {
        return PlayerPrefs.GetInt(Consts.EngineLv + car, 0);
    }

    public static void SetEngineLv(int car, int level)
    {
        PlayerPrefs.SetInt(Consts.EngineLv + car, level);
    }

    public static int GetFuelLv(int car)
    {
        return PlayerPrefs.GetInt(Consts.FuelLv + car, 0);
    }

    public static void SetFuelLv(int car, int level)
    {
        PlayerPrefs.SetInt(Consts.FuelLv + car, level);
    }

    public static int GetSuspensionLv(int car)
    {
        return PlayerPrefs.GetInt(Consts.SuspensionLv + car, 0);
    }

    public static void SetSuspensionLv(int car, int level)
    {
        PlayerPrefs.SetInt(Consts.SuspensionLv + car, level);
    }

    public static int GetWheelLv(int car)
    {
        return PlayerPrefs.GetInt(Consts.WheelLv + car, 0);
    }

    public static void SetWheelLv(int car, int level)
    {
        PlayerPrefs.SetInt(Consts.WheelLv + car, level);
    }

    /// <summary>
    /// A stat raised by its upgrade row's parameter for each level.
    /// </summary>
    public static float UpgradeFormula(float value, int level, int row)
    {
        // Worked example: value 100, parameter 0.1 and level 3 give 100 + 100 * 0.1 * 3 = 130, and
        // level 0 leaves the value unchanged.
        return value + value * Game.Instance.StaticData.UpgradeInfo[row].parameter * level;
    }

    /// <summary>
    /// The price of the next level of a part.
    /// </summary>
    public static int UpgradePrice(int level, int baseData)
    {
        // The price grows linearly with the level: a base of 200 costs 200 at level 0 and 600 at
        // level 2.
        return baseData * (level + 1);
    }

    #endregion

    #region 成就

    public static int GetAchieveProgress(int index)
    {
        return PlayerPrefs.GetInt(Consts.GetAchieveProgress + index, 0);
    }

    public static void SetAchieveProgress(int index, int progress)
    {
        PlayerPrefs.SetInt(Consts.GetAchieveProgress + index, progress);
    }

    /// <summary>
    /// The tier reached, 0 to 3.
    /// </summary>
    public static int GetAchieveLvProgress(int index)
    {
        return PlayerPrefs.GetInt(Consts.GetAchieveLvProgress + index, 0);
    }

    public static void SetAchieveLvProgress(int index, int tier)
    {
        PlayerPrefs.SetInt(Consts.GetAchieveLvProgress + index, tier);
    }

    /// <summary>
    /// True when some achievement has a tier ready to claim.
    /// </summary>
    public static bool AchieveTips()
    {
        for (int i = 0; i < Game.Instance.StaticData.AchieveInfo.Count; i++)
        {
            int tier = GetAchieveLvProgress(i);
            // Progress keys count from 0, while the achievement table is read at i + 1. The goal
            // holds one threshold per tier separated by '_': with goal "10_50_100", tier 1 and
            // progress 60, 60 >= 50 makes the method return true.
            string[] goal = Game.Instance.StaticData.AchieveInfo[i + 1].goal.Split('_');
            // tier < 3 is tested first, so a finished achievement never reads past its third
            // threshold.
            if (tier < 3 && GetAchieveProgress(i) >= int.Parse(goal[tier]))
            {
                return true;
            }
        }
        return false;
    }

    #endregion

    #region 设置

    public static string GetMusicSwitch()
    {
        return PlayerPrefs.GetString(Consts.SoundMusic, "true");
    }

    public static void SetMusicSwitch(string value)
    {
        PlayerPrefs.SetString(Consts.SoundMusic, value);
    }

    public static string GetVolumeSwitch()
    {
        return PlayerPrefs.GetString(Consts.SoundVolume, "true");
    }

    public static void SetVolumeSwitch(string value)
    {
        PlayerPrefs.SetString(Consts.SoundVolume, value);
    }

    public static string GetIsFirstRun()
    {
        // This key is a literal, not one from Consts.
        return PlayerPrefs.GetString("IsFirstRun", "true");
    }

    public static void SetIsFirstRun(string value)
    {
        PlayerPrefs.SetString("IsFirstRun", value);
    }

    #endregion

    #region 商店

    public static int GetBuyGoldsNum(int index)
    {
        // The shop table is read at index + 1, and the cast drops any fraction.
        return (int)Game.Instance.StaticData.ShopInfo[index + 1].buyGoldsNum;
    }

    public static int GetFreeGoldsNum(int index)
    {
        return (int)Game.Instance.StaticData.ShopInfo[index + 1].freeGoldsNum;
    }

    /// <summary>
    /// Short form of a count: 9999, 12.3K, 4.5M.
    /// </summary>
    public static string scienceNum(int num)
    {
        if (num < 10000)
        {
            // Anything below 10000, negatives included, is printed in full.
            return num.ToString();
        }
        if (num < 1000000)
        {
            // Worked example: 12345 gives floor(123.45) = 123 and then "12.3K"; 999999 gives
            // "999.9K", since the floor rounds down.
            return (Math.Floor(num / 100.0) / 10).ToString("0.0", CultureInfo.InvariantCulture) + "K";
        }
        // 4567890 gives floor(45.6789) = 45 and then "4.5M"; invariant culture keeps '.' as the
        // separator.
        return (Math.Floor(num / 100000.0) / 10).ToString("0.0", CultureInfo.InvariantCulture) + "M";
    }

    #endregion

    #region 广告

    /// <summary>
    /// scene is "Main" (revive) or "Gift" (gems); UILoading.ResultVideo reads it back.
    /// </summary>
    public static void ShowVideo(string scene)
    {
        PlayerPrefs.SetString("ShowVideoScnen", scene);
        Ads.ShowVideo();
    }

    public static void HasVideo(string scene)
    {
        Ads.HasVideo(scene);
    }

    public static void ShowInterstitialAds(string scene)
    {
        Ads.ShowInterstitial(scene);
    }

    public static void ShowBanner()
    {
        Ads.ShowBanner();
    }

    public static void HideBanner()
    {
        Ads.HideBanner();
    }

    #endregion
}
