/*
 * Shop panel that lists four gold or diamond offers in a grid and applies purchases to saved
 * currency. An "E_UIShop" event sets Type and toggles the panel through Show or Hide. Show builds
 * the item rows through Init, and each row's button passes its index to OnClickBuy. OnClickBuy
 * reads Type to choose between an immediate gold purchase paid in diamonds and a confirmation
 * dialog that ends in BuyDiams. Hide destroys the rows so the next Show rebuilds them, and a
 * PlayerPrefs flag set by OnClickSure makes a later Hide send a "Golds" shop event.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GA;

public class UIShop : View {
		
		public override string Name {
				get { return "V_UIShop"; }
		}
		
		public Image TitleName;
		public GameObject buyItem;//商品实例物体
		public Transform grid;
		/// <summary>
		/// Shop mode, "Golds" or "Diams", set only in HandleEvent before Show and read again by
		/// OnClickBuy when a row is clicked.
		/// </summary>
		private string Type;
		public GameObject TipsPlane;//提示面板
		public Text txt_Tips;//提示内容文本
		public Button btn_Ok;//确认按钮
		
		//初始化面板
		private void Init(string Type){
				// Any other value builds no rows and leaves the title sprite as it was.
				switch (Type)
				{
						case "Golds"://金币
									TitleName.overrideSprite = Resources.Load("Res/ShopUI/buyBg_1",typeof(Sprite)) as Sprite;
									// Builds four offers; row i reads ShopInfo[i+1], so the first
									// row uses static entry 1, not 0.
									for(int i = 0; i<4; i++)
									{
												// Per-iteration copy for the closure: a C# for loop
												// shares one i across iterations, so capturing i
												// directly would make every button call
												// OnClickBuy(4).
												int index = i;
												GameObject shopitem = Instantiate(buyItem);
												shopitem.GetComponent<BuyItem>().Img_GetCionsIcon.overrideSprite = Resources.Load("Res/ShopUI/shop_gold_"+i,typeof(Sprite)) as Sprite;
												shopitem.GetComponent<BuyItem>().Btn_Buy.GetComponent<Image>().overrideSprite = Resources.Load("Res/ShopUI/bt_buy1",typeof(Sprite)) as Sprite;
												// Clears listeners the prefab may carry so a click
												// fires only this row's purchase.
												shopitem.GetComponent<BuyItem>().Btn_Buy.GetComponent<Button>().onClick.RemoveAllListeners();
												shopitem.GetComponent<BuyItem>().Btn_Buy.GetComponent<Button>().onClick.AddListener(delegate()
												{
														OnClickBuy(index);
												});
												shopitem.GetComponent<BuyItem>().Img_BuyCionsIcon.SetActive(false);
												// Gold amounts come from Saver, while the price and
												// the bonus check come from the static ShopInfo row.
												shopitem.GetComponent<BuyItem>().txt_BuyCount.text = Saver.GetBuyGoldsNum(i).ToString();
												shopitem.GetComponent<BuyItem>().txt_BuyPrice.text = Game.Instance.StaticData.ShopInfo[i+1].buyGoldsPrice.ToString();
												// The bonus badge appears only when the static row
												// lists free gold, but the number shown is the one
												// Saver returns.
												if(Game.Instance.StaticData.ShopInfo[i+1].freeGoldsNum > 0)
												{
														shopitem.GetComponent<BuyItem>().txt_AddNum.text = Saver.GetFreeGoldsNum(i).ToString();
														shopitem.GetComponent<BuyItem>().Img_Add.SetActive(true);
												}else{
														shopitem.GetComponent<BuyItem>().Img_Add.SetActive(false);
												}
												// Position and scale are reset after parenting
												// because SetParent keeps the world transform by
												// default, so the grid's scale would otherwise carry
												// over.
												shopitem.transform.SetParent(grid);
												shopitem.transform.localPosition = Vector3.zero;
												shopitem.transform.localScale = Vector3.one;	
									}
									break;
						case "Diams"://钻石
									TitleName.overrideSprite = Resources.Load("Res/ShopUI/buyBg_2",typeof(Sprite)) as Sprite;
									for(int i = 0; i<4; i++)
									{
												int index = i;
												GameObject shopitem = Instantiate(buyItem);
												shopitem.GetComponent<BuyItem>().Img_GetCionsIcon.overrideSprite = Resources.Load("Res/ShopUI/shop_gem_"+i,typeof(Sprite)) as Sprite;
												shopitem.GetComponent<BuyItem>().Btn_Buy.GetComponent<Image>().overrideSprite = Resources.Load("Res/ShopUI/bt_buy2",typeof(Sprite)) as Sprite;
												shopitem.GetComponent<BuyItem>().Btn_Buy.GetComponent<Button>().onClick.RemoveAllListeners();
												shopitem.GetComponent<BuyItem>().Btn_Buy.GetComponent<Button>().onClick.AddListener(delegate()
												{
														OnClickBuy(index);
												});
												// Diamond offers show a currency icon next to the
												// price; gold offers hide it.
												shopitem.GetComponent<BuyItem>().Img_BuyCionsIcon.SetActive(true);
												shopitem.GetComponent<BuyItem>().txt_BuyCount.text = Game.Instance.StaticData.ShopInfo[i+1].buyDiamsNum.ToString();
												shopitem.GetComponent<BuyItem>().txt_BuyPrice.text = Game.Instance.StaticData.ShopInfo[i+1].buyDiamsPrice.ToString();

												if(Game.Instance.StaticData.ShopInfo[i+1].freeDiamsNum > 0)
												{
														shopitem.GetComponent<BuyItem>().txt_AddNum.text = Game.Instance.StaticData.ShopInfo[i+1].freeDiamsNum.ToString();
														shopitem.GetComponent<BuyItem>().Img_Add.SetActive(true);
												}else{
														shopitem.GetComponent<BuyItem>().Img_Add.SetActive(false);
												}
												shopitem.transform.SetParent(grid);
												shopitem.transform.localPosition = Vector3.zero;
												shopitem.transform.localScale = Vector3.one;	
									}
									break;
						default:
									break;
				}
				
		}		
		//购买金币钻石
		public void OnClickBuy(int num){
				Game.Instance.Sound.PlayEffect("button");
				switch (Type)
				{
						case "Golds"://金币
									Debug.Log("buy golds  :"+num);
									int buyGolds = Saver.GetBuyGoldsNum(num);//购买的金币
									int freeGolds = Saver.GetFreeGoldsNum(num);//免费赠送的金币数量
									int goldsPrice = Game.Instance.StaticData.ShopInfo[num+1].buyGoldsPrice;//花费的钻石
									// Gold is paid in diamonds: with 25 diamonds and a price of 10
									// the balance drops to 15 and gold rises by the bought plus
									// free amounts. Otherwise only a "Lack of diamonds" tip
									// appears and nothing is saved.
									if(Saver.GetDiams() >=goldsPrice)
									{
											Saver.SetGolds(Saver.GetGolds()+buyGolds+freeGolds);
											Saver.SetDiams(Saver.GetDiams()-goldsPrice);
											// Reward popup is parented to this panel and destroyed
											// after 1.5 seconds.
											GameObject getanim= (GameObject)Instantiate(Resources.Load("Prefabs/Animation/GetAnimation"));
											GetAnimationArgs anim_args = new GetAnimationArgs();
											anim_args.img_coins = Resources.Load("Res/ShopUI/shop_gold_"+num,typeof(Sprite)) as Sprite;
											anim_args.num = (buyGolds+freeGolds).ToString();
											getanim.GetComponent<GetAnimation>().Init(anim_args);
											getanim.transform.SetParent(this.gameObject.transform);
											getanim.transform.localPosition =  Vector3.zero;
											getanim.transform.localScale =  Vector3.one;
											Destroy(getanim, 1.5f);
											// Sent only after the saved balances change.
											SendEvent("E_UpdataCions");
									}else{
											GameObject Animation= (GameObject)Instantiate(Resources.Load("Prefabs/Animation/GetResAnim"));
											GetResAnimArgs arrg = new GetResAnimArgs();
											arrg.tipsInfo = "Lack of diamonds!";
											Animation.GetComponent<GetResAnim>().Init(arrg);
											Animation.transform.SetParent(this.gameObject.transform);
											Animation.transform.localPosition = new Vector3(0,50,0);
											Animation.transform.localScale = Vector3.one;
											Destroy(Animation, 1.5f);
									}
									break;
						case "Diams"://钻石
									Debug.Log("buy diams  :" +num);
									int buyDiamsNum = Game.Instance.StaticData.ShopInfo[num+1].buyDiamsNum;
									int freeDiamsNum = Game.Instance.StaticData.ShopInfo[num+1].freeDiamsNum;
									int buyDiamsPrice = Game.Instance.StaticData.ShopInfo[num+1].buyDiamsPrice;
									// The confirmation grants bought plus bonus diamonds, e.g. 100
									// bought and 20 free gives 120.
									buyDiamsNum = buyDiamsNum + freeDiamsNum;
									TipsPlane.SetActive(true);
									txt_Tips.text = "Confirm diamond purchase?";
									// The OK button is shared, so old listeners are removed;
									// without this, confirming would also run the grants of
									// earlier offer clicks.
									btn_Ok.onClick.RemoveAllListeners();
									btn_Ok.onClick.AddListener(delegate{
											BuyDiams(buyDiamsNum,buyDiamsPrice);
									});
									break;
				}
		}	
		//购买钻石确认
		public void BuyDiams(int buyDiamsNum,int buyDiamsPrice){
				Game.Instance.Sound.PlayEffect("button");
				Saver.SetDiams(Saver.GetDiams()+buyDiamsNum);
				TipsPlane.SetActive(false);
				SendEvent("E_UpdataCions");
		}
		
		/// <summary>
		/// Hide runs before the flag is set, so the flag set here affects the next Hide, which
		/// resets it to 0 and sends a "Golds" shop event.
		/// </summary>
		public void OnClickSure(){
				Hide();
				Game.Instance.Sound.PlayEffect("button");
				PlayerPrefs.SetInt("WhetherTheJump",3);
				// HandleEvent only stores "Diams" as Type and returns without toggling this panel.
				SendEvent("E_UIShop", "Diams");
		}
		
		/// <summary>
		/// Rows are built before activation, and the tips panel starts hidden on every open.
		/// </summary>
		public void Show(string ShopType){
				Saver.HideBanner();
				Init(ShopType);
				this.gameObject.SetActive(true);
				TipsPlane.SetActive(false);
		}
		public void OnClickBack(){
				Game.Instance.Sound.PlayEffect("button");
				Hide();
		}
		public void CloseTips(){
				TipsPlane.SetActive(false);
		}
		//关闭
		public void Hide()
		{	
				// Rows are destroyed on every close so the next Show does not append four more.
				RemoveAllItems();
				this.gameObject.SetActive(false);
				// The panel is already inactive at this point, so if the "Golds" event reaches
				// this view's HandleEvent, it calls Show and reopens the panel as the gold shop.
				if(PlayerPrefs.GetInt("WhetherTheJump") == 3)
				{
						PlayerPrefs.SetInt("WhetherTheJump",0);
						SendEvent("E_UIShop", "Golds");
				}
				Saver.ShowBanner();
		}
		//重置
		private void RemoveAllItems(){
				// Destroy is deferred to the end of the frame, so childCount and the child indices
				// stay stable while the loop runs.
				for(int i =0; i<grid.transform.childCount ;i++){
						Destroy(grid.transform.GetChild(i).gameObject);
				}
		}
		
		#region Event
		
		public override void RegisterEvents()
		{
				AttentionEvents.Add("E_UIShop");
		}
		
		public override void UnRegisterEvents()
		{
				AttentionEvents.Remove("E_UIShop");
		}
		
		public override void HandleEvent(string eventName, object data)
		{
				switch(eventName)
				{
						case "E_UIShop":
								// data is converted with ToString, so a null payload throws here.
								Type = data.ToString();
								if(Type == "Diams")
								{
										return;
								}
								// Toggle behaviour: a second "Golds" event while the panel is open
								// closes it.
								if(this.gameObject.activeSelf)
								{
										Hide();
								}else{
										Show(Type);
								}
								break;
				}
		}
		#endregion
}
