/*
 * Pause menu that freezes gameplay by setting Time.timeScale to 0 on Show and back to 1 on Hide,
 * and holds the effect and music toggles. E_Pause drives it. With data Level it also stops or
 * restarts the engine and background music and may show an interstitial ad, while other data just
 * toggles the panel. Retry and Exit restore the time scale before restarting the level or loading
 * scene 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Pause : View
{

    public Toggle volume;
    public Toggle music;

    //-------------------------方法---------------------

    #region 方法

    public void Resume()      //继续
    {
        // Restarts the sounds that pausing from a level stopped. Hide then plays the button effect
        // and restores the time scale.
        Game.Instance.Sound.PlayCarMusic("Engine Sound");
        Game.Instance.Sound.PlayMusic("bg_music2");
        Time.timeScale = 1;
        Hide();

    }

    public void Retry()       //重玩
    {
        // The time scale is reset first because showing the panel set it to 0.
        Time.timeScale = 1;
        GameModel m_GameModel = GetModel<GameModel>();
        LevelStartArgs arg = new LevelStartArgs();
        arg.LevelIndex = m_GameModel.PlayLevelIndex;
        SendEvent("E_StartLevel", arg);
    }

    public void Exit()     //退出到开始界面
    {
        Game.Instance.Sound.StopCarMusic();

        Time.timeScale = 1;

        // Exit returns to Upgrade unless this car's CarLvFull key is 3, in which case it returns
        // to Level. MenuTools reads BackScene when scene 1 is entered.
        if (PlayerPrefs.GetInt("CarLvFull" + Saver.GetSelect("CarSelect"), 0) != 3)
        {
            PlayerPrefs.SetString("BackScene", "Upgrade");
        }
        else
        {
            PlayerPrefs.SetString("BackScene", "Level");
        }

        Game.Instance.LoadScene(1);
    }
    #endregion

    public override string Name
    {
        get
        {
            return "V_Pause";
        }
    }

    void Start()
    {
        // Listeners are attached before isOn is set, so a change of isOn below fires
        // OnValueChanged and applies the saved setting to the volumes at start.
        volume.onValueChanged.AddListener((bool isOn) => { OnValueChanged(isOn, volume.gameObject); });
        music.onValueChanged.AddListener((bool isOn) => { OnValueChanged(isOn, music.gameObject); });

        // The toggles are inverted: a saved switch of true means sound is on, so the toggle is set
        // off.
        if (Saver.GetVolumeSwitch() == "true")
        {
            volume.isOn = false;
        }
        else
        {
            volume.isOn = true;
        }
        if (Saver.GetMusicSwitch() == "true")
        {
            music.isOn = false;
        }
        else
        {
            music.isOn = true;
        }

    }

    /// <summary>
    /// Picks the toggle by its GameObject. A checked volume toggle sets effect and car volume to 0
    /// and saves false, and unchecking restores both to 1. The music toggle does the same for music
    /// volume.
    /// </summary>
    public void OnValueChanged(bool ison,GameObject obj)
    {
        if (obj == volume.gameObject)
        {
            if (ison)
            {
                Saver.SetVolumeSwitch("false");
                Game.Instance.Sound.EffectVolume = 0;
                Game.Instance.Sound.CarVolume = 0;

                Debug.Log("关闭音效");
            }
            else
            {
                Saver.SetVolumeSwitch("true");
                Game.Instance.Sound.EffectVolume = 1;
                Game.Instance.Sound.CarVolume = 1;

                Debug.Log("打开音效");
            }

        }


        if (obj == music.gameObject)
        {
            if (ison)
            {
                Saver.SetMusicSwitch("false");
                Game.Instance.Sound.MusicVolume = 0;
                Debug.Log("关闭音乐");
            }
            else
            {
                Saver.SetMusicSwitch("true");
                Game.Instance.Sound.MusicVolume = 1;
                Debug.Log("打开音乐");
            }
        }
    }

    public void Show()
    {
        Game.Instance.Sound.PlayEffect("button");
        Time.timeScale = 0;
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        Game.Instance.Sound.PlayEffect("button");
        Time.timeScale = 1;
        this.gameObject.SetActive(false);
    }

    // 注册事件
    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_Pause");
    }

    // 取消事件
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_Pause");
    }

    // 处理事件
    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_Pause":
                string str = data.ToString();
                if (str == "Level")
                {
                    if (this.gameObject.activeSelf)
                    {
                        Game.Instance.Sound.PlayCarMusic("Engine Sound");
                        Game.Instance.Sound.PlayMusic("bg_music2");
                        Hide();
                    }
                    else
                    {
                        Game.Instance.Sound.StopCarMusic();
                        Game.Instance.Sound.StopMusic();
                        
                        // PauseNum counts level pauses. The ad shows only when the count before
                        // this pause is odd: 0 gives no ad, 1 gives an ad, 2 gives none, so every
                        // second pause shows one.
                        if (PlayerPrefs.GetInt("PauseNum", 0) % 2 != 0)       //隔一次显示广告
                        {
                            Saver.ShowInterstitialAds("Main");
                        }
                        PlayerPrefs.SetInt("PauseNum", PlayerPrefs.GetInt("PauseNum", 0) + 1);
                        Show();
                    }
                }
                else
                {
                    // Any other data, such as UI from the menu's settings button, toggles the
                    // panel without touching engine or music.
                    if (this.gameObject.activeSelf)
                    {
                        Hide();
                    }
                    else
                    {
                        Show();
                    }
                }

                break;
        }
    }
}
