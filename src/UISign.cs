/*
 * Seven-day sign-in panel that marks claimed days, lets the player claim the next day when it is
 * available, and adds that day's fixed gold or diamond reward to saved data. Show reads the saved
 * claim count and an availability string, then loadSign wires each button to GetSignOk with its
 * 1-based day and enables at most one button, the next unclaimed one. Claiming saves the new
 * count, stores "false" as availability and closes the panel through a delayed coroutine. An
 * "E_UISign" event toggles between Show and Hide.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using GA;
using DG.Tweening;

public class UISign : View {
		
		public override string Name {
				get { return "V_UISign"; }
		}
		public Button[] btn_Sign;//领取按钮 7
		public GameObject[] img_SignsOk;//已领取图片 7
		public GameObject award7;// 七天实物奖励礼包
		public Text txt_Countdown; //领取倒计时 
		long nowTime;//领取时间
		long updateTime;//下一日零点时间
		/// <summary>
		/// Count of days already claimed, read from Saver; it is also the index of the next
		/// claimable button.
		/// </summary>
		int m_day = 0;//已领取了的 天数
		/// <summary>
		/// Compared against the string "true"; only that value unlocks a button.
		/// </summary>
		private string SignIsTime = string.Empty;
		
		void Start () {
				
		}
		
		void Update () {
		}
		//加载签到
		void loadSign()
		{
				m_day = Saver.GetSignIn();
				for (int i = 0; i < btn_Sign.Length; i++)
				{
						// 1-based day captured per iteration, so each button passes its own day
						// instead of the loop's final value.
						int index = i +1;
						btn_Sign[i].onClick.RemoveAllListeners();
						btn_Sign[i].onClick.AddListener(delegate {
						GetSignOk(index);
						});
						// All buttons start disabled, and only index m_day is re-enabled when
						// SignIsTime is "true". For example, with m_day 2, days 1 and 2 show as
						// claimed and button 3 pulses if available.
						btn_Sign[i].enabled = false;
						if (m_day <= i)//可领取状态
						{
								img_SignsOk[i].SetActive(false);
								if ( m_day == i && SignIsTime == "true")
								{
										btn_Sign[i].enabled = true;
										// Endless yoyo pulse (-1 loops) between scale 1 and 1.1;
										// DOKill must stop it on claim or close.
										btn_Sign[i].transform.DOScale(1.1f,0.5f).SetLoops(-1,LoopType.Yoyo);
										img_SignsOk[i].SetActive(false);
								}
						}else{//已领取
								img_SignsOk[i].SetActive(true);
						}
				}
		}
		//领取签到
		public void GetSignOk(int day)
		{
				Game.Instance.Sound.PlayEffect("button");
				int temp = 0;
				Sprite sprite = null;
				// Rewards are gold 500, 1000, 2000 and 3000 on days 1, 2, 4 and 5, and diamonds
				// 50, 100 and 488 on days 3, 6 and 7. temp carries the amount for the popup.
				switch (day)
				{
						case 1:
									Saver.SetGolds(Saver.GetGolds()+500);
									sprite = Resources.Load("Res/ShopUI/shop_gold_0",typeof(Sprite)) as Sprite;
									temp = 500;
									break;
						case 2:
									Saver.SetGolds(Saver.GetGolds()+1000);
									sprite = Resources.Load("Res/ShopUI/shop_gold_1",typeof(Sprite)) as Sprite;
									temp = 1000;
									break;
						case 3:
									Saver.SetDiams(Saver.GetDiams()+50);
									sprite = Resources.Load("Res/ShopUI/shop_gem_0",typeof(Sprite)) as Sprite;
									temp = 50;
									break;
						case 4:
									Saver.SetGolds(Saver.GetGolds()+2000);
									sprite = Resources.Load("Res/ShopUI/shop_gold_2",typeof(Sprite)) as Sprite;
									temp = 2000;
									break;
						case 5:
									Saver.SetGolds(Saver.GetGolds()+3000);
									sprite = Resources.Load("Res/ShopUI/shop_icon_0_4",typeof(Sprite)) as Sprite;
									temp = 3000;
									break;
						case 6:
									Saver.SetDiams(Saver.GetDiams()+100);
									sprite = Resources.Load("Res/ShopUI/shop_gem_1",typeof(Sprite)) as Sprite;
									temp = 100;
									break;
						case 7:
									Saver.SetDiams(Saver.GetDiams()+488);
									sprite = Resources.Load("Res/ShopUI/shop_gem_3",typeof(Sprite)) as Sprite;
									temp = 488;
									break;
				}
				img_SignsOk[day-1].SetActive(true);
				btn_Sign[day-1].enabled = false;
				// Stops the pulse and resets the scale, which the yoyo may have left between 1 and
				// 1.1.
				btn_Sign[day-1].transform.DOKill();
				btn_Sign[day-1].transform.localScale = Vector3.one;
				GameObject getanim= (GameObject)Instantiate(Resources.Load("Prefabs/Animation/GetAnimation"));
				GetAnimationArgs anim_args = new GetAnimationArgs();
				anim_args.img_coins = sprite;
				anim_args.num = temp.ToString();
				getanim.GetComponent<GetAnimation>().Init(anim_args);
				getanim.transform.SetParent(this.gameObject.transform);
				getanim.transform.localPosition =  Vector3.zero;
				getanim.transform.localScale =  Vector3.one;
				Destroy(getanim, 1.5f);
				
				// day equals m_day+1 here because only button m_day was enabled, so the saved
				// count advances by one.
				Saver.SetSignIn(day);
				SendEvent("E_UpdataCions");
				// Saving "false" keeps every button locked on later opens until the saved value is
				// "true" again.
				SignIsTime = "false";
				Saver.SetSignIsTime(SignIsTime);
				StartCoroutine(Close());
		}
		
		/// <summary>
		/// Waits 1.8 seconds, past the 1.5 second popup, before closing. m_day still holds the
		/// count from before the claim, which is the index of the claimed button.
		/// </summary>
		private IEnumerator Close(){
				yield return new WaitForSeconds(1.8f);
				btn_Sign[m_day].transform.DOKill();
				this.gameObject.SetActive(false);
				Saver.ShowBanner();
		}
		
		//显示
		public void Show()
		{
				Saver.HideBanner();
				Game.Instance.Sound.PlayEffect("button");
				this.gameObject.SetActive(true);
				// long.Parse throws if the saved time string is not numeric.
				updateTime = long.Parse(Saver.GetUpdateTime());//下一日零点时间
				SignIsTime = Saver.GetSignIsTime();
				loadSign();
		}
		//关闭
		public void Hide()
		{
				
				Game.Instance.Sound.PlayEffect("button");
				// Index guard: once every day is claimed, m_day can reach btn_Sign.Length.
				if (m_day < btn_Sign.Length)
				{
						btn_Sign[m_day].transform.DOKill();
				}
				this.gameObject.SetActive(false);
				Saver.ShowBanner();
		}
		
		#region Event
		public override void RegisterEvents()
		{
				AttentionEvents.Add("E_UISign");
		}
		
		public override void UnRegisterEvents()
		{
				AttentionEvents.Remove("E_UISign");
		}
		
		public override void HandleEvent(string eventName, object data)
		{
				switch(eventName)
				{
						case "E_UISign":
								if(this.gameObject.activeSelf)
								{
										Hide();
								}else{
										Show();
								}
								break;
				}
		}
		#endregion
}
