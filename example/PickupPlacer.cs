using UnityEngine;

/// <summary>
/// On the example's terrain prefab: places the level's coins and fuel can from the pool.
/// </summary>
public class PickupPlacer : MonoBehaviour
{
    void Start()
    {
        string[] pickups = { "Coin", "Coin", "Coin", "Fuel" };
        for (int i = 0; i < pickups.Length; i++)
        {
            GameObject pickup = Game.Instance.ObjectPool.Spawn(pickups[i]);
            pickup.transform.SetParent(transform);
            pickup.transform.localPosition = new Vector3(20 * (i + 1), 2, 0);
        }
    }
}
