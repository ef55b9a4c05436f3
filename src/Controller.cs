/// <summary>
/// 控制器基类
/// </summary>
public abstract class Controller
{
    /// <summary>
    /// MVC.SendEvent creates a new instance for every matching event and calls this once, so state
    /// kept in fields does not carry between events.
    /// </summary>
    public abstract void Execute(object data);

    protected Controller()
    {

    }

    /// <summary>
    /// Returns the first registered model of type T, or null if none matches.
    /// </summary>
    protected T GetModel<T>() where T : Model
    {
        return MVC.GetModel<T>();
    }

    protected T GetView<T>() where T : View
    {
        return MVC.GetView<T>();
    }

    protected void RegisterModel(Model model)
    {
        MVC.RegisterModel(model);
    }

    protected void RegisterView(View view)
    {
        MVC.RegisterView(view);
    }

    protected void RegisterController(string eventName, System.Type controllerType)
    {
        MVC.RegisterController(eventName, controllerType);
    }
}
