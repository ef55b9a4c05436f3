using UnityEngine;

/// <summary>
/// Physics settings of one car; every field is 0 until set.
/// </summary>
public class CarInfoArgs
{
	public float carMass;

	//在地面上的抓取力
	public float wheelFriction;

	//车轮接触时的弹力
	public float wheelBounciness;

	//引擎
	public float motorPower;

	//最大速度
	public float maxSpeed;

	public float speedUp;

	//悬挂阻尼器
	public float dampingRatio;

	//悬挂频率   地面越不平扥  悬挂值越小
	public float frequency;

	//车身翻转能力
	public float rotateForce;

	//重心位置  调节悬挂X值
	public float centerOfMass;
}
