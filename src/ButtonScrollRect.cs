using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A scroll list moved one item at a time by its Next and Last buttons; the children of the
/// ScrollRect's content are the items. The car list saves the shown car.
/// </summary>
public class ButtonScrollRect : View
{
    public ScrollType Type;
    public ScrollRect scrollRect;
    private int m_MapIndex;

    public override string Name
    {
        get { return "V_ButtonScrollRect"; }
    }

    void Start()
    {
        m_MapIndex = Saver.GetMapProgress();
    }

    public void Next()
    {
        Move(1);
    }

    public void Last()
    {
        Move(-1);
    }

    void Move(int step)
    {
        Game.Instance.Sound.PlayEffect("button");
        int count = scrollRect.content.childCount;
        int index = (Type == ScrollType.Car ? Saver.GetCurrentShowCar() : m_MapIndex) + step;
        if (index < 0 || index >= count)
            return;
        scrollRect.horizontalNormalizedPosition = count > 1 ? (float)index / (count - 1) : 0;
        if (Type == ScrollType.Car)
        {
            Saver.SetCurrentShowCar(index);
            SendEvent("E_ShowCarIndex", index);
        }
        else
        {
            m_MapIndex = index;
            SendEvent("E_ShowMapIndex", index);
        }
    }

    public override void HandleEvent(string eventName, object data)
    {
    }
}
