/*
 * Plain data records for static game tables, one per achievement and one per car. AchievePreUI
 * splits goal and award on '_' into per-tier lists and uses info as a format string. CarInfo's
 * physics fields share names with the CarInfoArgs values that NewCarController applies.
 */
using UnityEngine;
#region 成就类
public class AchieveInfo
{
    public int id;
    public string name;
    public string info;
    public string goal;
    public string award;
}
#endregion
#region 汽车类
public class CarInfo
{
    public int id;
    public string name;
    public float carMass;
    public float wheelFriction;
    public float wheelBounciness;
    public float motorPower;
    public float maxSpeed;
    public float speedUp;
    public float dampingRatio;
    public float frequency;
    public float rotateForce;
    public float fuelTime;
    public int carStar;
    public int maxEngineLv;
    public int maxSuspensionLv;
    public int maxWheelLv;
    public int maxFuelLv;
    public int carPrice;
    public int engineData;
    public int suspensionData;
    public int wheelData;
    public int fuelData;
    public string carInfo;
}
#endregion
