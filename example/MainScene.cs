// The main scene, kept across loads: UIManager with the UI root, the menus' prefabs, PCManager, the SDK's object, the hangar.
using System;
using UnityEngine;

public static class MainScene
{
	static Transform holder;

	public static void Build()
	{
		// The payment object is kept inactive while its component is added and only switched on
		// once that component is in place; nothing else here points at it.
		GameObject pay = B.Go("PaymentUnityDemo");
		pay.SetActive(false);
		B.Add<PaymentUnityDemo>(pay);
		pay.SetActive(true);

		// The whole UI tree is built under this inactive root, and root.SetActive(true) at the end
		// of Build is the last step, so any new wiring belongs before it.
		GameObject root = B.Go("UIManager");
		root.SetActive(false);
		UIManager ui = B.Add<UIManager>(root);
		B.Add<AudioSource>(root);
		ui.music = new AudioClip[5];
		// Hidden holder for templates that are never shown in place: the plane prefabs, the gift,
		// the win tip, the plane show, the tutorial, the super gift and every menu object.
		holder = B.Go("Prefabs", root.transform).transform;
		holder.gameObject.SetActive(false);

		Transform uiRoot = B.Go("UI Root (2D)", root.transform).transform;
		// The orthographic UI camera parents the anchor, the text-effect parent and the message
		// panel, so all of them move with it.
		Camera cam = C<Camera>("Camera", uiRoot);
		cam.orthographic = true;
		ui.uiCamera = cam;
		ui.uiParent = B.Go("Anchor", cam.transform).transform;
		ui.texEffectsParent = B.Go("TexEffects", cam.transform).transform;
		// The message panel starts hidden, with its alpha tween disabled, and holds a message for
		// 2 seconds.
		GameObject msg = B.Go("MessagePanel", cam.transform);
		msg.SetActive(false);
		KV_MessagePanel panel = B.Add<KV_MessagePanel>(msg);
		B.Add<TweenAlpha>(msg).enabled = false;
		panel.MessageLable = Lbl("MessageLabel", msg.transform);
		panel.Time = 2f;
		ui.MessagePanelObj = msg;

		// Player must run before the menus, because SelectPlane's five-step attribute rows match
		// the full values of 5 set there.
		PCManager pcm = C<PCManager>("PCManager", root.transform);
		Player(pcm);
		C<KV_Audio>("KV_Audio", root.transform).AudioClipManager = new AudioClip[2];
		Hangar(root.transform);

		ui.giftObj = GiftPrefab();
		ui.winTipPrefab = WinTip();
		// One menu object per UISTATE value; currentMenu is indexed by (int)s, so the enum's
		// values must run from 0 to Length-1 without gaps.
		Array states = Enum.GetValues(typeof(UIManager.UISTATE));
		ui.currentMenu = new UIMenu[states.Length];
		foreach (UIManager.UISTATE s in states)
		{
			GameObject m = B.Go(s.ToString(), holder);
			Menu(s, m);
			// Drops.Join later finds GameRun through this slot, so the GameRun entry must hold the
			// object that carries the GameRun script; only GameRun gets depth 10, every other menu
			// gets 0.
			ui.currentMenu[(int)s] = new UIMenu { obj = m.transform, depth = s == UIManager.UISTATE.GameRun ? 10 : 0 };
		}
		root.SetActive(true);
	}

	// ---- helpers ----
	static T C<T>(string name, Transform p) where T : Component { return B.Add<T>(B.Go(name, p)); }
	/// <summary>
	/// A child that is active or inactive as asked; Gos and several menu parts use inactive ones
	/// for things revealed later.
	/// </summary>
	static GameObject G(string name, Transform p, bool active = true) { GameObject g = B.Go(name, p); g.SetActive(active); return g; }
	static UILabel Lbl(string name, Transform p, string text = "") { UILabel l = C<UILabel>(name, p); l.text = text; return l; }
	static UISprite Spr(string name, Transform p) { return C<UISprite>(name, p); }
	/// <summary>
	/// Sprites named name0..name(n-1), e.g. Sprs("Star", p, 5) makes Star0..Star4.
	/// </summary>
	static UISprite[] Sprs(string name, Transform p, int n)
	{
		UISprite[] a = new UISprite[n];
		for (int i = 0; i < n; i++) a[i] = Spr(name + i, p);
		return a;
	}
	static GameObject[] Gos(string name, Transform p, int n, bool active)
	{
		GameObject[] a = new GameObject[n];
		for (int i = 0; i < n; i++) a[i] = G(name + i, p, active);
		return a;
	}
	/// <summary>
	/// A template parked under the hidden holder rather than in a menu.
	/// </summary>
	static GameObject Prefab(string name) { return B.Go(name, holder); }

	// A button: MyUIButton sending "ButtonMessage" (or fn) with its name to the target.
	static GameObject Btn(string name, Transform p, Component target, string fn = "ButtonMessage")
	{
		// The 100×40×1 box is the touch area; GameRun reads it back with GetComponent<BoxCollider>
		// for its prop buttons.
		GameObject go = B.Go(name, p);
		B.Box(go, new Vector3(100, 40, 1));
		MyUIButton b = B.Add<MyUIButton>(go);
		// The message goes to the target's transform, and the button animates itself.
		b.sendTarget = target.transform;
		b.functionName = fn;
		b.tweenTarget = go.transform;
		return go;
	}

	// A tween that tells the menu "AnimaFinish" when a play ends (receiver null: tells nobody).
	static T Tw<T>(GameObject go, Component receiver, float duration = 0.3f) where T : UITweener
	{
		// Tweens start disabled so nothing plays while the scene is built. With a null receiver,
		// eventReceiver and callWhenFinished are left unset.
		T t = B.Add<T>(go);
		t.duration = duration;
		if (receiver != null)
		{
			t.eventReceiver = receiver.gameObject;
			t.callWhenFinished = "AnimaFinish";
		}
		t.enabled = false;
		return t;
	}
	/// <summary>
	/// Each of Help, About, GameWin, GameFail and Achievement gets exactly one position tween, on a
	/// child named Panel.
	/// </summary>
	static UITweener[] Panel(Transform menu, Component receiver) { return new UITweener[] { Tw<TweenPosition>(G("Panel", menu), receiver) }; }

	// ---- main-scene parts ----
	static void Player(PCManager pcm)
	{
		// Four playable planes, each prefab built by Planes.Build under the hidden holder, so
		// index i is the same plane everywhere.
		pcm.pc = new PC[4];
		for (int i = 0; i < 4; i++)
		{
			PC pc = new PC();
			pc.PCPrefab = Planes.Build(i, holder).transform;
			// The full level of 5 for fire, dodge and armour matches the five sprites per row in
			// SelectPlane's attribute panel.
			pc.fireAttFull = pc.dodgeAttFull = pc.armorAttFull = 5;
			pc.attUpCoins = new int[] { 6, 4, 2, 6000, 3000 };
			pc.buyPreFire = -1;
			pcm.pc[i] = pc;
		}
		// Star thresholds per level: level i needs 4000+1000i for two stars and 8000+2000i for
		// three, e.g. i = 9 gives 13000 and 26000; ten entries, like the ten level objects in
		// SelectLevels.
		pcm.star = new Star[10];
		for (int i = 0; i < 10; i++)
			pcm.star[i] = new Star { TwoStar = 4000 + 1000 * i, ThreeStar = 8000 + 2000 * i };
	}

	static void Hangar(Transform root)
	{
		// The hangar's clips are only names with lengths: the menu intro lasts 3 s, its loop 4 s,
		// and each plane clip, including the R variants, lasts 1 s.
		GameObject h = B.Go("Hangar", root, "UIAnimaTag");
		Animation anim = B.Add<Animation>(h);
		anim.SetClip("MainMenu", 3f);
		anim.SetClip("MainMenuLoop", 4f);
		foreach (string c in new string[] { "plane01", "plane02", "plane03", "plane04", "plane02R", "plane03R", "plane04R" })
			anim.SetClip(c, 1f);
		GameObject view = B.Go("HangarCamera", h.transform, "uiAnimaCameraTag");
		// The hangar camera eases to MenuView over 1 s and reports to no menu.
		TweenTransform tt = Tw<TweenTransform>(view, null, 1f);
		tt.to = B.Go("MenuView", h.transform).transform;
		B.Go("CameraA", root, "CameraA");
	}

	static Transform GiftPrefab()
	{
		GameObject g = Prefab("Gift");
		Gift gift = B.Add<Gift>(g);
		// The gift's wait state and its timer label share one child, so hiding Wait hides the
		// timer too; the button calls GetCoins on the gift instead of ButtonMessage.
		gift.wait = G("Wait", g.transform);
		gift.get = Btn("GetCoins", g.transform, gift, "GetCoins");
		gift.timeLabel = Lbl("giftTime", gift.wait.transform);
		return g.transform;
	}

	static Transform WinTip()
	{
		GameObject g = Prefab("WinTip");
		Lbl("winTip", g.transform, "Mission complete");
		// The win tip removes itself 5 s after it is shown.
		B.Add<KV_Destroy>(g).DestroyTime = 5f;
		return g.transform;
	}

	// ---- menus ----
	static void Menu(UIManager.UISTATE s, GameObject m)
	{
		Transform t = m.transform;
		switch (s)
		{
			case UIManager.UISTATE.MainMenu: MainMenu(m, t); break;
			case UIManager.UISTATE.SelectPlane: SelectPlane(m, t); break;
			case UIManager.UISTATE.SelectLevels: SelectLevels(m, t); break;
			case UIManager.UISTATE.Loading: Loading(m, t); break;
			case UIManager.UISTATE.GameRun: GameRun(m, t); break;
			case UIManager.UISTATE.GamePause: Pause(m, t); break;
			case UIManager.UISTATE.GameSetting: Setting(m, t); break;
			case UIManager.UISTATE.GameWin: GameWin(m, t); break;
			case UIManager.UISTATE.GameFail: GameFail(m, t); break;
			case UIManager.UISTATE.Help:
				Help help = B.Add<Help>(m);
				help.tween = Panel(t, help);
				Btn("Return", t, help);
				break;
			case UIManager.UISTATE.About:
				About about = B.Add<About>(m);
				about.tween = Panel(t, about);
				about.AboutText = Lbl("AboutText", t);
				Btn("Return", t, about);
				break;
			case UIManager.UISTATE.GameAchievement: Achievements(m, t); break;
		}
	}

	static void MainMenu(GameObject m, Transform t)
	{
		MainMenu mm = B.Add<MainMenu>(m);
		mm.anima = new UITweener[6];
		for (int i = 0; i < 6; i++)
			mm.anima[i] = Tw<TweenPosition>(Btn((i + 1).ToString(), t, mm), mm);
		mm.SetGroupObj = G("SetGroup", t, false);
		mm.VoideSlashObj = G("VoideSlash", Btn("8", mm.SetGroupObj.transform, mm).transform);
		mm.MoreGameButtonObj = Btn("7", mm.SetGroupObj.transform, mm);
		mm.MoreGameButtonObj.SetActive(false);
		mm.StartGameObj = G("StartGame", t);
		// These are the same glass prefabs PCManager gets in Drops.Join, because Drops.Prefab
		// returns one cached object per name.
		mm.GlassBroken = new GameObject[] { Drops.Prefab("Glass0"), Drops.Prefab("Glass1") };
	}

	static void SelectPlane(GameObject m, Transform t)
	{
		m.tag = "SelectPlaneTag";
		SelectPlane sp = B.Add<SelectPlane>(m);
		sp.panel = G("Panel", t).transform;
		sp.coinsLabel = Lbl("coinsLabel", t);
		Btn("Coins", t, sp);
		Btn("Pay", t, sp);
		sp.buttonObj = new GameObject[] { Btn("Confirm", t, sp), Btn("Return", t, sp) };

		Transform planes = G("Planes", t).transform;
		sp.SelectPlanesObj = new GameObject[] { planes.gameObject };
		sp.planeName = Sprs("PlaneName", planes, 4);
		sp.Stars = Sprs("Star", planes, 5);
		sp.Point = Sprs("Point", planes, 4);
		sp.arrowObj = new GameObject[] { Btn("HintArrowsL", planes, sp), Btn("HintArrowsR", planes, sp) };
		// The two arrow tweens are shared with KV_ButtonAnimation on the menu, so both scripts
		// drive the same tween objects.
		sp.arrowTP = new TweenPosition[] { Tw<TweenPosition>(sp.arrowObj[0], null), Tw<TweenPosition>(sp.arrowObj[1], null) };
		B.Add<KV_ButtonAnimation>(t.gameObject).ButtonTweenPosition = sp.arrowTP;
		sp.BuyObj = Btn("Buy", planes, sp);
		sp.BuySprite = Spr("BuySprite", sp.BuyObj.transform);
		sp.BuyBg = Spr("BuyBg", sp.BuyObj.transform);
		sp.UpPromptDotObj = G("UpPromptDot", sp.BuyObj.transform);
		sp.UpPromptDotLable = Lbl("upPromptDot", sp.UpPromptDotObj.transform);
		sp.lockObj = Btn("Lock", planes, sp);
		sp.LevelMaxObj = G("LevelMax", planes);
		sp.planePrice = Lbl("planePrice", planes);
		sp.planePriceSprite = Spr("PlanePriceSprite", planes);
		sp.yuanObj = G("Yuan", planes);
		sp.NewHandGiftObj = Btn("NewHandGift", t, sp);
		sp.NewHandGiftObj.SetActive(false);
		sp.NewHandGiftPlaneObj = G("NewHandGiftPlane", t, false);
		Btn("BuyGift", sp.NewHandGiftPlaneObj.transform, sp);
		Btn("CloseGiftPlane", sp.NewHandGiftPlaneObj.transform, sp);

		GameObject att = G("AttPanel", t);
		Transform a = att.transform;
		sp.attPanelTP = Tw<TweenPosition>(att, null);
		// The attribute panel slides to y 800; the 480×800 box on AttBlack is there to catch
		// touches behind the panel.
		sp.attPanelTP.to = new Vector3(0, 800, 0);
		sp.attBlackSprite = Spr("AttBlack", t);
		sp.attBlockCollider = B.Box(sp.attBlackSprite.gameObject, new Vector3(480, 800, 1));
		Btn("Return1", a, sp);
		sp.addAttButton = new GameObject[] { Btn("UpCommon1", a, sp) };
		sp.PowerfulUpgradeObj = Btn("PowerfulUpgrade", a, sp);
		sp.fire = Sprs("Fire", a, 5);
		sp.dodge = Sprs("Dodge", a, 5);
		sp.armor = Sprs("Armor", a, 5);
		sp.UpStars = Sprs("UpStar", a, 5);
		sp.UpStarsAfter = Sprs("UpStarAfter", a, 5);
		sp.LevelAfter = Spr("LevelAfter", a);
		sp.LevelLater = Spr("LevelLater", a);
		sp.Leveljiantou = Spr("LevelArrow", a);
		sp.GoldsSprite = Spr("GoldsSprite", a);
		sp.upLabel01 = Lbl("upPrice", a);
		sp.AddAttPanelObj = G("PlaneShowParent", a);
		// The plane preview is a template under the hidden holder, not a child of the attribute
		// panel, whose PlaneShowParent object is kept separately.
		sp.PlaneShowObj = PlaneShow();

		sp.DownSprite = G("DownSprite", t); Tw<TweenScale>(sp.DownSprite, null);
		sp.UpSprite = G("UpSprite", t); Tw<TweenColor>(sp.UpSprite, null);
		sp.ShuSprite = G("ShuSprite", t); Tw<TweenPosition>(sp.ShuSprite, null);
		sp.DiXiaSprite = G("DiXiaSprite", t); Tw<TweenPosition>(sp.DiXiaSprite, null);
	}

	static GameObject PlaneShow()
	{
		GameObject g = Prefab("PlaneShow");
		KV_PlaneShow show = B.Add<KV_PlaneShow>(g);
		// Four bullet templates, one per plane, and five active muzzle objects.
		show.PlaneShouBulletPrefabObj = new GameObject[4];
		for (int i = 0; i < 4; i++) show.PlaneShouBulletPrefabObj[i] = Prefab("ShowBullet" + i);
		show.PlaneSprite = Spr("PlaneSprite", g.transform);
		show.PlaneShouBulletFObj = Gos("Muzzle", g.transform, 5, true);
		return g;
	}

	static void SelectLevels(GameObject m, Transform t)
	{
		SelectLevels sl = B.Add<SelectLevels>(m);
		sl.Grid = G("Grid", t);
		sl.LevelObjs = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			GameObject lv = G(i.ToString(), sl.Grid.transform);
			// Ten level cards 300 apart along x (0 to 2700) at scale 0.8, each with a lock, a
			// child named by its index and three active star objects.
			lv.transform.localPosition = new Vector3(300 * i, 0, 0);
			lv.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			G("lock", lv.transform);
			G(i.ToString(), lv.transform);
			HideLevelStars stars = B.Add<HideLevelStars>(lv);
			stars.Stars = Gos("LevelStar", lv.transform, 3, true);
			sl.LevelObjs[i] = lv;
		}
		sl.ViewUICamera = G("ViewCamera", t);
		B.Add<UIViewport>(sl.ViewUICamera);
		// The 480×400 box is the drag area for choosing a level.
		B.Box(C<DragChooseLevel>("DragChooseLevel", t).gameObject, new Vector3(480, 400, 1));
		sl.MissionLabelObj = G("Missions", t);
		sl.LevelNameLabel = Lbl("levelName", sl.MissionLabelObj.transform);
		sl.LevelMissionLable = new UILabel[4];
		for (int i = 0; i < 4; i++) sl.LevelMissionLable[i] = Lbl("mission" + i, sl.MissionLabelObj.transform);
		sl.MissionDotsSprite = Sprs("MissionDot", sl.MissionLabelObj.transform, 4);
		sl.ComingSoonObj = G("ComingSoon", t);
		Lbl("comingSoon", sl.ComingSoonObj.transform, "Coming soon");
		sl.ConfirmBtn = Btn("Confirm", t, sl);
		Btn("Return", t, sl);
		sl.GameFacilityObj = G("Facility", t);
		sl.facility = new UISprite[3];
		string[] modes = { "Easy", "Normal", "Hard" };
		// Each difficulty button is also its own UISprite, and that sprite is what facility holds.
		for (int i = 0; i < 3; i++) sl.facility[i] = B.Add<UISprite>(Btn(modes[i], sl.GameFacilityObj.transform, sl));
		sl.Points = Sprs("Point", t, 10);
		sl.ArrowTFs = new Transform[] { G("ArrowL", t).transform, G("ArrowR", t).transform };
		sl.DownSprite = G("DownSprite", t); Tw<TweenScale>(sl.DownSprite, null);
		sl.UpSprite = G("UpSprite", t); Tw<TweenColor>(sl.UpSprite, null);
		sl.ShuSprite = G("ShuSprite", t); Tw<TweenPosition>(sl.ShuSprite, null);
		sl.DiXiaSprite = G("DiXiaSprite", t); Tw<TweenPosition>(sl.DiXiaSprite, null);
	}

	static void Loading(GameObject m, Transform t)
	{
		Loading ld = B.Add<Loading>(m);
		ld.load = G("LoadIcon", t).transform;
		ld.startObj = Btn("Start", t, ld);
		ld.GiftObj = G("GiftShow", t);
		ld.PlaneObj = G("PlaneOffer", t);
		// Both purchase objects start hidden.
		ld.BuyObjs = new GameObject[] { Btn("Buy", ld.PlaneObj.transform, ld), G("BuyTip", t) };
		ld.BuyObjs[0].SetActive(false);
		ld.BuyObjs[1].SetActive(false);
		ld.ps = C<ParticleSystem>("LoadParticles", t);
	}

	static void GameRun(GameObject m, Transform t)
	{
		// The tag and the GameRun script sit on the menu object itself; the two prop buttons'
		// boxes, wait sprites, skill sprites and count labels line up by index (0 = Skill01, 1 =
		// Skill02).
		m.tag = "GameRunTag";
		GameRun gr = B.Add<GameRun>(m);
		gr.lifeLabel = Lbl("lifeLabel", t);
		gr.goldLabel = Lbl("goldLabel", t);
		gr.scoreLabel = Lbl("scoreLabel", t);
		gr.bloodSprite = Spr("Blood", t);
		gr.fireSprite = Spr("FireType", t);
		Btn("Pause", t, gr);
		GameObject s1 = Btn("Skill01", t, gr), s2 = Btn("Skill02", t, gr);
		// Skill05 only sends its name to GameRun; no field refers to it.
		Btn("Skill05", t, gr);
		gr.propBox = new BoxCollider[] { s1.GetComponent<BoxCollider>(), s2.GetComponent<BoxCollider>() };
		gr.propWaitSprite = new UISprite[] { Spr("Wait01", s1.transform), Spr("Wait02", s2.transform) };
		gr.SkillSprite = new UISprite[] { Spr("Skill01Sprite", s1.transform), Spr("Skill02Sprite", s2.transform) };
		gr.skillLabel = new UILabel[] { Lbl("skill01Num", s1.transform), Lbl("skill02Num", s2.transform) };
		GameObject tip1 = G("Skill01Tip", s1.transform), tip2 = G("Skill02Tip", s2.transform);
		// The tip tweens of both skills last 0.5 s and report to nobody.
		gr.skill01Scale = Tw<TweenScale>(tip1, null, 0.5f);
		gr.skill01Color = Tw<TweenColor>(tip1, null, 0.5f);
		gr.skill02Scale = Tw<TweenScale>(tip2, null, 0.5f);
		gr.skill02Color = Tw<TweenColor>(tip2, null, 0.5f);
		gr.TeachMaskBoxs = new BoxCollider[] { B.Box(G("TeachMask0", t), Vector3.one), B.Box(G("TeachMask1", t), Vector3.one) };
		gr.Teach2Obj = G("Teach2", t, false);
		Lbl("teach2", gr.Teach2Obj.transform, "Tap the bomb");
		gr.TeachPanelTF = Teach();
		gr.superGiftObj = SuperGift();
		// Drops.Join assigns these same two prefabs again for each level.
		gr.ShieldWaveObj = Drops.Prefab("ShieldWave");
		gr.GoldObj = Drops.Prefab("Gold");
		ComboLabel combo = C<ComboLabel>("Combo", t);
		combo.label = Lbl("comboLabel", combo.transform);
		combo.Font = G("ComboFont", combo.transform);
		C<fps>("Fps", t).fpsLabel = Lbl("fpsLabel", t);
	}

	static Transform Teach()
	{
		GameObject g = Prefab("Teach");
		KV_Teach teach = B.Add<KV_Teach>(g);
		// Three tutorial pages start inactive, and only the first is switched on; each page's
		// button calls NextTeach.
		teach.TeachObjs = Gos("Teach", g.transform, 3, false);
		for (int i = 0; i < 3; i++)
		{
			Lbl("teach" + i, teach.TeachObjs[i].transform, "Tutorial page " + (i + 1));
			Btn("TeachNext", teach.TeachObjs[i].transform, teach, "NextTeach");
		}
		teach.TeachObjs[0].SetActive(true);
		return g.transform;
	}

	static GameObject SuperGift()
	{
		GameObject g = Prefab("SuperGift");
		GiftTip tip = B.Add<GiftTip>(g);
		Btn("close", g.transform, tip);
		Btn("buy", g.transform, tip);
		return g;
	}

	static void Pause(GameObject m, Transform t)
	{
		Pause p = B.Add<Pause>(m);
		Btn("Continue", t, p);
		Btn("Return", t, p);
		// Restart and Setting scale in 0.1 s and report AnimaFinish to Pause, while Continue,
		// Return and Vibrate have no tween.
		Tw<TweenScale>(Btn("Restart", t, p), p, 0.1f);
		GameObject set = Btn("Setting", t, p);
		Tw<TweenScale>(set, p, 0.1f);
		p.VoideSlashObj = G("VoideSlash", set.transform);
		p.VibrateSlashObj = G("VibrateSlash", Btn("Vibrate", t, p).transform);
		p.musicSprite = Spr("Music", t);
	}

	static void Setting(GameObject m, Transform t)
	{
		Setting s = B.Add<Setting>(m);
		GameObject panel = G("Panel", t);
		// The settings panel tweens between the From and To markers and tells Setting when it
		// finishes.
		s.anima = Tw<TweenTransform>(panel, s);
		s.anima.from = G("From", t).transform;
		s.anima.to = G("To", t).transform;
		s.music = new Transform[] { Btn("On", panel.transform, s).transform, Btn("Off", panel.transform, s).transform };
	}

	static void GameWin(GameObject m, Transform t)
	{
		GameWin w = B.Add<GameWin>(m);
		B.Add<AudioSource>(m);
		w.levelMission = Missions();
		w.tween = Panel(t, w);
		// The three win stars start hidden; six labels hold the per-enemy counts.
		w.StarsObj = Gos("WinStar", t, 3, false);
		w.curScoreLabel = Lbl("curScore", t);
		w.curGoldLabel = Lbl("curGold", t);
		w.scoreLabel = Lbl("totalScore", t);
		w.goldLabel = Lbl("totalGold", t);
		w.enemeLabel = new UILabel[6];
		for (int i = 0; i < 6; i++) w.enemeLabel[i] = Lbl("enemy" + i, t);
		Btn("Return", t, w);
		Btn("Next", t, w);
	}

	// GameWin.levelMission: each level's four missions as SelectLevels words them.
	public const int AllLandUnits = 12, AllLargeAircraft = 3, AllBoats = 3;
	static LevelMission[] Missions()
	{
		MissionType Combo = MissionType.Combo, More = MissionType.ScoreMore, Hurt = MissionType.HurtLess, Hard = MissionType.HardPass;
		// One row per level, four (type, number) pairs laid flat: column 2j is the type and 2j+1
		// its number, e.g. row 3 is Combo 1500, ScoreMore 10000, DestroyLandUnitsMore 11
		// (AllLandUnits - 1), HardPass 0.
		object[,] d = {
			{ Combo, 1000, More, 8000, MissionType.ScoreLess, 2000, Hard, 0 },
			{ Combo, 1000, Hurt, 1, MissionType.DestroyPlaneMore, 79, Hard, 0 },
			{ Combo, 1500, More, 10000, MissionType.DestroyLandUnitsMore, AllLandUnits - 1, Hard, 0 },
			{ Combo, 1500, Hurt, 1, MissionType.DestroyLargeAircraftMore, AllLargeAircraft - 1, Hard, 0 },
			{ Combo, 1800, More, 13000, MissionType.DestroyBatteryLess, 1, Hard, 0 },
			{ Combo, 1800, MissionType.DestroyLandUnitsMore, 10, Hard, 0, MissionType.HardScoreMore, 10000 },
			{ Combo, 2000, Hurt, 1, MissionType.DestroyBoatMore, AllBoats - 1, Hard, 0 },
			{ Combo, 2000, Hurt, 1, Hard, 0, MissionType.HardScoreMore, 6000 },
		};
		// Only eight levels get missions, and rows map to indices 0..7 in order.
		LevelMission[] lm = new LevelMission[8];
		for (int i = 0; i < 8; i++)
		{
			lm[i] = new LevelMission();
			// Every number in the table must be a boxed int, since (int) unboxing of any other
			// type throws; missionList must already hold at least four slots.
			for (int j = 0; j < 4; j++)
				lm[i].missionList[j] = new MissionList { missionType = (MissionType)d[i, 2 * j], MissionNumber = (int)d[i, 2 * j + 1] };
		}
		return lm;
	}

	static void GameFail(GameObject m, Transform t)
	{
		GameFail f = B.Add<GameFail>(m);
		f.tween = Panel(t, f);
		GameObject timer = G("Timer", t);
		// The countdown label starts at "10" and pulses with a 1 s scale tween that reports to
		// nobody.
		f.timerLabel = Lbl("timer", timer.transform, "10");
		f.timerTweenScale = Tw<TweenScale>(timer, null, 1f);
		f.Yuan = G("Yuan", t);
		f.UpPromptDotObj = G("UpPromptDot", t);
		f.UpPromptDotLable = Lbl("upPromptDot", f.UpPromptDotObj.transform);
		Btn("Return", t, f);
		Btn("Restart", t, f);
		Btn("Up", t, f);
		Btn("Resurgence", t, f);
	}

	static void Achievements(GameObject m, Transform t)
	{
		Achievement a = B.Add<Achievement>(m);
		a.tween = Panel(t, a);
		a.group = new Group[2];
		for (int p = 0; p < 2; p++)
		{
			// Two pages, with five achievements and then three; items are numbered across pages
			// (p*5+i), so page 1 holds Achievement5..7, and only page 0 starts visible.
			int n = p == 0 ? 5 : 3;
			Group g = new Group();
			g.obj = G("Page" + p, t, p == 0);
			g.itemTP = new TweenPosition[n];
			g.starSprite = new UISprite[n];
			g.bgSprite = new UISprite[n];
			g.CoinObj = new GameObject[n];
			for (int i = 0; i < n; i++)
			{
				GameObject item = G("Achievement" + (p * 5 + i), g.obj.transform);
				// Only each page's first item reports AnimaFinish to Achievement, so one finished
				// slide stands for the whole page.
				g.itemTP[i] = Tw<TweenPosition>(item, i == 0 ? a : null);
				g.starSprite[i] = Spr("Star", item.transform);
				g.bgSprite[i] = B.Add<UISprite>(item);
				g.CoinObj[i] = G("Coin", item.transform);
			}
			a.group[p] = g;
		}
		a.button = new UISprite[] { B.Add<UISprite>(Btn("Next", t, a)) };
		Btn("Return", t, a);
	}
}
