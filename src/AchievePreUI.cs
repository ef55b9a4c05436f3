/*
 * Fills one achievement row from the static AchieveInfo entry found at the achievement index plus
 * one. The goal and award strings are split on '_' into per-tier lists, and LvProgress selects the
 * current tier. The claim button is enabled only when Progress reaches that tier's goal, and a
 * click sends E_GetAchieve with the unshifted index.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AchievePreUI : MonoBehaviour
{
    public Image[] cups;
    public Text txt_name;
    public Text txt_info;
    public Text txt_num;
    public GameObject btn_get;
    public GameObject img_diams;
    public Text txt_btnGet;

    private Achieve m_Achieve;

    public void Init(Achieve Achieve)
    {
        m_Achieve = Achieve;
        int i = m_Achieve.achieveIndex;
        string achieveGoal = Singleton<Game>.Instance.StaticData.AchieveInfo[i + 1].goal;
        string[] goal = achieveGoal.Split('_');
        string currencyStr = Singleton<Game>.Instance.StaticData.AchieveInfo[i + 1].award;
        string[] award = currencyStr.Split('_');

        // One cup per goal tier: cups below LvProgress get img_3 and the rest get img_2. For goal
        // "10_50_100" with LvProgress 1, cups[0] is img_3 and cups[1] and cups[2] are img_2, so
        // cups needs at least as many images as there are tiers.
        for (int j = 0; j < goal.Length; j++)
        {
            if (m_Achieve.LvProgress > j)
            {
                cups[j].overrideSprite = Resources.Load("Res/AchievementUI/img_3", typeof(Sprite)) as Sprite;
            }
            else
            {
                cups[j].overrideSprite = Resources.Load("Res/AchievementUI/img_2", typeof(Sprite)) as Sprite;
            }
        }

        txt_name.text = Singleton<Game>.Instance.StaticData.AchieveInfo[i + 1].name;
        btn_get.GetComponent<Button>().enabled = false;
        btn_get.GetComponent<Image>().overrideSprite = Resources.Load("Res/AchievementUI/bt_diban", typeof(Sprite)) as Sprite;
        if (m_Achieve.LvProgress < 3)
        {
            // The info entry is a format string whose first placeholder receives "Progress/goal".
            // Progress 30 at tier 1 of "10_50_100" gives "30/50", and the button stays disabled
            // because 30 < 50.
            txt_info.text = string.Format(Singleton<Game>.Instance.StaticData.AchieveInfo[i + 1].info, m_Achieve.Progress + "/" + goal[m_Achieve.LvProgress]);
            txt_num.text = "<color=#FFFFFFFF>+ </color>" + award[m_Achieve.LvProgress].ToString();
            txt_btnGet.text = "GET";
            if (m_Achieve.Progress >= int.Parse(goal[m_Achieve.LvProgress]))
            {
                btn_get.GetComponent<Button>().enabled = true;
                btn_get.GetComponent<Image>().overrideSprite = Resources.Load("Res/AchievementUI/bt_ling", typeof(Sprite)) as Sprite;
                // Clearing the listeners first means a repeated Init leaves a single handler. The
                // lambda captures i, the index without the +1 used for the static lookup.
                btn_get.GetComponent<Button>().onClick.RemoveAllListeners();
                btn_get.GetComponent<Button>().onClick.AddListener(() =>
                {
                    MVC.SendEvent("E_GetAchieve", i);
                });
            }
        }
        else
        {
            txt_info.text = "Congratulations, the achievement is complete!";
            txt_btnGet.text = "Done";
            img_diams.SetActive(false);
            txt_num.text = string.Empty;
        }
    }
}
