/// <summary>
/// Base for data models, registered with MVC under Name and able to raise events.
/// </summary>
public abstract class Model
{
    public abstract string Name { get; }

    protected Model()
    {

    }

    protected void SendEvent(string eventName, object data = null)
    {
        MVC.SendEvent(eventName, data);
    }
}
