/*
 * Calls UnspawnAll on the shared object pool when a scene is left.
 */
using UnityEngine;

internal class ExitSceneCommand : Controller
{
    public override void Execute(object data)
    {
        Game.Instance.ObjectPool.UnspawnAll();
    }
}
