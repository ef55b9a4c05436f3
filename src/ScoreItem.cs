using UnityEngine;

/// <summary>
/// A pooled pickup: the car entering it sends E_AddCoin with its value, or E_AddFuel, and hands it
/// back to the pool.
/// </summary>
public class ScoreItem : ReusbleObject
{
    public ScoreType Type;
    public int Value;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (Type == ScoreType.Coin)
        {
            MVC.SendEvent("E_AddCoin", Value);
        }
        else
        {
            MVC.SendEvent("E_AddFuel");
        }
        Game.Instance.ObjectPool.Unspawn(gameObject);
    }

    public override void OnSpawn()
    {
        gameObject.SetActive(true);
    }

    public override void OnUnspawn()
    {
        gameObject.SetActive(false);
    }
}
