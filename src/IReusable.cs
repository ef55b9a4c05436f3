/*
 * Contract for objects notified when spawned and when unspawned.
 */
using UnityEngine;
using UnityEngine.EventSystems;

//回调接口
public interface IReusable
{
    void OnSpawn();
    void OnUnspawn();
}
