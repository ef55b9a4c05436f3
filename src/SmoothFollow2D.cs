using UnityEngine;

/// <summary>
/// Camera view: follows the car's body on x and y and keeps its own z.
/// </summary>
public class SmoothFollow2D : View
{
    private Transform target;

    public override string Name
    {
        get { return "V_SmoothFollow"; }
    }

    void LateUpdate()
    {
        if (target != null)
        {
            transform.position = new Vector3(target.position.x, target.position.y, transform.position.z);
        }
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_GetTargetPos");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_GetTargetPos");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_GetTargetPos":
                // data is the car spawned by LevelCanvas; its first child is the body.
                target = ((GameObject)data).transform.GetChild(0);
                break;
        }
    }
}
