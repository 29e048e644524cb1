/*
 * Runs the plane-selection screen: it picks a plane, shows its name, stars, price and three
 * attribute bars, and handles buying and upgrading it. Start reads shared UIManager and PCManager
 * state, sets curPlane, starts the UI animation and refreshes every widget. Update then drives a
 * small state machine that waits for animation clips and the exit camera tween. Clicks arrive as
 * ButtonMessage(name) and are ignored while UIManager.isClickButton is set. Paid actions go
 * through PaymentUnityDemo.Buy, whose named callback below applies the effect only on "Positive",
 * refreshes the widgets with ChangeAtt/ChangeBuyButton and saves.
 */
using UnityEngine;

[System.Serializable]
public class SelectPlane : MonoBehaviour
{

	public Transform panel;
	//飞机名字
	public UISprite[] planeName;
	//战斗力星数
	public UISprite[] Stars;
	public UISprite[] Point;
	//属性栏
	public UISprite[] fire;
	public UISprite[] dodge;
	public UISprite[] armor;
	public UILabel coinsLabel;
	public UILabel DiamondsLabel;
	public GameObject payObj;
	//飞机炫耀模型
	public GameObject PlaneShowObj;
	//飞机升级
	public GameObject AddAttPanelObj;
	GameObject InstantiatePlaneShow;
	public GameObject PowerfulUpgradeObj;
	public GameObject[] arrowObj;
	public TweenPosition[] arrowTP;
	public UISprite PowerfulUpgradeSprite;
	public GameObject[] buttonObj;
	public GameObject DownSprite;
	public GameObject UpSprite;
	public GameObject ShuSprite;
	public GameObject DiXiaSprite;
	//新手礼包
	public GameObject NewHandGiftPlaneObj;
	public GameObject NewHandGiftObj;

	[HideInInspector]
	public static int curPlane;

	/// <summary>
	/// Builds the clip name in SelectPlaneAnimation, e.g. curPlane 2 gives "plane03".
	/// </summary>
	int curPlanePlusOne;

	bool playNameAnima;

	/// <summary>
	/// Latch for CheckUIAnima: set once the watched clip has been seen playing.
	/// </summary>
	bool checkAnima;

	Animation uiAnima;

	TweenTransform uiAnimaCamera;

	Transform CameraA;

	/// <summary>
	/// -1 waits for the intro clip, 0 is idle selection, 2 waits for the exit camera tween before
	/// destroying the screen.
	/// </summary>
	int state = -1;

	public static SelectPlane select_plane;

	//升级属性面板
	public TweenPosition attPanelTP;
	public UISprite attBlackSprite;
	public BoxCollider attBlockCollider;

	int curCoins;

	int c = 0;

	float coinsTime = 0.1f;

	int curDiamonds;
	int d = 0;
	float diamondsTime = 0.1f;

	float addTime;
	bool changeAdd;

	public GameObject[] addAttButton;

	/// <summary>
	/// Indexed by curPlane: plane 1's price is charged in gold through UIManager.LessGold, while
	/// planes 2 and 3 are shown with yuanObj and paid through PaymentUnityDemo.
	/// </summary>
	int[] price = new int[]{ 0, 45000, 5, 8 };
	/// <summary>
	/// planeAnima1 is indexed after curPlane++ and planeAnima2 after curPlane--, so going right
	/// from 0 to 1 plays "plane02" and going left from 1 to 0 plays "plane02R".
	/// </summary>
	string[] planeAnima1 = new string[]{ "plane01", "plane02", "plane03", "plane04" };
	string[] planeAnima2 = new string[]{ "plane02R", "plane03R", "plane04R" };
	float amount;
	bool nameAnimaRewind;
	/// <summary>
	/// Clip that CheckUIAnima currently watches; every call that plays a clip updates it.
	/// </summary>
	string planeAnima;
	float p;
	float t;
	bool CanPay;
	string curButton = "init";
	//升级预览模块
	public UISprite[] upSprite01;
	public UISprite[] upSprite02;
	public UISprite[] upSprite03;
	public UILabel upLabel01;
	public UILabel upLabel02;
	public UILabel upLabel03;
	//能量值升级
	public UISprite[] UpStars;
	public UISprite[] UpStarsAfter;
	public UISprite LevelAfter;
	public UISprite LevelLater;
	public UISprite Leveljiantou;
	public GameObject GreenArrowsObj;
	public UISprite GoldsSprite;
	public GameObject UpPromptDotObj;

	public GameObject[] SelectPlanesObj;

	public AudioClip UpAudio;

	public UILabel UpPromptDotLable;

	public GameObject LevelMaxObj;
	public GameObject BuyObj;
	//能量值升级按钮
	public static int CanUpIndex;

	public UISprite BuySprite;

	public UISprite BuyBg;

	public GameObject lockObj;

	public UILabel planePrice;

	public GameObject yuanObj;

	public UISprite planePriceSprite;

	void Start ()
	{
		select_plane = this;



		curCoins = UIManager.golds;
		coinsLabel.text = curCoins.ToString ();



		// The starter gift unlocks plane 1, so its button only shows while plane 1 is still
		// locked.
		if ((int)UIManager.planeUnlock [1] == 0) {



			NewHandGiftObj.SetActive (true);
		}



		// After a failed game the screen opens straight on the upgrade panel and returns before
		// the camera and animation lookups, which is why Update skips its state machine while
		// isGameFail is set.
		if (UIManager.isGameFail) {
			for (int i=0; i<SelectPlanesObj.Length; i++) {
				SelectPlanesObj [i].SetActive (false);
			}
			ChangeAtt ();
			UIManager.UIFocus = "UpAtt";
			AttPanel ();
			return;
		}


		RenderSettings.ambientLight = new Color (0.64f, 0.64f, 0.64f, 1);
		UIManager.UIManagerScript.InsGift (-10);



		UIManager.UIManagerScript.PlayMusic (0);
		if (UIManager.uiAnimaObj == null) {
			UIManager.uiAnimaObj = GameObject.FindGameObjectWithTag ("UIAnimaTag");
		}
		uiAnimaCamera = GameObject.FindGameObjectWithTag ("uiAnimaCameraTag").GetComponent<TweenTransform> ();
		CameraA = GameObject.FindGameObjectWithTag ("CameraA").transform;
		uiAnima = UIManager.uiAnimaObj.GetComponent<Animation> ();
		// Blocks ButtonMessage until Update sees the intro clip end.
		UIManager.isClickButton = true;
		UIManager.UIFocus = "selectPlane";
		// Must run before the Change* calls because it is what sets curPlane.
		SelectPlaneAnimation ();
		ChangeBuyButton ();
		ChangePlaneName ();
		ChangePlaneFight ();
		ChangePoint ();
		ChangeAtt ();
		ChangeArrow ();
	}

	void PlayAnim01 ()
	{
		DownSprite.GetComponent<TweenScale> ().Reset ();
		UpSprite.GetComponent<TweenColor> ().Reset ();
		DownSprite.GetComponent<TweenScale> ().enabled = true;
		UpSprite.GetComponent<TweenColor> ().enabled = true;
	}

	void PlayAnim02 ()
	{
		ShuSprite.GetComponent<TweenPosition> ().Reset ();
		DiXiaSprite.GetComponent<TweenPosition> ().Reset ();
		ShuSprite.GetComponent<TweenPosition> ().enabled = true;
		DiXiaSprite.GetComponent<TweenPosition> ().enabled = true;
	}

	void SelectPlaneAnimation ()
	{
		// Otherwise the first plane not yet unlocked is shown, capped at 3: planeUnlock {1,1,0,0}
		// gives curPlane 2 and clip "plane03"; all four unlocked stops the loop at 4, clamped to
		// 3.
		if (UIManager.isGameBegin == false || UIManager.intFirstInstall == 1) {
			curPlane = PCManager.PCManagerScript.currentPC;
			curPlanePlusOne = curPlane + 1;
		} else {
			int i = 0;
			for (; i<UIManager.planeUnlock.Length; i++) {
				if ((int)UIManager.planeUnlock [i] != 1) {
					break;
				}
			}
			if (i > 3) {
				i = 3;
			}
			curPlane = i;
			curPlanePlusOne = i + 1;
		}
		// Cleared so that later visits fall back to PCManager's current plane.
		UIManager.isGameBegin = false;
		uiAnima.CrossFade ("plane0" + curPlanePlusOne, 0.5f);
		planeAnima = "plane0" + curPlanePlusOne;
	}

	/// <summary>
	/// Unity calls OnEnable before Start, so this first refresh uses the static curPlane left from
	/// any earlier visit.
	/// </summary>
	void OnEnable ()
	{
		ChangeAtt ();
	}

	void Update ()
	{
		ChangeCoins ();

		if (UIManager.isGameFail == false) {
			switch (state) {
			case -1:
				// CheckUIAnima returns true once, on the first frame after the intro clip stops;
				// the panel is then shown and input is unlocked.
				if (CheckUIAnima ()) {
					panel.localScale = Vector3.one;
					Invoke ("NameAnimaPlay", 0f);
					state = 0;

					UIManager.isClickButton = false;
				}
				break;
			case 0:
				// Releases the lock an arrow click sets, once that plane's switch clip has
				// finished.
				if (CheckUIAnima ()) {
					UIManager.isClickButton = false;
				}
					
				ChangeBuyButton ();
				break;
			case 2:
				// The camera TweenTransform disables itself when it finishes, which marks the end
				// of the exit move.
				if (uiAnimaCamera.enabled == false) {
					Destroy (gameObject);
					UIManager.UIManagerScript.UpdateMenu (UIManager.UISTATE.MainMenu);
				}
				break;
			}
		}

		// While the shop is open the Escape key is left to it.
		if (UIManager.UIManagerScript.uiState == UIManager.UISTATE.GameShop) {
			return;
		}
		
		
		if (UIManager.UIFocus == "selectPlane") {
			if (Input.GetKeyUp (KeyCode.Escape)) {
				ButtonMessage ("Return");
			}
		} else if (UIManager.UIFocus == "UpAtt") {
			if (Input.GetKeyUp (KeyCode.Escape)) {
				ButtonMessage ("Return1");
			}
		}
	}

	/// <summary>
	/// Callers set UIManager.UIFocus before calling: "selectPlane" means the panel is closing, so
	/// the dark overlay and its blocking collider go away and the two selection buttons return; any
	/// other focus opens it and blocks clicks behind it. Toggle flips the tween direction, so opens
	/// and closes must alternate.
	/// </summary>
	void AttPanel ()
	{
		if (UIManager.UIFocus == "selectPlane") {
			attPanelTP.Toggle ();
			attBlackSprite.enabled = false;
			attBlockCollider.enabled = false;
			NGUITools.SetActive (buttonObj [0], true);
			NGUITools.SetActive (buttonObj [1], true);
		} else {
			attPanelTP.Toggle ();
			attBlackSprite.enabled = true;
			attBlockCollider.enabled = true;
			NGUITools.SetActive (buttonObj [0], false);
			NGUITools.SetActive (buttonObj [1], false);
		}
	}

	void ChangeCoins ()
	{
		if (curCoins != UIManager.golds) {
			curCoins = UIManager.golds;
			coinsLabel.text = curCoins.ToString ();
		}
	}

	/// <summary>
	/// Rebuilds the upgrade view for curPlane. Five steps are assumed: with CanUpIndex 2, upedIndex
	/// is 3, so UpStars 0..2 become "star0", and UpStarsAfter 0..3 preview the next level.
	/// </summary>
	void ChangeAtt ()
	{
		if ((int)UIManager.planeUnlock [curPlane] == 1) {

			CanUpIndex = PCManager.PCManagerScript.pc [curPlane].fireAttFull - PCManager.PCManagerScript.pc [curPlane].fireAtt;

			int upedIndex = 5 - CanUpIndex;

			if (CanUpIndex > 0) {
				BuyObj.SetActive (true);
				UpPromptDotObj.SetActive (true);
				LevelMaxObj.SetActive (false);
				UpPromptDotLable.text = CanUpIndex.ToString ();

			} else {
				// At full level the achievement call repeats on every refresh.
				UIManager.ChangeAchievement (7);

				BuyObj.SetActive (false);
				LevelMaxObj.SetActive (true);
				UpPromptDotObj.SetActive (false);
			}

			for (int i=0; i<UpStars.Length; i++) {

				if (i < upedIndex) {
					UpStars [i].spriteName = "star0";
				} else {
					UpStars [i].spriteName = "star1";
				}

				if (i < upedIndex + 1) {
					UpStarsAfter [i].spriteName = "star0";
				} else {
					UpStarsAfter [i].spriteName = "star1";
				}

			}

			if (upedIndex < 5) {
				Leveljiantou.enabled = true;
				LevelAfter.spriteName = "UpAfter";
				LevelLater.spriteName = "UpLater";
			} else {
				Leveljiantou.enabled = false;
				LevelAfter.spriteName = "UpedMax";
				LevelLater.spriteName = "UpedMax";
			}


			// Only upedIndex 0 or 1 (upIndex 3 or 4) are the gold-priced steps, matching the label
			// below that has no "元" suffix.
			if (upedIndex < 2) {
				GoldsSprite.enabled = true;
				upLabel01.enabled = true;
			} else if (upedIndex < 5) {
				GoldsSprite.enabled = false;
				upLabel01.enabled = true;
			} else {
				GoldsSprite.enabled = false;
				upLabel01.enabled = false;
			}
		} else {
			BuyObj.SetActive (true);
			UpPromptDotObj.SetActive (false);
			LevelMaxObj.SetActive (false);
		}
		// This part also runs for locked planes.
		if (PCManager.PCManagerScript.pc [curPlane].fireAtt >= PCManager.PCManagerScript.pc [curPlane].fireAttFull) {
			NGUITools.SetActive (addAttButton [0], false);
			
		} else {
			NGUITools.SetActive (addAttButton [0], true);
			
			// Counts down as the plane upgrades and indexes attUpCoins: 5 steps left gives upIndex
			// 4, a gold price; 3 left gives upIndex 2, shown with "元".
			int upIndex = PCManager.PCManagerScript.pc [curPlane].fireAttFull - PCManager.PCManagerScript.pc [curPlane].fireAtt - 1;
			if (upIndex < 3) {
				upLabel01.text = PCManager.PCManagerScript.pc [curPlane].attUpCoins [upIndex].ToString () + "元";
			} else {
				upLabel01.text = PCManager.PCManagerScript.pc [curPlane].attUpCoins [upIndex].ToString ();
			}
		}

		// Fill = (attribute/2 + curPlane + 0.5)/9, e.g. attribute 2 on plane 1 gives 2.5/9 ≈ 0.28.
		// Entry 3 previews the next step, entry 4 the full value, and the rest the current value,
		// so each array needs at least five sprites.
		for (int i=0; i<fire.Length; i++) {
			if (i == 3 && PCManager.PCManagerScript.pc [curPlane].fireAtt < PCManager.PCManagerScript.pc [curPlane].fireAttFull) {
				fire [i].fillAmount = (((PCManager.PCManagerScript.pc [curPlane].fireAtt + 1) / 2f) + curPlane + 0.5f) / 9f;
				dodge [i].fillAmount = (((PCManager.PCManagerScript.pc [curPlane].dodgeAtt + 1) / 2f) + curPlane + 0.5f) / 9f;
				armor [i].fillAmount = (((PCManager.PCManagerScript.pc [curPlane].armorAtt + 1) / 2f) + curPlane + 0.5f) / 9f;
			} else if (i == 4) {
				fire [i].fillAmount = ((PCManager.PCManagerScript.pc [curPlane].fireAttFull / 2f) + curPlane + 0.5f) / 9f;
				dodge [i].fillAmount = ((PCManager.PCManagerScript.pc [curPlane].dodgeAttFull / 2f) + curPlane + 0.5f) / 9f;
				armor [i].fillAmount = ((PCManager.PCManagerScript.pc [curPlane].armorAttFull / 2f) + curPlane + 0.5f) / 9f;
			} else {
				fire [i].fillAmount = ((PCManager.PCManagerScript.pc [curPlane].fireAtt / 2f) + curPlane + 0.5f) / 9f;
				dodge [i].fillAmount = ((PCManager.PCManagerScript.pc [curPlane].dodgeAtt / 2f) + curPlane + 0.5f) / 9f;
				armor [i].fillAmount = ((PCManager.PCManagerScript.pc [curPlane].armorAtt / 2f) + curPlane + 0.5f) / 9f;
			}

		}

		// The full-upgrade offer is shown exactly when a single step can still be bought.
		if (addAttButton [0].activeSelf) {
			NGUITools.SetActive (PowerfulUpgradeObj, true);
		} else {
			NGUITools.SetActive (PowerfulUpgradeObj, false);
		}

		//实例化飞机炫耀模型
		if (InstantiatePlaneShow != null) {
			Destroy (InstantiatePlaneShow);
		}
		InstantiatePlaneShow = (GameObject)Instantiate (PlaneShowObj);
		InstantiatePlaneShow.transform.parent = AddAttPanelObj.transform;
		InstantiatePlaneShow.transform.localPosition = Vector3.zero;
		InstantiatePlaneShow.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Two-phase check: a first call that sees the clip playing arms the latch, and the first later
	/// call that sees it stopped returns true and disarms it. If no call sees the clip playing, it
	/// keeps returning false.
	/// </summary>
	bool CheckUIAnima ()
	{
		if (checkAnima == false) {
			if (uiAnima.IsPlaying (planeAnima)) {
				checkAnima = true;
			}
		} else {
			if (!uiAnima.IsPlaying (planeAnima)) {
				checkAnima = false;
				return true;
			}
		}
		return false;
	}

	void NameAnimaPlay ()
	{
		playNameAnima = true;
	}

	void ChangePlaneFight ()
	{
		for (int i=0; i<Stars.Length; i++) {
			Stars [i].gameObject.SetActive (false);
		}
		// Plane N shows N+2 stars, so plane 3 needs five entries in Stars.
		for (int i=0; i<curPlane + 2; i++) {
			Stars [i].gameObject.SetActive (true);
		}
	}

	void ChangePlaneName ()
	{
		for (int i=0; i<planeName.Length; i++) {
			planeName [i].gameObject.SetActive (false);
		}
		planeName [curPlane].gameObject.SetActive (true);
	}

	void ChangePoint ()
	{
		for (int i=0; i<Point.Length; i++) {
			Point [i].spriteName = "blackPoint";
		}
		Point [curPlane].spriteName = "lightPoint";
	}

	void ChangeBuyButton ()
	{
		// Unlocked: yellow upgrade button with no lock or price. Locked: green buy button with a
		// lock, and a price with a gold icon for plane 1 or with yuanObj for planes 2 and 3.
		// MakePixelPerfect resizes the background after each sprite swap.
		if ((int)UIManager.planeUnlock [curPlane] == 1) {
			BuyBg.spriteName = "yellow";
			BuyBg.MakePixelPerfect ();
			BuySprite.spriteName = "upgrade01";
			lockObj.SetActive (false);

			NGUITools.SetActive (planePrice.gameObject, false);
			//当前价格图片隐藏
			NGUITools.SetActive (planePriceSprite.gameObject, false);
			yuanObj.SetActive (false);
						
		} else {
			if (curPlane == 1) {
				planePrice.text = price [curPlane].ToString ();
				planePriceSprite.spriteName = "gold";
				NGUITools.SetActive (planePriceSprite.gameObject, true);
				yuanObj.SetActive (false);
			} else if (curPlane == 2 || curPlane == 3) {
				planePrice.text = price [curPlane].ToString ();
				//当前价格图片隐藏
				NGUITools.SetActive (planePriceSprite.gameObject, false);
				yuanObj.SetActive (true);
			}
			
			BuyBg.spriteName = "green";
			BuyBg.MakePixelPerfect ();
			BuySprite.spriteName = "buy";
			lockObj.SetActive (true);

			NGUITools.SetActive (planePrice.gameObject, true);			
		}

		

		
	}

	void ChangePlane (bool Rewind)
	{
		// Picks the reverse clip when moving left and records it so that state 0 in Update knows
		// when to release the click lock.
		if (Rewind) {
			uiAnima.Play (planeAnima2 [curPlane]);
			planeAnima = planeAnima2 [curPlane];
		} else {
			uiAnima.Play (planeAnima1 [curPlane]);
			planeAnima = planeAnima1 [curPlane];
		}
		ChangeAtt ();
	}

	void ChangeArrow ()
	{
		// Arrows hide at the ends of the 0..3 range; Reset puts each arrow's tween back to its
		// start.
		if (curPlane == 0) {
			arrowObj [0].SetActive (false);
			arrowTP [0].Reset ();
		} else {
			arrowObj [0].SetActive (true);
			arrowTP [0].Reset ();
		}
		if (curPlane == 3) {
			arrowObj [1].SetActive (false);
			arrowTP [1].Reset ();
		} else {
			arrowObj [1].SetActive (true);
			arrowTP [1].Reset ();
		}
	}

	void AnimaFinish ()
	{
		UIManager.isClickButton = false;
		curButton = string.Empty;
	}

	void ButtonMessage (string name)
	{
		// Arrow clicks set this lock, and Update clears it when the switch clip ends; at an end of
		// the range it is cleared at once because no clip plays.
		if (UIManager.isClickButton)
			return;
		curButton = name;
		switch (curButton) {
		//右箭头
		case "HintArrowsR":
			if (UIManager.UIFocus == "selectPlane") {
				UIManager.isClickButton = true;
				if (curPlane < 3) {
					curPlane++;

					ChangePlane (false);
					ChangePlaneName ();
					ChangePlaneFight ();
					ChangePoint ();
				} else {
					UIManager.isClickButton = false;
				}
				ChangeArrow ();
			}
			break;
		//左箭头
		case "HintArrowsL":
			if (UIManager.UIFocus == "selectPlane") {
				UIManager.isClickButton = true;
				if (curPlane > 0) {
					curPlane--;

					ChangePlane (true);
					ChangePlaneName ();
					ChangePlaneFight ();
					ChangePoint ();
				} else {
					UIManager.isClickButton = false;
				}
				ChangeArrow ();
			}
			break;

		case "Return1":
			//是否是失败
			if (UIManager.isGameFail) {
				UIManager.UIManagerScript.UpdateMenu (UIManager.UISTATE.GameFail);
				Destroy (gameObject);
			} else if (UIManager.UIFocus == "UpAtt") {
				UIManager.UIFocus = "selectPlane";
				for (int i=0; i<SelectPlanesObj.Length; i++) {
					SelectPlanesObj [i].SetActive (true);
				}
				AttPanel ();
			}
			break;
		case "Return":
			if (UIManager.UIFocus == "selectPlane") {
				// The exit copies the camera's current pose into CameraA and uses it as the tween
				// start, so the camera moves from where it is; state 2 then waits for the tween to
				// end.
				if (UIManager.UIManagerScript.curGiftObj) {
					Destroy (UIManager.UIManagerScript.curGiftObj.gameObject);
				}
				UIManager.isClickButton = true;
				CameraA.position = uiAnimaCamera.transform.position;
				CameraA.rotation = uiAnimaCamera.transform.rotation;
				uiAnimaCamera.from = CameraA;
				NGUITools.SetActiveChildren (gameObject, false);
				uiAnimaCamera.Reset ();
				uiAnimaCamera.enabled = true;
				state = 2;
			}
			break;
		case "Confirm":
			if (UIManager.UIFocus == "selectPlane") {
				//如果当前飞机解锁
				if ((int)UIManager.planeUnlock [curPlane] == 1) {
					UIManager.isClickButton = true;
					PCManager.PCManagerScript.currentPC = curPlane;
					UIManager.UIManagerScript.UpdateMenu (UIManager.UISTATE.SelectLevels);
				} else {
					if (curPlane == 1) {
						if (UIManager.LessGold (price [curPlane])) {
							UIManager.planeUnlock [curPlane] = 1;
							ChangeBuyButton ();
							ChangeAtt ();
							UIManager.UIManagerScript.SaveData ();
							UIManager.isClickButton = true;
							PCManager.PCManagerScript.currentPC = curPlane;
							NewHandGiftObj.SetActive (false);
							UIManager.UIManagerScript.UpdateMenu (UIManager.UISTATE.SelectLevels);
						} else {
							PaymentUnityDemo.Buy (1, gameObject, "BuyPlane1");
						}
					} else if (curPlane == 2) {
						PaymentUnityDemo.Buy (8, gameObject, "BuyPlane2");
					} else if (curPlane == 3) {
						PaymentUnityDemo.Buy (9, gameObject, "BuyPlane3");
					}
				}
			}
			break;
		//今购买按钮
		case "Buy":
			BuyPlane ();
			break;
		//新手礼包购买
		case "BuyGift":
			PaymentUnityDemo.Buy (6, gameObject, "BuyNewHandGift");
			break;
		//新手飞机礼包关闭
		case "CloseGiftPlane":
			NewHandGiftPlaneObj.SetActive (false);
			break;
		//新手礼包按钮
		case "NewHandGift":
			NewHandGiftPlaneObj.SetActive (true);
			break;
		//未解锁飞机
		case "Lock":
			BuyPlane ();
			break;
		//付钱
		case "Pay":
			UIManager.isClickButton = true;
			UIManager.UIManagerScript.UpdateMenu (UIManager.UISTATE.GameShop);
			break;
		case "Coins":
			PaymentUnityDemo.Buy (1, gameObject, "AddGold");
			break;
		//能量槽升级购买
		case "UpCommon1":

			// Steps with upIndex 3 or 4 first try gold; if LessGold fails they go to payments
			// whose callbacks add gold and upgrade. Steps 0 to 2 always go through payment.
			int upIndex = PCManager.PCManagerScript.pc [curPlane].fireAttFull - PCManager.PCManagerScript.pc [curPlane].fireAtt - 1;

			bool moneyEnough;
			if (upIndex > 2) {
				if (UIManager.LessGold (PCManager.PCManagerScript.pc [curPlane].attUpCoins [upIndex])) {				
					moneyEnough = true;
				} else {
					moneyEnough = false;
				}
			} else {
				moneyEnough = false;
			}
			if (moneyEnough) {
				// All three attributes rise together, so fireAtt alone tracks the upgrade
				// progress.
				PCManager.PCManagerScript.pc [curPlane].fireAtt++;
				PCManager.PCManagerScript.pc [curPlane].dodgeAtt++;
				PCManager.PCManagerScript.pc [curPlane].armorAtt++;
				if (UIManager.playMusic) {
					NGUITools.PlaySound (UpAudio);
				}
				ChangeAtt ();
				UIManager.UIManagerScript.SaveData ();
			} else if (upIndex == 4) {
				PaymentUnityDemo.Buy (1, gameObject, "UpCommonGold1");
			} else if (upIndex == 3) {
				PaymentUnityDemo.Buy (1, gameObject, "UpCommonGold2");
			} else if (upIndex == 2) {
				PaymentUnityDemo.Buy (2, gameObject, "UpCommon");
			} else if (upIndex == 1) {
				PaymentUnityDemo.Buy (3, gameObject, "UpCommon");
			} else if (upIndex == 0) {
				PaymentUnityDemo.Buy (4, gameObject, "UpCommon");
			}
			break;
		//购买能量值升级
		case "PowerfulUpgrade":
			PaymentUnityDemo.Buy (5, gameObject, "PowerfulUpgradeMessage");
			break;
		}
	}

	/// <summary>
	/// Shared by "Buy" and "Lock". Unlocked: opens the upgrade panel, with focus set before
	/// AttPanel. Locked: same purchase rules as "Confirm", but the player stays on this screen and
	/// input is unlocked after a gold purchase.
	/// </summary>
	void BuyPlane ()
	{
		if (UIManager.UIFocus == "selectPlane") {
			//如果当前飞机解锁
			if ((int)UIManager.planeUnlock [curPlane] == 1) {
				UIManager.UIFocus = "UpAtt";
				for (int i=0; i<SelectPlanesObj.Length; i++) {
					SelectPlanesObj [i].SetActive (false);
				}
				AttPanel ();
			} else {
				if (curPlane == 1) {
					if (UIManager.LessGold (price [curPlane])) {
						UIManager.planeUnlock [curPlane] = 1;
						ChangeBuyButton ();
						if (UIManager.playMusic) {
							NGUITools.PlaySound (UpAudio);
						}
						ChangeAtt ();
						UIManager.isClickButton = false;
						UIManager.UIManagerScript.SaveData ();
						NewHandGiftObj.SetActive (false);
					} else {
						PaymentUnityDemo.Buy (1, gameObject, "BuyPlane1");
					}
				} else if (curPlane == 2) {
					PaymentUnityDemo.Buy (8, gameObject, "BuyPlane2");
				} else if (curPlane == 3) {
					PaymentUnityDemo.Buy (9, gameObject, "BuyPlane3");
				}
			}
		}
	}

	/// <summary>
	/// One payment raises all three attributes straight to their full values.
	/// </summary>
	void PowerfulUpgradeMessage (string result)
	{
		if (result == "Positive") {
			UIManager.ChangeAchievement (4);
			PCManager.PCManagerScript.pc [curPlane].fireAtt = PCManager.PCManagerScript.pc [curPlane].fireAttFull;
			PCManager.PCManagerScript.pc [curPlane].dodgeAtt = PCManager.PCManagerScript.pc [curPlane].dodgeAttFull;
			PCManager.PCManagerScript.pc [curPlane].armorAtt = PCManager.PCManagerScript.pc [curPlane].armorAttFull;
			if (UIManager.playMusic) {
				NGUITools.PlaySound (UpAudio);
			}
			ChangeAtt ();
			UIManager.UIManagerScript.SaveData ();
		}
	}

	void AddGold (string result)
	{
		if (result == "Positive") {
			UIManager.ChangeAchievement (4);
			UIManager.AddGold (100000);

			if (UIManager.playMusic) {
				NGUITools.PlaySound (UpAudio);
			}
			UIManager.UIManagerScript.SaveData ();
		}
	}

	/// <summary>
	/// A successful payment adds gold and also performs one upgrade step.
	/// </summary>
	void UpCommonGold1 (string result)
	{
		if (result == "Positive") {
			UIManager.ChangeAchievement (4);
			UIManager.AddGold (97000);
			PCManager.PCManagerScript.pc [curPlane].fireAtt++;
			PCManager.PCManagerScript.pc [curPlane].dodgeAtt++;
			PCManager.PCManagerScript.pc [curPlane].armorAtt++;

			if (UIManager.playMusic) {
				NGUITools.PlaySound (UpAudio);
			}
			ChangeAtt ();
			UIManager.UIManagerScript.SaveData ();
		}
	}

	void UpCommonGold2 (string result)
	{
		if (result == "Positive") {
			UIManager.ChangeAchievement (4);
			UIManager.AddGold (94000);
			PCManager.PCManagerScript.pc [curPlane].fireAtt++;
			PCManager.PCManagerScript.pc [curPlane].dodgeAtt++;
			PCManager.PCManagerScript.pc [curPlane].armorAtt++;
			if (UIManager.playMusic) {
				NGUITools.PlaySound (UpAudio);
			}
			ChangeAtt ();
			UIManager.UIManagerScript.SaveData ();
		}
	}

	void UpCommon (string result)
	{
		if (result == "Positive") {
			UIManager.ChangeAchievement (4);
			PCManager.PCManagerScript.pc [curPlane].fireAtt++;
			PCManager.PCManagerScript.pc [curPlane].dodgeAtt++;
			PCManager.PCManagerScript.pc [curPlane].armorAtt++;
			if (UIManager.playMusic) {
				NGUITools.PlaySound (UpAudio);
			}
			ChangeAtt ();
			UIManager.UIManagerScript.SaveData ();
		}
	}

	/// <summary>
	/// Besides unlocking plane 1 it adds gold and hides the starter gift button, since that gift
	/// also unlocks plane 1.
	/// </summary>
	void BuyPlane1 (string result)
	{
		if (result == "Positive") {
			UIManager.ChangeAchievement (4);
			UIManager.planeUnlock [curPlane] = 1;
			UIManager.AddGold (55000);

			ChangeBuyButton ();
			if (UIManager.playMusic) {
				NGUITools.PlaySound (UpAudio);
			}

			NewHandGiftObj.SetActive (false);

			ChangeAtt ();
			UIManager.UIManagerScript.SaveData ();
		}
	}

	void BuyPlane2 (string result)
	{
		if (result == "Positive") {
			UIManager.ChangeAchievement (4);
			UIManager.planeUnlock [curPlane] = 1;

			ChangeBuyButton ();
			if (UIManager.playMusic) {
				NGUITools.PlaySound (UpAudio);
			}
			
			ChangeAtt ();
			UIManager.UIManagerScript.SaveData ();
		}
		// The click lock is cleared whatever the payment result.
		UIManager.isClickButton = false;
	}

	void BuyPlane3 (string result)
	{
		if (result == "Positive") {
			UIManager.ChangeAchievement (4);
			UIManager.planeUnlock [curPlane] = 1;

			ChangeBuyButton ();
			if (UIManager.playMusic) {
				NGUITools.PlaySound (UpAudio);
			}
			
			ChangeAtt ();
			UIManager.UIManagerScript.SaveData ();
		}
		UIManager.isClickButton = false;
	}

	/// <summary>
	/// Always unlocks plane 1, not curPlane, and adds 3 to the first two skill counters. The buy
	/// button is redrawn by Update's per-frame ChangeBuyButton.
	/// </summary>
	void BuyNewHandGift (string result)
	{
		if (result == "Positive") {
			UIManager.ChangeAchievement (4);
			UIManager.planeUnlock [1] = 1;

			UIManager.skillNum [0] += 3;
			UIManager.skillNum [1] += 3;

			if (UIManager.playMusic) {
				NGUITools.PlaySound (UpAudio);
			}

			NewHandGiftPlaneObj.SetActive (false);
			NewHandGiftObj.SetActive (false);


			ChangeAtt ();
			UIManager.UIManagerScript.SaveData ();
		}
		UIManager.isClickButton = false;
	}
}
