/*
 * Shows the level-complete panel. Each E_UIWin event toggles it, and showing it first fills in the
 * result from GameModel and the saved data, then sets timeScale to 0. ShowInfo writes to the save
 * data while it displays: it raises the best star count, adds the level's gem award and adds the
 * golds to achievement 5, so every showing pays again. Next, Retry and Exit set timeScale back to
 * 1 before leaving.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level won screen: shows the time, the stars earned by the level's star times, the golds earned
/// and the gem award, which it pays. Time stops while it is shown.
/// </summary>
public class UIWin : View
{
    public override string Name
    {
        get { return "V_UIWin"; }
    }

    private GameModel m_GameModel;

    public Text txt_UsedTime;
    public Image[] stars;
    public Text txt_goidsNum;
    public Text txt_diansNum;

    /// <summary>
    /// 3 stars at or under the three-star time, 2 at or under the two-star time, 1 at or under
    /// the one-star time, else 0.
    /// </summary>
    public static int GetStarNum(LevelInfo info, int time)
    {
        // The thresholds are checked from the fastest down, so the first one met wins. With 30, 45
        // and 60 s, a time of 40 gives 2 and a time of 61 gives 0.
        if (time <= info.shreeStarTime)
            return 3;
        if (time <= info.towStarTime)
            return 2;
        if (time <= info.oneStarTime)
            return 1;
        return 0;
    }

    void ShowInfo()
    {
        m_GameModel = GetModel<GameModel>();
        int id = m_GameModel.PlayLevelIndex;
        // The level info is looked up at PlayLevelIndex + 1, one past the index used for the saved
        // stars below.
        LevelInfo info = Game.Instance.StaticData.LevelInfo[id + 1];

        int starNum = GetStarNum(info, m_GameModel.GameTime);
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].color = i < starNum ? Color.white : Color.gray;
        }
        if (starNum > Saver.GetPassStar(id))
        {
            Saver.SetPassStar(id, starNum);
        }

        txt_UsedTime.text = "Your time :" + m_GameModel.GameTime + "s";
        // The golds earned are the saved total minus the TempGolds pref; for example, 150 − 120
        // gives 30.
        int golds = Saver.GetGolds() - PlayerPrefs.GetInt("TempGolds");
        txt_goidsNum.text = golds.ToString();
        txt_diansNum.text = info.awardGem.ToString();
        Saver.SetDiams(Saver.GetDiams() + info.awardGem);

        //achievement
        Saver.SetAchieveProgress(5, Saver.GetAchieveProgress(5) + golds);
    }

    public void Next()
    {
        Time.timeScale = 1f;
        int next = m_GameModel.PlayLevelIndex + 1;
        // Once next reaches LevelInfo.Count, it returns to scene 1 instead of starting a level.
        if (next >= Game.Instance.StaticData.LevelInfo.Count)
        {
            Game.Instance.LoadScene(1);
            return;
        }
        LevelStartArgs level = new LevelStartArgs();
        level.LevelIndex = next;
        SendEvent("E_StartLevel", level);
    }

    public void Retry()
    {
        Time.timeScale = 1f;
        LevelStartArgs level = new LevelStartArgs();
        level.LevelIndex = m_GameModel.PlayLevelIndex;
        SendEvent("E_StartLevel", level);
    }

    public void Exit()
    {
        Time.timeScale = 1f;
        Game.Instance.LoadScene(1);
    }

    #region
    public void Show()
    {
        ShowInfo();
        Time.timeScale = 0;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        Time.timeScale = 1;
    }
    #endregion

    #region
    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_UIWin");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_UIWin");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_UIWin":
                if (gameObject.activeSelf)
                    Hide();
                else
                    Show();
                break;
        }
    }
    #endregion
}
