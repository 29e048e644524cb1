// Play in the example's level through the example's host, then the rules they rest on.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The tests read and write the game's static state (UIManager.skillNum, enemyNum, PCManager.blood
/// and life) directly, so each test sets the values it relies on before acting instead of trusting
/// what the boot leaves behind.
/// </summary>
public class PlayTests
{
	static UIManager UI { get { return UIManager.UIManagerScript; } }
	static PCManager PM { get { return PCManager.PCManagerScript; } }
	/// <summary>
	/// The data of the plane now in use. Tests change its fields (dodge, armorAtt, fireLevel,
	/// buyPreFire) directly to set up each case.
	/// </summary>
	static PC Plane { get { return PM.pc[PM.currentPC]; } }

	/// <summary>
	/// Runs each host command and fails at once when one reports that its target was not active, so
	/// a misnamed or hidden button cannot pass silently.
	/// </summary>
	static void Do(params string[] lines)
	{
		foreach (string line in lines)
			Assert.DoesNotContain("no active object", Game.Do(line));
	}

	// From the main menu to the first level's play; the tutorial opens 2 s in and stops time until its pages are read.
	static void Play(bool readTutorial = true)
	{
		TestHost.Boot();
		// Each tap names a button and the UI state that must follow it, so a menu that does not
		// advance stops the test here.
		Pilot.Tap("1", UIManager.UISTATE.SelectPlane);
		Pilot.Tap("Confirm", UIManager.UISTATE.SelectLevels);
		Pilot.Tap("Confirm", UIManager.UISTATE.Loading);
		Pilot.Tap("Start", UIManager.UISTATE.GameRun);
		// The tutorial is the sign that play has begun. If time has not stopped and Teach(Clone)
		// has not appeared within 4 s, the test fails.
		Assert.True(Pilot.Until(() => Time.timeScale == 0 && Game.Active("Teach(Clone)") != null, 4));
		if (readTutorial)
			Tutorial();
	}

	static void Tutorial()
	{
		// The number of pages is not fixed here. The loop ends only when Teach(Clone) is no longer
		// active, which is why the outcome is checked afterwards.
		while (Game.Active("Teach(Clone)") != null)
			Do("click TeachNext");
		Assert.Equal(1, UIManager.IntTeach);
		Assert.Equal(1f, Time.timeScale);
	}

	// No more enemies or enemy bullets: the rules below are checked one hit at a time.
	static void Quiet()
	{
		// Enemy planes are destroyed outright. Enemy bullets are pooled, so they are only
		// deactivated.
		UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("NpcCreat"));
		foreach (Transform t in UI.npcPlanes)
			UnityEngine.Object.Destroy(t.gameObject);
		foreach (Transform b in Pool("NpcBullet"))
			b.gameObject.SetActive(false);
		Plane.dodge = 100;
		// Destroy takes effect only at the end of the frame, so this wait lets the removals land
		// before the test goes on.
		Game.Wait(0.1f);
	}

	/// <summary>
	/// Pooled copies live under ObjectBuffer, in one child per prefab name. This returns that
	/// child, whose own children are the copies.
	/// </summary>
	internal static Transform Pool(string prefab) { return GameObject.Find("ObjectBuffer").transform.Find(prefab); }

	/// <summary>
	/// Counts the copies of a prefab now in use, judged by activeSelf. Tests compare this count
	/// before and after an action to see what was spawned.
	/// </summary>
	static int Active(string prefab)
	{
		int n = 0;
		foreach (Transform t in Pool(prefab))
			if (t.gameObject.activeSelf)
				n++;
		return n;
	}

	static Vector3 OnScreen(Transform t) { return UI.gameCamera.WorldToScreenPoint(t.position); }

	// A finger put down and moved, so that the plane heads for (x, y + 100) as PlaneCtrl steers.
	static void Steer(float x, float y)
	{
		// Two touches one pixel apart in x make a press followed by a move.
		Do("touch " + x + " " + y, "touch " + (x + 1) + " " + y);
	}

	static void SteerTo(Transform target)
	{
		Vector3 s = OnScreen(target);
		// Subtracting 100 cancels the 100 px lead of the steering, so the plane heads for the
		// target itself.
		Steer(s.x, s.y - 100);
	}

	/// <summary>
	/// Each entry of npcPlanes is a holder whose first child is the plane. Empty holders are
	/// skipped, and of the planes that pass the filter the nearest one by squared distance wins.
	/// Returns null when none qualify.
	/// </summary>
	static Transform Nearest(Func<Transform, bool> which)
	{
		Transform best = null;
		foreach (Transform t in UI.npcPlanes)
			if (t.childCount > 0 && which(t.GetChild(0)) && (best == null ||
				(t.GetChild(0).position - PM.pcObj.position).sqrMagnitude < (best.position - PM.pcObj.position).sqrMagnitude))
				best = t.GetChild(0);
		return best;
	}

	static int Kills()
	{
		int n = 0;
		foreach (int k in UIManager.enemyNum)
			n += k;
		return n;
	}

	// The enemy planes still flying.
	static int Planes()
	{
		int n = 0;
		foreach (Transform t in UI.npcPlanes)
			if (t.childCount > 0 && t.GetChild(0).gameObject.layer == 8)
				n++;
		return n;
	}

	// Plays on for a while; when the bomb tip stops the game (eight enemies on screen), the bomb is tapped.
	static void Fly(float seconds, Func<bool> done = null)
	{
		// Fly never fails by itself, because the result of Until is dropped. Callers assert what
		// they need afterwards, and without done it runs the full time.
		Pilot.Until(() =>
		{
			if (GameRun.game_run.Teach2Obj.activeSelf)
				Do("click Skill01");
			return done != null && done();
		}, seconds);
	}

	/// <summary>
	/// Hit waits on this, so damage is never applied while the plane is missing, dying or being
	/// reborn.
	/// </summary>
	static bool Alive() { return PM.pcObj != null && PM.pcState == PCManager.PCSTATE.shoot && !PCManager.IsRebirth; }

	static void Hit(int damage)
	{
		Assert.True(Pilot.Until(Alive, 5));
		PM.PCApplyDamage(damage);
	}

	static GameObject[] Fire(int type, int level)
	{
		FireType f = PM.pcObj.GetComponent<PlaneCtrl>().fireType[type];
		// fireType[type] holds one set of gun objects per fire level, so level runs 0 to 4.
		return new GameObject[][] { f.fire01, f.fire02, f.fire03, f.fire04, f.fire05 }[level];
	}

	static bool Firing(int type, int level) { return Array.TrueForAll(Fire(type, level), g => g.activeSelf); }

	[Fact]
	public void PlaneFliesInFollowsTheFingerShootsEnemiesAndPicksUpDrops()
	{
		Play();
		Assert.Equal(PCManager.PCSTATE.shoot, PM.pcState);
		Assert.True(PM.pcObj.GetComponent<PlaneCtrl>().enabled);
		Assert.InRange(OnScreen(PM.pcObj).y, 240, 250);
		Assert.True(Firing(0, 0));
		// Kept so that later the control is shown to have moved forward.
		float z = UI.control.position.z;

		Steer(400, 300);
		Game.Wait(1.5f);
		Assert.InRange(OnScreen(PM.pcObj).x, 380, 420);
		Assert.InRange(OnScreen(PM.pcObj).y, 380, 420);

		// Chase the drops until one raises the fire level; the enemies fire meanwhile.
		int frame = 0;
		bool fired = false;
		Fly(60, () =>
		{
			Transform drop = null;
			// Scans every pool for an active Props object higher than 100 px on screen and targets
			// its Trans child. The last one found wins.
			foreach (Transform pool in GameObject.Find("ObjectBuffer").transform)
				foreach (Transform p in pool)
					if (p.gameObject.activeSelf && p.GetComponent<Props>() != null && OnScreen(p).y > 100)
						drop = p.Find("Trans");
			fired |= Active("NpcBullet") > 0;
			// Because of the && short circuit, frame advances only while a drop is in sight.
			// Steering on every 15th such poll gives the plane time to move before the target
			// changes.
			if (drop != null && frame++ % 15 == 0)
				SteerTo(drop);
			return Plane.fireLevel > 0;
		});
		Assert.True(Plane.fireLevel > 0);
		Game.Wait(0.1f);
		Assert.True(Firing(0, Plane.fireLevel));
		Assert.False(Array.Exists(Fire(0, 0), g => g.activeSelf));

		int kills = UIManager.enemyNum[0] + UIManager.enemyNum[1];
		Assert.True(kills > 0);
		Assert.True(fired);
		Assert.True(UIManager.scoreTemp >= 20 * kills);
		Assert.True(UIManager.MaxComboPoint > 0);
		Fly(20);
		Assert.True(UI.control.position.z > z + 120);
		Transform terrain = GameObject.Find("Terrain").transform;
		Assert.True(terrain.GetChild(terrain.childCount - 1).localPosition.z >= 240);
		Do("labels");
		Assert.Equal(UIManager.scoreTemp.ToString(), GameRun.game_run.scoreLabel.text);
	}

	[Fact]
	public void HitsWearTheShieldAndBloodDeathCostsALifeAndTheLastOneLosesTheGame()
	{
		Play();
		// 30 is the full blood the plane is reborn with, so any hit that lands lowers lowest.
		int shield = UIManager.skillNum[1], lowest = 30;
		bool reborn = false, glass = false;
		int frame = 0;
		// Fly into the enemies until the game is lost.
		Fly(120, () =>
		{
			lowest = Math.Min(lowest, PCManager.blood);
			glass |= GameObject.Find("Glass0(Clone)") != null || GameObject.Find("Glass1(Clone)") != null;
			// Set once the plane is back in the shoot state on its last life with full blood.
			reborn |= PCManager.life == 1 && PM.pcState == PCManager.PCSTATE.shoot && PCManager.blood == 30;
			// Steering goes to the nearest flying enemy on every 10th live poll, so the plane
			// keeps running into enemies until the game is lost.
			if (Alive() && frame++ % 10 == 0)
			{
				Transform enemy = Nearest(e => e.gameObject.layer == 8);
				if (enemy != null)
					SteerTo(enemy);
			}
			return UI.uiState == UIManager.UISTATE.GameFail;
		});
		Assert.Equal(UIManager.UISTATE.GameFail, UI.uiState);
		Assert.True(UIManager.skillNum[1] < shield);
		Assert.True(lowest < 30);
		Assert.True(glass);
		Assert.True(reborn);
		Assert.True(UIManager.HurtNumber > 0);
		Assert.Equal(0, (int)PCManager.life);
		Assert.Equal(0, (int)PCManager.blood);
		Assert.NotNull(Game.Active("GameFail(Clone)"));
	}

	[Fact]
	public void TutorialBombTipBombShieldTheirPurchaseAndTheSuperGift()
	{
		// The tutorial is left open to show that time stays stopped while it is unread.
		Play(false);
		Assert.Equal(0, UIManager.IntTeach);
		Game.Wait(1);
		Assert.Equal(0f, Time.timeScale);
		Tutorial();

		// Eight enemies on screen: the bomb tip stops time and gives a bomb; the bomb ends the tip.
		int bombs = UIManager.skillNum[0];
		Assert.True(Pilot.Until(() => GameRun.game_run.Teach2Obj.activeSelf, 60));
		Assert.True(UIManager.ScreenNpcNum >= 8);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(bombs + 1, (int)UIManager.skillNum[0]);
		int killed = Kills(), planes = Planes();
		Do("click Skill01");
		Assert.Equal(2, UIManager.IntTeach);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(bombs, (int)UIManager.skillNum[0]);
		// Right after the bomb, Skill01 no longer has an enabled collider, so a second tap cannot
		// fire a second bomb.
		Assert.Contains("no enabled collider", Game.Do("click Skill01"));
		Assert.Equal(bombs, (int)UIManager.skillNum[0]);
		Assert.True(Pilot.Until(() => PCManager.pcSkill, 3));
		Game.Wait(1);
		// Every plane counted before the bomb must be among the kills by now.
		Assert.True(Kills() >= killed + planes);

		// The shield turns the enemy bullets into gold.
		Assert.True(Pilot.Until(() => Active("NpcBullet") > 0, 10));
		// With two shields, using one leaves one, so no purchase is asked for.
		UIManager.skillNum[1] = 2;
		int gold = Active("Gold"), bullets = Active("NpcBullet");
		Do("click Skill02");
		Assert.Equal(1, (int)UIManager.skillNum[1]);
		Assert.NotNull(PCManager.shieldTrans);
		// Every bullet on screen becomes at least one gold.
		Assert.True(Active("Gold") >= gold + bullets);

		// None left, the SDK is asked: PaymentTests.

		// The super gift stops play until it is closed.
		Do("click Skill05");
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(Game.Active("close"));
		Do("click close");
		Assert.Equal(UIManager.UISTATE.GameRun, UI.uiState);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void DamageGoesToTheShieldThenPastArmourToBloodAndDeathThenLoss()
	{
		Play();
		Quiet();
		// One shield takes the whole hit, so blood stays at 30.
		UIManager.skillNum[1] = 1;
		Hit(10);
		Assert.Equal(0, (int)UIManager.skillNum[1]);
		Assert.Equal(30, (int)PCManager.blood);

		// Damage 10 against armorAtt 50 still costs 1 point (30 to 29). Against armorAtt 2 it
		// costs 8 (29 to 21).
		Plane.armorAtt = 50;
		// Outlasts the 0.5 s of invincibility after the previous hit.
		Game.Wait(0.6f);
		Hit(10);
		Assert.Equal(29, (int)PCManager.blood);
		Plane.armorAtt = 2;
		Game.Wait(0.6f);
		Hit(10);
		Assert.Equal(21, (int)PCManager.blood);
		Hit(10);
		Assert.Equal(21, (int)PCManager.blood);   // still invincible for 0.5 s after a hit

		Game.Wait(0.6f);
		Hit(100);
		Assert.Equal(0, (int)PCManager.blood);
		Assert.Equal(PCManager.PCSTATE.death, PM.pcState);
		Game.Wait(0.1f);
		Assert.Equal(1, (int)PCManager.life);
		Assert.True(PM.pcObj == null);
		Assert.True(Pilot.Until(Alive, 6));
		Assert.Equal(30, (int)PCManager.blood);
		Assert.Equal(1, (int)UIManager.skillNum[1]);   // reborn with a shield

		// Without a shield, the next hit on the last life is fatal.
		UIManager.skillNum[1] = 0;
		Hit(100);
		Game.Wait(0.1f);
		Assert.Equal(0, (int)PCManager.life);
		Assert.Equal(PCManager.PCSTATE.deathWait, PM.pcState);
		Assert.True(Active("FireUp") >= 5);
		// After 3.6 s the game still runs. Within one more second it fails.
		Game.Wait(3.5f);
		Assert.Equal(UIManager.UISTATE.GameRun, UI.uiState);
		Assert.True(Pilot.Until(() => UI.uiState == UIManager.UISTATE.GameFail, 1));
	}

	[Fact]
	public void FireLevelsUpDownFullTypeAndBoughtFireRolledBackByDeath()
	{
		Play();
		Quiet();
		// One FireUp raises the level from 0 to 1. Three more reach 4, the top, where the effect
		// and a wingman appear.
		PM.FireUp();
		Game.Wait(0.1f);
		Assert.Equal(1, Plane.fireLevel);
		Assert.True(Firing(0, 1));
		Assert.False(Firing(0, 0));
		PM.FireUp();
		PM.FireUp();
		PM.FireUp();
		Game.Wait(0.1f);
		Assert.Equal(4, Plane.fireLevel);
		Assert.True(PM.pcObj.Find("Effect").gameObject.activeSelf);
		Assert.NotNull(GameObject.Find("Wingman0(Clone)"));
		// At level 4 a further FireUp sets isFireMaxIng. FireFull below clears it again.
		PM.FireUp();
		Assert.True(PCManager.isFireMaxIng);
		PM.FireDown();
		PM.FireDown();
		Game.Wait(0.1f);
		Assert.Equal(2, Plane.fireLevel);
		Assert.True(Firing(0, 2));
		PM.FireFull();
		Assert.Equal(4, Plane.fireLevel);
		Assert.False(PCManager.isFireMaxIng);

		Plane.fireLevel = 1;
		Plane.buyPreFire = -1;   // as a death leaves it (GetData's default on a fresh install is 0)
		// Buying from level 1 gives level 3. buyPreFire keeps the level before the purchase, and
		// changing type leaves it alone.
		PM.BuyFire();
		Assert.Equal(3, Plane.fireLevel);
		Assert.Equal(1, Plane.buyFire);
		Assert.Equal(1, Plane.buyPreFire);
		// Types cycle through three: two changes from 0 give 2, and a third wraps back to 0.
		PM.ChangeType();
		Game.Wait(0.1f);
		PM.ChangeType();
		Game.Wait(0.1f);
		Assert.Equal(2, Plane.fireType);
		Assert.True(Firing(2, 3));
		Assert.False(Firing(1, 3));   // the type left behind stops firing
		Assert.Equal(1, Plane.buyPreFire);
		PM.ChangeType();
		Assert.Equal(0, Plane.fireType);
		Game.Wait(0.1f);
		Assert.True(Firing(0, 3));

		// Death rolls the bought level back: it drops one FireUp a level up to the level before buying.
		int drops = Active("FireUp");
		UIManager.skillNum[1] = 0;
		Game.Wait(0.6f);
		Hit(1000);
		Game.Wait(0.1f);
		// From 3 back to buyPreFire 1 is two levels, hence two drops. The plane then restarts at
		// level 0 with the purchase cleared.
		Assert.Equal(drops + 2, Active("FireUp"));
		Assert.Equal(0, Plane.fireLevel);
		Assert.Equal(0, Plane.buyFire);
		Assert.Equal(-1, Plane.buyPreFire);
	}

	[Fact]
	public void EachDropTypeGivesItsEffectAndGoesBackToThePool()
	{
		Play();
		Quiet();
		Func<string, GameObject> take = name =>
		{
			// The drop is spawned on the plane and DestroyThis is called directly, so its effect
			// applies and it returns to the pool without waiting for a collision.
			GameObject p = ObjectBuffer.InstantiateObject(Drops.Prefab(name), PM.pcObj.position, Quaternion.identity);
			p.GetComponent<Props>().DestroyThis();
			Assert.False(p.activeSelf);
			return p;
		};
		// A Blood drop refills from 10 to the full 30.
		PCManager.blood = 10;
		take("Blood");
		Assert.Equal(30, (int)PCManager.blood);
		int life = PCManager.life;
		take("Life");
		Assert.Equal(life + 1, (int)PCManager.life);
		take("FireUp");
		Assert.Equal(1, Plane.fireLevel);
		take("FireFull");
		Assert.Equal(4, Plane.fireLevel);
		Assert.NotNull(GameObject.Find("Wingman0(Clone)"));
		Game.Wait(9.5f);
		Assert.Equal(3, Plane.fireLevel);   // the wingmen leave after 7 s and the fire goes back to level 3
		take("Wingman1");
		Assert.NotNull(GameObject.Find("WingmanR(Clone)"));
		int gold = UIManager.goldsTemp;
		take("Gold");
		Assert.Equal(gold + 10, (int)UIManager.goldsTemp);
		int shields = UIManager.skillNum[1];
		take("Shield");
		Assert.Equal(shields + 1, (int)UIManager.skillNum[1]);
		Assert.NotNull(PCManager.shieldTrans);
	}

	[Fact]
	public void RewardDropsByTheLevelsChanceBands()
	{
		Play();
		Quiet();
		Func<float[], string> drop = chances =>
		{
			string[] names = { "FireUp", "FireFull", "Blood", "Shield", "Gold" };
			int[] before = Array.ConvertAll(names, Active);
			RandomProps r = ((GameObject)UnityEngine.Object.Instantiate(Drops.Prefab("Reward"))).GetComponent<RandomProps>();
			Drops.Chances(r, chances[0], chances[1], chances[2], chances[3], chances[4], 1);
			Game.Wait(0.1f);
			Assert.Null(GameObject.Find("Reward(Clone)"));
			for (int i = 0; i < names.Length; i++)
				if (Active(names[i]) > before[i])
					return names[i];
			return null;
		};
		// Reset to 0 so the first roll in the first band may still give FireUp.
		UIManager.Fire1Number = 0;
		Assert.Equal("FireUp", drop(new float[] { 100, 0, 0, 0, 0 }));
		Assert.Equal(1, UIManager.Fire1Number);
		Assert.Equal("Gold", drop(new float[] { 100, 0, 0, 0, 0 }));   // past Fire1Number, Fire1After counts
		// The bands are shifted against the names: the second chance gives FireUp, the third
		// FireFull, the fourth Blood and the fifth Shield. With every chance at 0 the result is
		// Gold.
		Assert.Equal("FireUp", drop(new float[] { 0, 100, 0, 0, 0 }));
		Assert.Equal("FireFull", drop(new float[] { 0, 0, 100, 0, 0 }));
		Assert.Equal("Blood", drop(new float[] { 0, 0, 0, 100, 0 }));
		Assert.Equal("Shield", drop(new float[] { 0, 0, 0, 0, 100 }));
		Assert.Equal("Gold", drop(new float[] { 0, 0, 0, 0, 0 }));
	}

	[Fact]
	public void MissileDamageGrowsWithTheFireAttribute()
	{
		Play();
		Quiet();
		foreach (FlowerAttribute f in PM.pcObj.GetComponentsInChildren<FlowerAttribute>())
			f.enabled = false;
		Func<int, int> damage = fireAtt =>
		{
			Plane.fireAtt = fireAtt;
			Transform holder = new GameObject("Target").transform;
			holder.parent = UI.npcPlanes;
			Transform target = ((GameObject)UnityEngine.Object.Instantiate(GameObject.Find("Level").transform.Find("Prefabs/NpcPlane").gameObject)).transform;
			target.position = PM.pcObj.position + new Vector3(0, 0, 25);
			target.parent = holder;
			Game.Wait(0.1f);
			int blood = target.GetComponent<NpcPlane01>().maxBlood;
			ObjectBuffer.InstantiateObject(Drops.Prefab("PCBullet05"), PM.pcObj.position, Quaternion.identity);
			Pilot.Until(() => target.GetComponent<NpcPlane01>().maxBlood < blood, 1);
			int left = target.GetComponent<NpcPlane01>().maxBlood;
			UnityEngine.Object.Destroy(holder.gameObject);
			return blood - left;
		};
		Assert.Equal(5, damage(0));    // 7 - 2
		Assert.Equal(8, damage(5));    // (int)(7 + 7 * 0.5) - 2
		Assert.Equal(12, damage(10));  // 7 * 2 - 2
	}
}
