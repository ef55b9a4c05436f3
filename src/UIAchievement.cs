/*
 * Achievement panel that builds one AchievePre item per AchieveInfo entry when shown and destroys
 * them when hidden, hiding the ad banner while it is open. E_UIAchievement toggles the panel.
 * E_GetAchieve pays a claimed reward in diamonds and advances that achievement's level. It then
 * rebuilds the list and asks the menu to refresh its currency labels and achievement tip.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIAchievement : View
{
    public Transform grid;

    public void OnClickBack()
    {
        SendEvent("E_UIAchievement");
    }

    public override string Name
    {
        get
        {
            return "V_UIAchievement";
        }
    }

    /// <summary>
    /// Each item receives its index plus the saved progress and level progress, and is parented
    /// under grid with reset position and scale.
    /// </summary>
    public void LoadingAhcieve()
    {
        for (int i = 0; i < Game.Instance.StaticData.AchieveInfo.Count; i++)
        {
            GameObject achievePre = Instantiate(Resources.Load("Prefabs/OBJ/AchievePre", typeof(GameObject))) as GameObject;

            Achieve achieve = new Achieve();

            achieve.achieveIndex = i;
            achieve.Progress = Saver.GetAchieveProgress(i);
            achieve.LvProgress = Saver.GetAchieveLvProgress(i);

            achievePre.GetComponent<AchievePreUI>().Init(achieve);

            achievePre.transform.SetParent(grid);
            achievePre.transform.localPosition = Vector2.zero;
            achievePre.transform.localScale = Vector2.one;
        }
    }

    private void RemoveAllItems()
    {
        // Destroy is deferred to the end of the frame, so childCount stays fixed during the loop
        // and every child is reached. For that frame the old items still sit beside any rebuilt
        // ones.
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            Destroy(grid.transform.GetChild(i).gameObject);
        }
    }

    public void Show()
    {
        Saver.HideBanner();
        LoadingAhcieve();
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
        RemoveAllItems();
        Saver.ShowBanner();
    }



    // 注册事件
    public override void RegisterEvents()
    {
       
        AttentionEvents.Add("E_UIAchievement");
        AttentionEvents.Add("E_GetAchieve");
    }

    // 取消事件
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_UIAchievement");
        AttentionEvents.Remove("E_GetAchieve");
    }

    // 处理事件
    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_UIAchievement":
                Game.Instance.Sound.PlayEffect("button");
                if (this.gameObject.activeSelf)
                {
                    Hide();
                }
                else
                {
                    Show();
                }
                break;
            case "E_GetAchieve":	   //领取奖杯
                Game.Instance.Sound.PlayEffect("button");
				
                int achieveIndex = (int)data;
                // The award string is read at achieveIndex + 1 and split on '_', and the saved
                // level progress picks the part. With 10_20_50 and level 1, the reward is 20
                // diamonds and the level becomes 2. The level must stay below the number of parts
                // or the array index throws.
                string[] str = Game.Instance.StaticData.AchieveInfo[achieveIndex + 1].award.Split('_');
                GameObject getAni = Instantiate(Resources.Load("Prefabs/Animation/GetAnimation")) as GameObject;
                GetAnimationArgs arg = new GetAnimationArgs();
                arg.img_coins = Resources.Load("Res/ShopUI/shop_gem_0", typeof(Sprite)) as Sprite;
                arg.num = str[Saver.GetAchieveLvProgress(achieveIndex)];
                getAni.GetComponent<GetAnimation>().Init(arg);
                getAni.transform.SetParent(this.gameObject.transform);
                getAni.transform.localPosition = Vector3.zero;
                getAni.transform.localScale = Vector3.one;
                Destroy(getAni, 1.5f);

                Saver.SetDiams(Saver.GetDiams() + int.Parse(str[Saver.GetAchieveLvProgress(achieveIndex)]));
                Saver.SetAchieveLvProgress(achieveIndex, Saver.GetAchieveLvProgress(achieveIndex) + 1);
                // The list is rebuilt so each item shows its new level.
                RemoveAllItems();
                LoadingAhcieve();

                SendEvent("E_UpdataCions");

                SendEvent("E_AchieveTips");

                Debug.Log("Is get Achievement :" + achieveIndex);

                break;
        }
    }
}
