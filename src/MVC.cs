/*
 * Routes events through one static registry: models and views are stored by Name, and event names
 * map to controller types. SendEvent first runs a freshly created controller for the event, then
 * hands the event to each registered view that lists it in AttentionEvents.
 */
using System;
using System.Collections.Generic;

public static class MVC
{

    public static Dictionary<string, Model> Models = new Dictionary<string, Model>();

    public static Dictionary<string, View> Views = new Dictionary<string, View>();

    public static Dictionary<string, Type> CommandMap = new Dictionary<string, Type>();

    public static void RegisterModel(Model model)
    {
        Models[model.Name] = model;
    }

    public static void RegisterView(View view)
    {
        // Removing first lets a view replace an earlier one with the same Name; RegisterEvents
        // runs before storing, so AttentionEvents is filled before the view can receive events.
        if (Views.ContainsKey(view.Name))
        {
            Views.Remove(view.Name);
        }

        view.RegisterEvents();
        Views[view.Name] = view;
    }

    public static void RegisterController(string eventName, Type controllerType)
    {
        CommandMap[eventName] = controllerType;
    }

    /// <summary>
    /// Scans in dictionary order and returns the first model assignable to T, or null if none
    /// matches.
    /// </summary>
    public static T GetModel<T>() where T : Model
    {
        foreach (var item in Models.Values)
        {
            if (item is T)
            {
                return item as T;
            }
        }
        return default(T);
    }

    public static T GetView<T>() where T : View
    {
        foreach (var item in Views.Values)
        {
            if (item is T)
            {
                return item as T;
            }
        }
        return default(T);
    }

    public static void SendEvent(string eventName, object data = null)
    {
        if (CommandMap.ContainsKey(eventName))
        {
            Type type = CommandMap[eventName];
            // Activator.CreateInstance needs a public parameterless constructor on the registered
            // type; a type that is not a Controller leaves ctr null and the next call throws.
            Controller ctr = Activator.CreateInstance(type) as Controller;
            ctr.Execute(data);
        }

        foreach (var item in Views.Values)
        {
            if (item.AttentionEvents.Contains(eventName))
            {
                item.HandleEvent(eventName, data);
            }
        }
    }
}
