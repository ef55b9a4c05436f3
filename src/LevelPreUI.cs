/*
 * Binds one button in a level-select list. DataBind fills the label, lock overlay, star colours
 * and click handler from a LevelPre, and SelectCurrent turns a click into an E_StartLevel event.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelPreUI : MonoBehaviour
{
    private LevelPre m_LevelPre;
    public Text txt_Lv;
    public GameObject Lock;
    public Image[] star;
    /// <summary>
    /// Shows the level number one-based. Locked levels disable the button, and unlocked ones colour
    /// their stars from PassStarNum and start their level on a click.
    /// </summary>
    public void DataBind(LevelPre levelPre)
    {
        m_LevelPre = levelPre;

        // LevelID is zero-based, so level 0 is shown as "1".
        txt_Lv.text = (m_LevelPre.LevelID + 1).ToString();
        Lock.gameObject.SetActive(m_LevelPre.IsLocked);
        if (!m_LevelPre.IsLocked)
        {
            // White marks an earned star and gray an unearned one. Cases 1 to 3 index star[0] to
            // star[2] directly, and a PassStarNum outside 0-3 leaves the colours as they were.
            switch (m_LevelPre.PassStarNum)
            {
                case 0:
                    for (int i = 0; i < star.Length; i++)
                    {
                        star[i].color = Color.gray;
                    }
                    break;
                case 1:
                    star[0].color = Color.white;
                    star[1].color = Color.gray;
                    star[2].color = Color.gray;
                    break;
                case 2:
                    star[0].color = Color.white;
                    star[1].color = Color.white;
                    star[2].color = Color.gray;
                    break;
                case 3:
                    star[0].color = Color.white;
                    star[1].color = Color.white;
                    star[2].color = Color.white;
                    break;
            }
            gameObject.GetComponent<Button>().enabled = true;
            // The lambda reads the m_LevelPre field at click time, so a click starts whichever
            // level was bound last.
            gameObject.GetComponent<Button>().onClick.AddListener(() => SelectCurrent(m_LevelPre.LevelID));
        }
        else
        {
            gameObject.GetComponent<Button>().enabled = false;
        }
    }

    //跳转关卡
    public void SelectCurrent(int id)
    {
        Debug.Log("----------------Start Game  :" + id);
        // Plays the button sound, then wraps the zero-based id in LevelStartArgs for the
        // E_StartLevel listeners.
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        LevelStartArgs e = new LevelStartArgs()
        {
            LevelIndex = id,
        };
        MVC.SendEvent("E_StartLevel", e);
    }
}
