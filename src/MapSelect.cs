/*
 * Map selection panel that locks and unlocks map entries from saved progress and sends the player
 * on to level or car selection. Show fetches the GameModel, activates the panel and runs MapInfo.
 * MapInfo leaves map 0 open and opens maps up to the saved map progress, playing a one-time unlock
 * animation where none has been recorded. All other maps stay locked. Both click handlers first
 * check the shown car's unlock value, and HandleEvent opens, closes or toggles the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapSelect : View
{

    public GameObject[] ItemType_obj;                   //地图类型
    public GameObject[] Locks;
    public Button btn_play;
    private GameModel m_GameModel;
    private int m_MapIndex;                             //当前地图索引


    //-------------------------方法---------------------

    #region 方法

    public void SelectCurrent(int id)
    {
        // Any unlock value other than 3 for the car on display hides this panel and raises car
        // selection with its purchase prompt instead of going on. OnClickPlay uses the same guard.
        if (Saver.GetCarUnlock(Saver.GetCurrentShowCar()) != 3)
        {
            Hide();
            SendEvent("E_UICarSelect");
            SendEvent("E_BuyCarSure");
            return;
        }

        Game.Instance.Sound.PlayEffect("button");
        // The level select opens on the chosen map.
        SendEvent("E_UILevelSelect", id);
        Hide();
    }

    public void OnClickPlay()
    {
        if (Saver.GetCarUnlock(Saver.GetCurrentShowCar()) != 3)
        {
            Hide();
            SendEvent("E_UICarSelect");
            SendEvent("E_BuyCarSure");
            return;
        }

        Game.Instance.Sound.PlayEffect("button");

        // Unlike SelectCurrent, no map id travels with this event.
        SendEvent("E_OpenSelectLevel");
        Hide();
    }

    #endregion

    public override string Name
    {
        get
        {
            return "V_MapSelect";
        }
    }

    void Start ()
    {
       
    }

    /// <summary>
    /// Unlocks map i in timed steps. After 0.6 s the lock prefab is spawned under the map item, and
    /// 0.2 s later the static lock is hidden. After another 0.6 s the prefab is destroyed, and
    /// after a further 0.2 s the map and play buttons are re-enabled, about 1.6 s in all. Writing 3
    /// to MapLockAnimation+i at the end is what stops MapInfo from replaying it.
    /// </summary>
    IEnumerator LockAnimation(int i)
    {
        yield return new WaitForSeconds(0.6f);

        GameObject lockAnim = Instantiate(Resources.Load("Prefabs/Animation/MapLockAnimation")) as GameObject;
        lockAnim.transform.SetParent(ItemType_obj[i].transform);
        lockAnim.transform.localPosition = new Vector3(0, -24, 0);
        lockAnim.transform.localScale = new Vector3(65, 65, 65);
       
        yield return new WaitForSeconds(0.2f);
        Locks[i].SetActive(false);
        yield return new WaitForSeconds(0.6f);
        Destroy(lockAnim);

        yield return new WaitForSeconds(0.2f);
        ItemType_obj[i].GetComponent<Button>().enabled = true;
        btn_play.enabled = true;

        PlayerPrefs.SetInt("MapLockAnimation" + i, 3);
    }

    private void MapInfo()
    {
       

        // Locks and ItemType_obj must each hold at least MapCount entries. Every entry is first
        // reset to locked with its button off, so a map above the saved progress keeps that state.
        for (int i = 0; i < m_GameModel.MapCount; i++)
        {
            Locks[i].SetActive(true);
            ItemType_obj[i].GetComponent<Button>().enabled = false;
           
            if (i == 0)
            {
                Locks[i].SetActive(false);
                ItemType_obj[i].GetComponent<Button>().enabled = true;
                
            }
            else if (i <= Saver.GetMapProgress())//当前地图
            {
                // With map progress 2, maps 1 and 2 reach this check. A map whose MapLockAnimation
                // key is not yet 3 gets the animation, which unlocks it after the delay.
                if (PlayerPrefs.GetInt("MapLockAnimation" + i, 0) != 3)  //是否播放解锁动画
                {
                    // Play stays off until an unlock coroutine turns it back on at its end.
                    btn_play.enabled = false;
                    int k = i;
                    StartCoroutine(LockAnimation(k));
                }
                else
                {
                    Locks[i].SetActive(false);
                    ItemType_obj[i].GetComponent<Button>().enabled = true;
                }
            }

        }


    }

    public void Show()
    {
        // The model must be fetched before MapInfo, which reads its MapCount.
        m_GameModel = GetModel<GameModel>();
        this.gameObject.SetActive(true);
        MapInfo();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    // 注册事件
    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_UIMapSelect");
        AttentionEvents.Add("E_UpdataCions");
        AttentionEvents.Add("E_CloseUI");
        AttentionEvents.Add("E_OpenMap");
    }

    // 取消事件
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_UIMapSelect");
        AttentionEvents.Remove("E_UpdataCions");
        AttentionEvents.Remove("E_CloseUI");
        AttentionEvents.Remove("E_OpenMap");
    }

    // 处理事件
    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_UIMapSelect":
                // E_UIMapSelect toggles, E_CloseUI only hides and E_OpenMap only shows.
                // MenuTools.OnClickMap sends the last two in a row, which hides an open panel and
                // then shows it again with a fresh MapInfo pass.
                if (this.gameObject.activeSelf)
                {
                    Hide();
                }
                else
                {
                    Show();
                }
                break;
            case "E_CloseUI":
                if (this.gameObject.activeSelf)
                {
                    Hide();
                }
                break;
            case "E_OpenMap":
                if (!this.gameObject.activeSelf)
                {
                    Show();
                }
                break;
            default:
                break;
        }
    }


}
