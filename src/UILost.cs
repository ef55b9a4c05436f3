/*
 * Runs the loss screen. Show fills the time and reward texts, pauses the game with timeScale 0 and
 * hides the banner, and it shows an interstitial on every second loss. Retry and Exit set
 * timeScale back to 1 before restarting the level or loading scene 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class UILost : View
{
    public override string Name
    {
        get { return "V_UILost"; }
    }

    private GameModel m_GameModel;

    public Text txt_UsedTime;
    public Text txt_timeInfo;
    public Text txt_goidsNum;
    public Text txt_diansNum;




    /// <summary>
    /// Retry reads the GameModel cached here, so it relies on Show having run first. Level data is
    /// offset by one, so level 4 reads LevelInfo[5].
    /// </summary>
    void CloseInfo()
    {
        m_GameModel = GetModel<GameModel>();
        int id = m_GameModel.PlayLevelIndex;

        int shreeStar = Singleton<Game>.Instance.StaticData.LevelInfo[id + 1].shreeStarTime;//3 stars 
      

        txt_UsedTime.text = "Your time :" + m_GameModel.GameTime + "s";
        txt_timeInfo.text = "Got 3 stars time :" + shreeStar + "s";
        // Golds earned this run: 1200 held now against 1000 in TempGolds shows 200, and that
        // amount is also added to achievement slot 5.
        int golds = Saver.GetGolds() - PlayerPrefs.GetInt("TempGolds");
        txt_goidsNum.text = golds.ToString();
        txt_diansNum.text = "0";

        //achievement
        Saver.SetAchieveProgress(5, Saver.GetAchieveProgress(5) + golds);
    }


    public void Retry()
    {
        // Show froze time, so it is restored before the restart is sent.
        Time.timeScale = 1f;
        LevelStartArgs level = new LevelStartArgs();
        level.LevelIndex = m_GameModel.PlayLevelIndex;
        SendEvent("E_StartLevel", level);
    }
    public void Exit()
    {
        Time.timeScale = 1f;
        Singleton<Game>.Instance.LoadScene(1);
    }
    #region
    public void Show()
    {
        CloseInfo();
        Time.timeScale = 0;
        Saver.HideBanner();
        gameObject.SetActive(true);
        // LostNum counts earlier losses: counts 0, 1 and 2 give no ad, an ad and no ad, so every
        // second loss shows one.
        if (PlayerPrefs.GetInt("LostNum", 0) % 2 != 0)
        {
            Saver.ShowInterstitialAds("Main");
        }
        PlayerPrefs.SetInt("LostNum", PlayerPrefs.GetInt("LostNum", 0) + 1);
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
        AttentionEvents.Add("E_UILost");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_UILost");
    }

    public override void HandleEvent(string eventName, object data)

    {
        switch (eventName)
        {
            case "E_UILost":
                if (gameObject.activeSelf)
                    Hide();
                else
                    Show();
                break;

        }
    }
    #endregion
}
