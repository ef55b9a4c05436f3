using UnityEngine;
using UnityEngine.UI;

public class StartUI : MonoBehaviour
{

    /// <summary>
    /// Scene 1 is the selection scene.
    /// </summary>
    public void GotoSelect()
    {
        Game.Instance.Sound.PlayEffect("button");
        Game.Instance.LoadScene(1);
    }
}
