/// <summary>
/// 对象重用基类，动态对象的基类首先要继承这个类
/// </summary>

using UnityEngine;

/// <summary>
/// Subclasses must supply both hooks; a reused object keeps state from its last use unless OnSpawn
/// sets it.
/// </summary>
public abstract class ReusbleObject : MonoBehaviour, IReusable
{
    /// <summary>
    /// 从重用池取出时调用
    /// </summary>
    public abstract void OnSpawn();

    /// <summary>
    /// 放入重用池时调用
    /// </summary>
    public abstract void OnUnspawn();
}
