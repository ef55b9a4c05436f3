/*
 * A persistent overlay that survives scene loads and hides its loading background 0.1 seconds
 * after start. Afterwards, events show or hide that background. It also handles the Android back
 * key with a press-twice-to-quit tip, and it turns video callbacks into revive or award events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class UILoading : View
{
    public GameObject loadingBg;
    public GameObject tips;
    public override string Name
    {
        get { return "V_UILoading"; }
    }


    #region video
    /// <summary>
    /// A finished video is routed by the ShowVideoScnen preference: Main sends the revive event,
    /// and any other value sends the award event.
    /// </summary>
    public void ResultVideo()
    {
        Debug.Log("----------------- shiping bofang wanbi huidiao ");
        if (PlayerPrefs.GetString("ShowVideoScnen") == "Main")//MAIN
        {
            SendEvent("E_VideoRevive");
        }
        else//GIFT CENTER
        {
            SendEvent("E_VideoAward");
        }
    }
    #endregion

    #region
    void Awake()
    {
        // Keeps this overlay and its back-key handling alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Used as a 0/1 flag: at 0 the next back press shows the tip, at 1 it quits.
    /// </summary>
    private float startFadingTimep;
    private bool fading;
    private float time;
    private float fadingSpeed = 1;
    #endregion


    /// <summary>
    /// Events
    /// </summary>
    public void HasVideoInMain()
    {
        SendEvent("E_HasVideoInMain");
    }

    public void HasVideoInGift()
    {
        SendEvent("E_HasVideoInGift");
    }

    void Start()
    {
        StartCoroutine(logo());
    }
    void Update()
    {
        // The first back press shows tips for 3 seconds; a second press within that window quits
        // the application.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            if (startFadingTimep == 0)
            {
                tips.SetActive(true);
                startFadingTimep++;
                fading = true;
            }
            else
            {
                tips.SetActive(false);
                startFadingTimep = 0;
                time = 0;
                fading = false;
                Application.Quit();
            }

        }

        if (fading)
        {
            // Scaled Time.deltaTime does not advance while Time.timeScale is 0, so the tip then
            // stays until the next back press.
            time += Time.deltaTime;
            if (time >= 3f)
            {
                tips.SetActive(false);
                startFadingTimep = 0;
                time = 0;
                fading = false;
            }
        }

    }

    IEnumerator logo()
    {
        // Realtime wait, so the background still hides while Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(0.1f);
        loadingBg.SetActive(false);
       
    }


    #region 事件
    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_OpenLoading");
        AttentionEvents.Add("E_OpenLoadingAdd");

    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_OpenLoading");
        AttentionEvents.Remove("E_OpenLoadingAdd");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            // E_OpenLoading hides the background and E_OpenLoadingAdd shows it.
            case "E_OpenLoading":
                loadingBg.SetActive(false);
                break;
            case "E_OpenLoadingAdd":
                loadingBg.SetActive(true);
                break;

        }
    }
    #endregion
}
