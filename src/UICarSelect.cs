/*
 * Runs the car-selection screen. CarInfo puts a lock on each car button whose saved unlock state
 * is not 3, and any click on a car acts on the car Saver reports as currently shown. For an
 * unowned car, SelectCurrent, OnClickPlay, BuyCar and E_BuyCarSure open the purchase panel, and
 * BuyCarPlaneInfo fills it from StaticData. BuyCarSrue then charges gems or golds, and GetCar
 * records the purchase, plays a reward animation and reruns CarInfo. Screen changes go out through
 * SendEvent, and HandleEvent opens, closes or toggles the view on incoming events.
 */
using UnityEngine;
using UnityEngine.UI;


public class UICarSelect : View
{
    /// <summary>
    /// Car buttons indexed by car id from 0; CarInfo rewires each one every time the view is shown.
    /// </summary>
    public GameObject[] CarItems;
    /// <summary>
    /// Lock overlays matching CarItems index for index; CarInfo and GetCar both index them by car
    /// id.
    /// </summary>
    public GameObject[] Locks;
    public GameObject Btn_BuyCar;

    //buy Panel item
    public GameObject shopPlane;
    public Image img_CarInfo;
    public Image img_BuyBtn;
    public Text txt_BuyPrice;



    public override string Name
    {
        get { return "V_UICarSelect"; }
    }
    public void OnClickBack()
    {
        Hide();
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        SendEvent("E_UIMapSelect");
    }
    public void SelectCurrent()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        // Unlock state 3 is the only value this code treats as owned; any other value opens the
        // purchase panel instead of moving on.
        int carid = Saver.GetCurrentShowCar();
        if (Saver.GetCarUnlock(carid) != 3)
        {
            shopPlane.SetActive(true);
            BuyCarPlaneInfo(carid);
        }
        else
        {
            Hide();
            SendEvent("E_UIUpgrade");
        }
    }
    /// <summary>
    /// StaticData.CarInfo and the sprite names are offset by one from the car id, so car 0 reads
    /// CarInfo[1] and sprite car1.
    /// </summary>
    void BuyCarPlaneInfo(int id)
    {
        //1 set the car's icon
        img_CarInfo.overrideSprite = Resources.Load("Res/CarUI/car" + (id + 1), typeof(Sprite)) as Sprite;

        // The sign of carPrice picks the currency: a price of 40 shows the gem button and 40,
        // while -500 shows the gold button and 500. A price of 0 falls in the gold branch and
        // shows 0.
        if (Singleton<Game>.Instance.StaticData.CarInfo[id + 1].carPrice > 0) //>0:diams
        {
            //use diam to buy
            img_BuyBtn.overrideSprite = Resources.Load("Res/ShopUI/bt_buy1", typeof(Sprite)) as Sprite;

            //2  set the price
            txt_BuyPrice.text = Singleton<Game>.Instance.StaticData.CarInfo[id + 1].carPrice.ToString();
        }
        else  //<=0:golds
        {
            //use golds to buy
            img_BuyBtn.overrideSprite = Resources.Load("Res/UI/car_buy", typeof(Sprite)) as Sprite;

            //2  set the price
            txt_BuyPrice.text = Mathf.Abs(Singleton<Game>.Instance.StaticData.CarInfo[id + 1].carPrice).ToString();


        }



    }

    public void Next()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        SendEvent("E_UILevelSelect");
        Hide();

    }

    /// <summary>
    /// Uses the same sign rule as BuyCarPlaneInfo. On success the panel closes and the balance is
    /// lowered before GetCar runs; on failure nothing is charged and the panel stays open.
    /// </summary>
    public void BuyCarSrue()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("buy_car");
        int carId = Saver.GetCurrentShowCar();
        if (Singleton<Game>.Instance.StaticData.CarInfo[carId + 1].carPrice > 0)
        {
            //diam
            if (Saver.GetDiams() >= Singleton<Game>.Instance.StaticData.CarInfo[carId + 1].carPrice)
            {
                shopPlane.SetActive(false);
                Saver.SetDiams(Saver.GetDiams() - Singleton<Game>.Instance.StaticData.CarInfo[carId + 1].carPrice);
                GetCar(carId);
            }
            else
            {
                Singleton<Game>.Instance.Sound.PlayEffect("button");
                // The tip is parented to this view 50 units above its centre and destroyed after
                // 1.5 seconds.
                GameObject tip = Instantiate(Resources.Load("Prefabs/Animation/GetResAnim")) as GameObject;
                GetResAnimArgs args = new GetResAnimArgs();
                args.tipsInfo = "No gems!";
                tip.GetComponent<GetResAnim>().Init(args);
                tip.transform.SetParent(this.transform);
                tip.transform.localPosition = new Vector3(0, 50, 0);
                tip.transform.localScale = Vector3.one;
                Destroy(tip, 1.5f);
            }
        }
        else
        {
            //golds
            if (Saver.GetGolds() >= Mathf.Abs(Singleton<Game>.Instance.StaticData.CarInfo[carId + 1].carPrice))
            {
                shopPlane.SetActive(false);
                Saver.SetGolds(Saver.GetGolds() - Mathf.Abs(Singleton<Game>.Instance.StaticData.CarInfo[carId + 1].carPrice));
                GetCar(carId);
            }
            else
            {
                Singleton<Game>.Instance.Sound.PlayEffect("button");
                // Too few golds sends E_UIShop with Golds as its data instead of showing a tip.
                SendEvent("E_UIShop", "Golds");
            }
        }

    }

    /// <summary>
    /// Stores state 3 for the car, plays a 2-second reward animation carrying its sprite, hides its
    /// lock and the buy button, then refreshes every lock.
    /// </summary>
    void GetCar(int id)
    {
        Saver.SetCarUnlock(id, 3);
        ////add tips to show you get the car
        GameObject getAnim = Instantiate(Resources.Load("Prefabs/Animation/GetAnimation")) as GameObject;
        GetAnimationArgs args = new GetAnimationArgs();
        args.img_car = Resources.Load("Res/CarUI/car" + (id + 1), typeof(Sprite)) as Sprite;
        getAnim.GetComponent<GetAnimation>().Init(args);
        getAnim.transform.SetParent(gameObject.transform);
        getAnim.transform.localPosition = Vector3.zero;
        getAnim.transform.localScale = Vector3.one;
        Destroy(getAnim, 2.0f);

        Locks[id].SetActive(false);

        //achievement
        Saver.SetAchieveProgress(3, Saver.GetAchieveProgress(3) + 1);
        SendEvent("E_AchieveTips");
        SendEvent("E_UpdataCions");
        Btn_BuyCar.SetActive(false);
        CarInfo();
    }


    public void ShopPlaneClose()
    {
        shopPlane.SetActive(false);
    }

    public void OnClickPlay()
    {
        // Playing needs an owned car: an unowned one opens the purchase panel as SelectCurrent
        // does, and an owned one moves on to level selection.
        if (Saver.GetCarUnlock(Saver.GetCurrentShowCar()) != 3)
        {
            shopPlane.SetActive(true);
            BuyCarPlaneInfo(Saver.GetCurrentShowCar());
        }
        else
        {
            Hide();
            SendEvent("E_OpenSelectLevel");
        }
    }
    /// <summary>
    /// Refreshes every lock and stores the number of owned cars in achievement slot 3; three cars
    /// in states 3, 0 and 3 give one lock and store 2.
    /// </summary>
    private void CarInfo()
    {
        int haveCar = 0;
        for (int i = 0; i < CarItems.Length; i++)
        {
     
            // Listeners are cleared first because each Show reruns this method; without it every
            // reopening would add another SelectCurrent call per click.
            CarItems[i].GetComponent<Button>().onClick.RemoveAllListeners();
            CarItems[i].GetComponent<Button>().onClick.AddListener(() =>
            {
                // The click does not use i: SelectCurrent acts on Saver's currently shown car.
                SelectCurrent();
            });
            if (Saver.GetCarUnlock(i) != 3)//none unlock the car
            {
                Locks[i].SetActive(true);
            }
            else
            {
                Locks[i].SetActive(false);
                haveCar++;
            }
        }
        Saver.SetAchieveProgress(3, haveCar);
    }
    public void BuyCar()
    {
        int carid = Saver.GetCurrentShowCar();
        // An owned car leaves the panel closed.
        if (Saver.GetCarUnlock(carid) == 3)
            return;
        shopPlane.SetActive(true);
        BuyCarPlaneInfo(carid);
    }
    #region
    public void Show()
    {
        gameObject.SetActive(true);
        // Rerunning CarInfo here makes the locks follow the saved unlock states each time the view
        // opens.
        CarInfo();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
    #endregion
    #region
    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_UICarSelect");
        AttentionEvents.Add("E_UpdataCions");
        AttentionEvents.Add("E_CloseUI");
        AttentionEvents.Add("E_OpenSelectCar");
        AttentionEvents.Add("E_BuyCarSure");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_UICarSelect");
        AttentionEvents.Remove("E_UpdataCions");
        AttentionEvents.Remove("E_CloseUI");
        AttentionEvents.Remove("E_OpenSelectCar");
        AttentionEvents.Remove("E_BuyCarSure");
    }

    /// <summary>
    /// E_UICarSelect toggles the view, E_CloseUI only hides it, E_OpenSelectCar only shows it, and
    /// E_BuyCarSure opens the purchase panel for the shown car.
    /// </summary>
    public override void HandleEvent(string eventName, object data)

    {
        switch (eventName)
        {
            case "E_UICarSelect":
                if (gameObject.activeSelf)
                    Hide();
                else
                    Show();
                break;
            case "E_CloseUI":
                if (gameObject.activeSelf)
                    Hide();
                break;
            case "E_OpenSelectCar":
                if (!gameObject.activeSelf)
                    Show();
                break;
            case "E_BuyCarSure":
                shopPlane.SetActive(true);
                BuyCarPlaneInfo(Saver.GetCurrentShowCar());

                break;

        }
    }
    #endregion
}
