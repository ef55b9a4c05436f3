/*
 * Upgrade panel for the car on show. It reads the car's saved part levels and static caps and
 * price data, then either offers to buy the car or lets the player raise fuel, engine, wheel and
 * suspension one level at a time for gold. LoadUpgrade fills the shared fields (id, levels, caps,
 * price data) that every upgrade method and the E_UpgradeCar handler read, so it must run through
 * Show, BuyCarSrue or an event before those are used. Each purchase writes the new level or unlock
 * state and the new balance through Saver, then sends events so coin and achievement displays can
 * refresh.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Upgrade : View
{
    /// <summary>
    /// Current levels of the four parts for the car in id, read from Saver in LoadUpgrade and
    /// raised by the upgrade methods.
    /// </summary>
    private int Engine, Fuel, Suspension, Wheel;
    /// <summary>
    /// Level caps from the static car table; once a part's level reaches its cap, its price label
    /// reads Full and its upgrade method only plays a sound.
    /// </summary>
    private int maxEngineLv, maxFuelLv, maxSuspensionLv, maxWheelLv;
    /// <summary>
    /// Per-part values passed with the current level to Saver.UpgradePrice to get the gold cost of
    /// the next level.
    /// </summary>
    private int fuelData, enhineData, wheelData, suspensionData;
    public GameObject[] upgradeBtns;
    public Image car;
    public Slider[] slider_Lv;  //0油箱，1引擎，2轮胎，3悬挂
    /// <summary>
    /// Index of the car on show; its static data sits at CarInfo[id + 1], so car 0 uses entry 1 and
    /// the sprite Res/CarUI/car1.
    /// </summary>
    private int id;
    public Text FuelTXT, TorqueTXT, WheelTXT, SuspensionTXT;
    public Text priceFuelTXT, priceTorqueTXT, priceSpeedTXT, priceSuspensionTXT, txt_buyCarPrice;
    public Text InfoTXT;
    public GameObject icon_Fuel, icon_Torque, icon_Wheel, icon_Suspension,btn_play,btn_buyCar;
    public GameObject UpgradePlane;
    public Button btn_Upgrade;
    public Text txt_Info, txt_Price;
    public GameObject shopPlane;
    private int m_SelectedIndex;
    /// <summary>
    /// Leaves the upgrade panel for level selection.
    /// </summary>
    public void Next()
    {
        Game.Instance.Sound.PlayEffect("button");
        SendEvent("E_UILevelSelect");
        Hide();
    }
    public void OnClickBack()
    {
        Hide();
        Game.Instance.Sound.PlayEffect("button");
        SendEvent("E_UICarSelect");
    }
    /// <summary>
    /// The part number (1 fuel, 2 engine, 3 wheel, 4 suspension) goes out as E_UpgradeCar, which
    /// this view also listens for and answers by opening the info panel.
    /// </summary>
    public void OnClickInfo(int part)
    {
        SendEvent("E_UpgradeCar",part);

    }
    public void HideInfo()
    {
        UpgradePlane.SetActive(false);
    }
    /// <summary>
    /// Confirms a purchase that BuyCar opened after checking the balance; the sign of carPrice
    /// picks the currency: positive costs diamonds, otherwise gold by absolute value, so a price of
    /// -500 takes 500 gold.
    /// </summary>
    public void BuyCarSrue()
    {
        shopPlane.SetActive(false);
        id = Saver.GetCurrentShowCar();
        if (Game.Instance.StaticData.CarInfo[id+1].carPrice>0)
        {
            Saver.SetDiams(Saver.GetDiams() - Game.Instance.StaticData.CarInfo[id + 1].carPrice);
        }
        else
        {
            Saver.SetGolds(Saver.GetGolds() - Mathf.Abs(Game.Instance.StaticData.CarInfo[id + 1].carPrice));
        }
        Game.Instance.Sound.PlayEffect("buy_car");
        // State 3 is the state LoadUpgrade treats as owned and upgradable.
        Saver.SetCarUnlock(id, 3);
        // The reward animation shows the car sprite under this panel at zero offset and unit
        // scale, and is destroyed after 2 seconds.
        GameObject instance = Instantiate(Resources.Load("Prefabs/Animation/GetAnimation")) as GameObject;
        GetAnimationArgs args = new GetAnimationArgs();
        args.img_car = Resources.Load("Res/CarUI/car" + (id + 1), typeof(Sprite)) as Sprite;
        instance.GetComponent<GetAnimation>().Init(args);
        instance.transform.SetParent(gameObject.transform);
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;
        Destroy(instance, 2f);
        // Achievement 3 is raised by one for each car bought here.
        Saver.SetAchieveProgress(3, Saver.GetAchieveProgress(3) + 1);
        SendEvent("E_AchieveTips");
        SendEvent("E_UpdataCions");
        // Reloading switches the panel from the buy layout to the upgrade layout for the car just
        // bought.
        LoadUpgrade();
    }
    public void ShopPlaneClose()
    {
        shopPlane.SetActive(false);
    }
    /// <summary>
    /// Hides the panel and asks for level selection through E_OpenSelectLevel.
    /// </summary>
    public void OnClickPlay()
    {
        Hide();
        SendEvent("E_OpenSelectLevel");
    }
    /// <summary>
    /// Identifier this view reports to the View base.
    /// </summary>
    public override string Name
    {
        get
        {
            return "V_UIUpgrade";
        }
    }

    /// <summary>
    /// Every show reloads from saved data, so levels or cars changed elsewhere are picked up.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        LoadUpgrade();
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Reads everything for the car on show and builds one of two layouts: buy, when the car is not
    /// in state 3, or upgrade.
    /// </summary>
    public void LoadUpgrade()
    {
        id = Saver.GetCurrentShowCar();
        car.sprite = Resources.Load("Res/CarUI/car" + (id + 1), typeof(Sprite)) as Sprite;
        Engine = Saver.GetEngineLv(id);
        Fuel = Saver.GetFuelLv(id);
        Suspension = Saver.GetSuspensionLv(id);
        Wheel = Saver.GetWheelLv(id); ;
        maxEngineLv = Game.Instance.StaticData.CarInfo[id + 1].maxEngineLv;
        maxFuelLv = Game.Instance.StaticData.CarInfo[id + 1].maxFuelLv;
        maxSuspensionLv = Game.Instance.StaticData.CarInfo[id + 1].maxSuspensionLv;
        maxWheelLv = Game.Instance.StaticData.CarInfo[id + 1].maxWheelLv;
        fuelData = Game.Instance.StaticData.CarInfo[id + 1].fuelData;
        enhineData = Game.Instance.StaticData.CarInfo[id + 1].engineData;
        wheelData = Game.Instance.StaticData.CarInfo[id + 1].wheelData;
        suspensionData = Game.Instance.StaticData.CarInfo[id + 1].suspensionData;
        if (Saver.GetCarUnlock(id) != 3) //3 == 可升级状态
        {
            InfoTXT.text = "Buy Car";
            btn_play.SetActive(false);
            btn_buyCar.SetActive(true);
            // In the buy layout the upgrade buttons and part icons are switched off, while the
            // level sliders still show the car's levels.
            int tmpchild = upgradeBtns.Length;
            for (int i = 0; i < tmpchild; i++)
            {
                upgradeBtns[i].SetActive(false);
            }
            CarLvInfo();
            // A negative price is shown with the car_buy sprite and its absolute value, so -800
            // shows 800; otherwise the bt_buy1 sprite shows the price as it is.
            int i_getPrice = Game.Instance.StaticData.CarInfo[id + 1].carPrice;
            if (i_getPrice<0)
            {
                btn_buyCar.GetComponent<Image>().overrideSprite = Resources.Load("Res/UI/car_buy", typeof(Sprite)) as Sprite;
                txt_buyCarPrice.text = Mathf.Abs(Game.Instance.StaticData.CarInfo[id + 1].carPrice).ToString();
            }
            else
            {
                btn_buyCar.GetComponent<Image>().overrideSprite = Resources.Load("Res/ShopUI/bt_buy1", typeof(Sprite)) as Sprite;
                txt_buyCarPrice.text = Game.Instance.StaticData.CarInfo[id + 1].carPrice.ToString();
            }
            icon_Fuel.GetComponent<Button>().enabled = false;
            icon_Torque.GetComponent<Button>().enabled = false;
            icon_Wheel.GetComponent<Button>().enabled = false;
            icon_Suspension.GetComponent<Button>().enabled = false;
        }
        else
        {
            InfoTXT.text = "Upgrad";
            btn_play.SetActive(true);
            btn_buyCar.SetActive(false);
            int tmpchild = upgradeBtns.Length;
            for (int i = 0; i < tmpchild; i++)
            {
                upgradeBtns[i].SetActive(true);
            }
            icon_Fuel.GetComponent<Button>().enabled = true;
            icon_Torque.GetComponent<Button>().enabled = true;
            icon_Wheel.GetComponent<Button>().enabled = true;
            icon_Suspension.GetComponent<Button>().enabled = true;
            CarLvInfo();
            // Each price label shows the cost of the next level, or Full at the cap; e.g. Engine 4
            // with maxEngineLv 5 shows UpgradePrice(4, enhineData), while Engine 5 shows Full.
            if (Engine < maxEngineLv)
            {
                priceTorqueTXT.text = Saver.UpgradePrice(Engine, enhineData).ToString();
            }
            else
            {
                priceTorqueTXT.text = "Full";
            }
            if (Wheel < maxWheelLv)
            {
                priceSpeedTXT.text = Saver.UpgradePrice(Wheel, wheelData).ToString();
            }
            else
            {
                priceSpeedTXT.text = "Full";
            }
            if (Fuel < maxFuelLv)
            {
                priceFuelTXT.text = Saver.UpgradePrice(Fuel, fuelData).ToString();
            }
            else
            {
                priceFuelTXT.text = "Full";
            }
            if (Suspension < maxSuspensionLv)
            {
                priceSuspensionTXT.text = Saver.UpgradePrice(Suspension, suspensionData).ToString();
            }
            else
            {
                priceSuspensionTXT.text = "Full";
            }
        }
    }
    /// <summary>
    /// Each slider's range is set before its value, because a Unity Slider clamps the value to its
    /// range and would otherwise cut it to the previous car's maximum.
    /// </summary>
    void CarLvInfo()
    {
        slider_Lv[0].maxValue = maxFuelLv;
        slider_Lv[1].maxValue = maxEngineLv;
        slider_Lv[2].maxValue = maxWheelLv;
        slider_Lv[3].maxValue = maxSuspensionLv;
        slider_Lv[0].value = Fuel;
        slider_Lv[1].value = Engine;
        slider_Lv[2].value = Wheel;
        slider_Lv[3].value = Suspension;
        FuelTXT.text = Fuel + " / " + maxFuelLv;
        TorqueTXT.text = Engine + " / " + maxEngineLv;
        WheelTXT.text = Wheel + " / " + maxWheelLv;
        SuspensionTXT.text = Suspension + " / " + maxSuspensionLv;
    }
    /// <summary>
    /// When all four parts are at their caps, adds one to achievement 1 and records the car under
    /// the key CarLvFull plus its id.
    /// </summary>
    void IsCarLvFull()
    {
        if (Engine >= maxEngineLv && Suspension >= maxSuspensionLv && Fuel >= maxFuelLv && Wheel >= maxWheelLv)
        {
            Saver.SetAchieveProgress(1, Saver.GetAchieveProgress(1) + 1);
            PlayerPrefs.SetInt("CarLvFull" + id, 3); //一辆车只加一次
            SendEvent("E_AchieveTips");
        }
    }
    void Update()
    {
    }
    /// <summary>
    /// Runs beside the DOTween pulse, which scales the icon to 1.1 and back in two 0.2 s loops, 0.4
    /// s in all; afterwards the icon is set to scale exactly one. Codes: 1 fuel, 2 engine, 3 wheel,
    /// 4 suspension.
    /// </summary>
    IEnumerator UpgradeAnimation(int id)
    {
        yield return new WaitForSeconds(0.4f);
        switch (id)
        {
            case 1:
                icon_Fuel.transform.localScale = Vector3.one;
                break;
            case 2:
                icon_Torque.transform.localScale = Vector3.one;
                break;
            case 3:
                icon_Wheel.transform.localScale = Vector3.one;
                break;
            case 4:
                icon_Suspension.transform.localScale = Vector3.one;
                break;
        }
    }
    /// <summary>
    /// Buys one engine level: plays the pulse, charges the current level's price, raises and saves
    /// the level, updates label, price and slider, then closes the info panel. Without enough gold
    /// the shop opens on gold; at the cap only a sound plays.
    /// </summary>
    public void EngineUpgrade()
    {
        if (Engine < maxEngineLv)
        {
            if (Saver.GetGolds() >= Saver.UpgradePrice(Engine, enhineData))
            {
                Game.Instance.Sound.PlayEffect("upgrade");
                icon_Torque.transform.DOScale(1.1f, 0.2f).SetLoops(2, LoopType.Yoyo);
                StartCoroutine(UpgradeAnimation(2));
                // The cost is taken before Engine++, so the player pays the price of the level
                // being left rather than the next one's.
                Saver.SetGolds(Saver.GetGolds() - Saver.UpgradePrice(Engine, enhineData));
                Engine++;
                Saver.SetEngineLv(id, Engine);
                SendEvent("E_UpdataCions");
                TorqueTXT.text = Engine + " / " + maxEngineLv;
                // After the raise, the label shows the following level's price, or Full if this
                // raise reached the cap.
                if (Engine < maxEngineLv)
                {
                    priceTorqueTXT.text = Saver.UpgradePrice(Engine, enhineData).ToString();
                }
                else
                {
                    priceTorqueTXT.text = "Full";
                }
                slider_Lv[1].value = Engine;
                // Runs after the new level is saved, so the click that fills the last cap counts
                // toward the achievement.
                IsCarLvFull();
                UpgradePlane.SetActive(false);
            }
            else
            {
                Game.Instance.Sound.PlayEffect("button");
                SendEvent("E_UIShop", (string)"Golds");
            }
        }
        else
        {
            Game.Instance.Sound.PlayEffect("Level_up");
        }
    }
    /// <summary>
    /// Same steps as EngineUpgrade for the suspension, with slider 3 and pulse code 4.
    /// </summary>
    public void SuspensionUpgrade()
    {
        if (Suspension < maxSuspensionLv)
        {
            if (Saver.GetGolds() >= Saver.UpgradePrice(Suspension, suspensionData))
            {
                Game.Instance.Sound.PlayEffect("upgrade");
                icon_Suspension.transform.DOScale(1.1f, 0.2f).SetLoops(2, LoopType.Yoyo);
                StartCoroutine(UpgradeAnimation(4));
                Saver.SetGolds(Saver.GetGolds() - Saver.UpgradePrice(Suspension, suspensionData));
                Suspension++;
                Saver.SetSuspensionLv(id, Suspension);
                SendEvent("E_UpdataCions");
                SuspensionTXT.text = Suspension + " / " + maxSuspensionLv;
                if (Suspension < maxSuspensionLv)
                {
                    priceSuspensionTXT.text = Saver.UpgradePrice(Suspension, suspensionData).ToString();
                }
                else
                {
                    priceSuspensionTXT.text = "Full";
                }
                slider_Lv[3].value = Suspension;
                IsCarLvFull();
                UpgradePlane.SetActive(false);
            }
            else
            {
                Game.Instance.Sound.PlayEffect("button");
                SendEvent("E_UIShop", (string)"Golds");
            }
        }
        else
        {
            Game.Instance.Sound.PlayEffect("Level_up");
        }
    }
    /// <summary>
    /// Same steps for the fuel tank, with slider 0 and pulse code 1.
    /// </summary>
    public void FuelUpgrade()
    {
        if (Fuel < maxFuelLv)
        {
            if (Saver.GetGolds() >= Saver.UpgradePrice(Fuel, fuelData))
            {
                Game.Instance.Sound.PlayEffect("upgrade");
                icon_Fuel.transform.DOScale(1.1f, 0.2f).SetLoops(2, LoopType.Yoyo);
                StartCoroutine(UpgradeAnimation(1));
                Saver.SetGolds(Saver.GetGolds() - Saver.UpgradePrice(Fuel, fuelData));
                Fuel++;
                Saver.SetFuelLv(id, Fuel);
                SendEvent("E_UpdataCions");
                FuelTXT.text = Fuel + " / " + maxFuelLv;
                if (Fuel < maxFuelLv)
                {
                    priceFuelTXT.text = Saver.UpgradePrice(Fuel, fuelData).ToString();
                }
                else
                {
                    priceFuelTXT.text = "Full";
                }
                slider_Lv[0].value = Fuel;
                IsCarLvFull();
                UpgradePlane.SetActive(false);
            }
            else
            {
                Game.Instance.Sound.PlayEffect("button");
                SendEvent("E_UIShop", (string)"Golds");
            }
        }
        else
        {
            Game.Instance.Sound.PlayEffect("Level_up");
        }
    }
    /// <summary>
    /// Same steps for the wheels; their price goes in priceSpeedTXT, with slider 2 and pulse code
    /// 3.
    /// </summary>
    public void WheelUpgrade()
    {
        if (Wheel < maxWheelLv)
        {
            if (Saver.GetGolds() >= Saver.UpgradePrice(Wheel, wheelData))
            {
                Game.Instance.Sound.PlayEffect("upgrade");
                icon_Wheel.transform.DOScale(1.1f, 0.2f).SetLoops(2, LoopType.Yoyo);
                StartCoroutine(UpgradeAnimation(3));
                Saver.SetGolds(Saver.GetGolds() - Saver.UpgradePrice(Wheel, wheelData));
                Wheel++;
                Saver.SetWheelLv(id, Wheel);
                SendEvent("E_UpdataCions");
                WheelTXT.text = Wheel + " / " + maxWheelLv;
                if (Wheel < maxWheelLv)
                {
                    priceSpeedTXT.text = Saver.UpgradePrice(Wheel, wheelData).ToString();
                }
                else
                {
                    priceSpeedTXT.text = "Full";
                }
                slider_Lv[2].value = Wheel;
                IsCarLvFull();
                UpgradePlane.SetActive(false);
            }
            else
            {
                Game.Instance.Sound.PlayEffect("button");
                SendEvent("E_UIShop", (string)"Golds");
            }
        }
        else
        {
            Game.Instance.Sound.PlayEffect("Level_up");//max level
        }
    }
    /// <summary>
    /// Only checks that the player can pay, in the currency set by the sign of carPrice, then opens
    /// shopPlane for confirmation; BuyCarSrue does the charge. A short balance opens the shop on
    /// that currency.
    /// </summary>
    public void BuyCar()
    {
        Game.Instance.Sound.PlayEffect("buy_car");
        id = Saver.GetCurrentShowCar();
        if (Game.Instance.StaticData.CarInfo[id + 1].carPrice > 0)
        {
            if (Saver.GetDiams() >= Game.Instance.StaticData.CarInfo[id + 1].carPrice)
            {
                shopPlane.SetActive(true);
            }
            else
            {
                SendEvent("E_UIShop", (string)"Diams");
                Game.Instance.Sound.PlayEffect("button");
            }
        }
        else
        {
            if (Saver.GetGolds() >= Mathf.Abs(Game.Instance.StaticData.CarInfo[id + 1].carPrice))
            {
                shopPlane.SetActive(true);
            }
            else
            {
                Game.Instance.Sound.PlayEffect("button");
                SendEvent("E_UIShop", (string)"Golds");
            }
        }
    }

    /// <summary>
    /// The view handles the events listed here; UnRegisterEvents removes the same five names.
    /// </summary>
    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_UIUpgrade");
        AttentionEvents.Add("E_UpdataCions");
        AttentionEvents.Add("E_UpgradeCar");
        AttentionEvents.Add("E_OpenUpgrade");
        AttentionEvents.Add("E_CloseUI");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_UIUpgrade");
        AttentionEvents.Remove("E_UpdataCions");
        AttentionEvents.Remove("E_UpgradeCar");
        AttentionEvents.Remove("E_OpenUpgrade");
        AttentionEvents.Remove("E_CloseUI");
    }
    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            // Toggles the panel; showing it reloads the data.
            case "E_UIUpgrade":
                if (gameObject.activeSelf)
                {
                    Hide();
                }
                else
                {
                    Show();
                }
                break;
             
            // Opens the info panel for one part (1 fuel, 2 engine, 3 wheel, 4 suspension), first
            // reloading that part's level from Saver for the car in id.
            case "E_UpgradeCar":
                int part = (int)data;
                UpgradePlane.SetActive(true);
                switch (part)
                {
                    case 1:
                        Fuel = Saver.GetFuelLv(id);
                        txt_Info.text = "With a bigger gas tank,Go further without worry of not having enough range!";
                        if (Fuel < maxFuelLv)
                        {
                            btn_Upgrade.gameObject.SetActive(true);
                            txt_Price.text = Saver.UpgradePrice(Fuel, fuelData).ToString();
                            // Old listeners are cleared first, so one click on the shared button
                            // runs only the upgrade for the part now shown.
                            btn_Upgrade.onClick.RemoveAllListeners();
                            btn_Upgrade.onClick.AddListener(() =>
                            {
                                FuelUpgrade();
                            });
                        }
                        else
                        {
                            // At the cap the upgrade button is hidden and the price reads Full.
                            txt_Price.text = "Full";
                            btn_Upgrade.gameObject.SetActive(false);
                        }
                        break;
                    case 2:
                        Engine = Saver.GetEngineLv(id);
                        txt_Info.text = "Upgrade engine results in MORE horsepower!This helps you go faster ,On any surface without worry,So step on the gas!";
                        if (Engine < maxEngineLv)
                        {
                            btn_Upgrade.gameObject.SetActive(true);
                            txt_Price.text = Saver.UpgradePrice(Engine, enhineData).ToString();
                            btn_Upgrade.onClick.RemoveAllListeners();
                            btn_Upgrade.onClick.AddListener(() =>
                            {
                                EngineUpgrade();
                            });
                    }
                        else
                        {
                            txt_Price.text = "Full";
                            btn_Upgrade.gameObject.SetActive(false);
                        }
                        break;
                    case 3:
                        Wheel = Saver.GetWheelLv(id);
                        txt_Info.text = "Upgrade tires makes your car have better traction,So no need to have too much power with better road control!";
                        if (Wheel < maxWheelLv)
                        {
                            btn_Upgrade.gameObject.SetActive(true);
                            txt_Price.text = Saver.UpgradePrice(Wheel, wheelData).ToString();
                            btn_Upgrade.onClick.RemoveAllListeners();
                            btn_Upgrade.onClick.AddListener(() =>
                            {
                                WheelUpgrade();
                            });
                    }
                        else
                        {
                            txt_Price.text = "Full";
                            btn_Upgrade.gameObject.SetActive(false);
                        }
                        break;
                    case 4:
                        Suspension = Saver.GetSuspensionLv(id);
                        txt_Info.text = "With stiffer suspension,On need to worry about handing performance,Your car is going to handle any road and track in its way!";
                        if (Suspension < maxSuspensionLv)
                        {
                            btn_Upgrade.gameObject.SetActive(true);
                            txt_Price.text = Saver.UpgradePrice(Suspension, suspensionData).ToString();
                            btn_Upgrade.onClick.RemoveAllListeners();
                            btn_Upgrade.onClick.AddListener(() =>
                            {
                                SuspensionUpgrade();
                            });
                    }
                        else
                        {
                            txt_Price.text = "Full";
                            btn_Upgrade.gameObject.SetActive(false);
                        }
                        break;
                }
                break;
            // Hides only if shown; E_OpenUpgrade below always shows and reloads.
            case "E_CloseUI":
                if (gameObject.activeSelf)
                {
                    Hide();
                }
                break;
                case "E_OpenUpgrade":
                    Show();
                break;
        }
    }
}
