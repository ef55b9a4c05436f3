/*
 * Base for scene views: MVC calls RegisterEvents when a view is registered, then HandleEvent for
 * every event listed in AttentionEvents.
 */
using System.Collections.Generic;
using UnityEngine;


public abstract class View : MonoBehaviour
{
    public abstract string Name { get; }

    public abstract void HandleEvent(string eventName, object data);

    /// <summary>
    /// Only event names listed here reach HandleEvent.
    /// </summary>
    [HideInInspector]
    public List<string> AttentionEvents = new List<string>();

    protected View()
    {

    }

    public virtual void RegisterEvents()
    {

    }

    public virtual void UnRegisterEvents()
    {

    }

    protected T GetModel<T>() where T : Model
    {
        return MVC.GetModel<T>();
    }

    protected void SendEvent(string eventName, object data = null)
    {
        MVC.SendEvent(eventName, data);
    }
}
