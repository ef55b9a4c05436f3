/// <summary>
/// 程序入口基类 
/// </summary>
using UnityEngine;

/// <summary>
/// Combines the scene singleton with MVC helpers, so the program's entry object can map event names
/// to controller types and raise events.
/// </summary>
public abstract class ApplicationBase<T> : Singleton<T> where T : MonoBehaviour
{
    protected ApplicationBase()
        : base()
    {
    }

    protected void RegisterController(string eventName, System.Type controllerType)
    {
        MVC.RegisterController(eventName, controllerType);
    }

    protected void SendEvent(string eventName, object data = null)
    {
        MVC.SendEvent(eventName, data);
    }
}
