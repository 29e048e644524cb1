// Bosses: each level's boss fought from the example's menus to the won screen, then the rules.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// A player with a saved game that has reached the level (levels unlocked, tutorials read, the first plane's three
// attributes bought to 5), who steers under a target and lets the plane fire.
static class Pilot
{
	static UIManager UI { get { return UIManager.UIManagerScript; } }

	/// <summary>
	/// Polls the condition once per simulated frame of 1/30 s, for at most seconds × 30 frames (15
	/// s gives 450 waits). The final done() call lets a condition that came true on the last wait
	/// still count.
	/// </summary>
	public static bool Until(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds * 30 && !done(); i++)
			Game.Wait(1 / 30f);
		return done();
	}

	/// <summary>
	/// The click is repeated on every poll while the state is not yet reached and the button is
	/// active. A button that appears late, or a click lost during a transition, is therefore
	/// retried, and clicking stops as soon as the state matches. The test fails with the message
	/// after 15 s.
	/// </summary>
	public static void Tap(string button, UIManager.UISTATE state)
	{
		Assert.True(Until(() =>
		{
			if (UI.uiState != state && Game.Active(button) != null)
				Game.Do("click " + button);
			return UI.uiState == state;
		}, 15), button + " did not lead to " + state);
	}

	// Into the level's play; bossTime, when given, calls the boss that many seconds after the level loads.
	public static void Start(int level, float bossTime = 0)
	{
		// Boot starts on a fresh save folder, so the progress written below belongs to this test
		// alone.
		TestHost.Boot();
		// Unlocks indices 1 to level; for level 0 the loop writes nothing.
		for (int i = 1; i <= level; i++)
			PlayerPrefs.SetInt("levelUnlock" + i, 1);
		PlayerPrefs.SetInt("IntTeach", 2);
		foreach (string a in new[] { "fireAtt0", "dodgeAtt0", "armorAtt0" })
			PlayerPrefs.SetInt(a, 5);
		// Rebooting on the same folder makes the game load the values just written into
		// PlayerPrefs.
		TestHost.Restart();
		Tap("1", UIManager.UISTATE.SelectPlane);
		Tap("Confirm", UIManager.UISTATE.SelectLevels);
		Assert.Equal(level, UIManager.curLevelID);
		Tap("Confirm", UIManager.UISTATE.Loading);
		// The spawner's bossTime is set once its NpcCreat object exists during Loading and before
		// Start is tapped. A bossTime of 0 leaves the level's own timing.
		if (bossTime > 0)
		{
			Assert.True(Until(() => GameObject.FindWithTag("NpcCreat") != null, 5));
			GameObject.FindWithTag("NpcCreat").GetComponent<NpcCreate>().bossTime = bossTime;
		}
		Tap("Start", UIManager.UISTATE.GameRun);
	}

	/// <summary>
	/// Searched again on every use, so it follows the current scene and is null once no Boss
	/// component is left.
	/// </summary>
	public static Boss Boss { get { return (Boss)UnityEngine.Object.FindObjectOfType(typeof(Boss)); } }

	// The boss's parts that can be hit now.
	public static List<Transform> Parts()
	{
		List<Transform> l = new List<Transform>();
		Boss b = Boss;
		if (b != null)
			foreach (BoxCollision c in b.transform.root.GetComponentsInChildren<BoxCollision>())
				if (c.gameObject.layer == 8)
					l.Add(c.transform);
		return l;
	}

	static bool OnScreen(Transform t)
	{
		// Besides layer 8, the unit's screen point must lie inside the screen width and above y
		// 250. A unit at y 200 is rejected even though it is visible.
		Vector3 s = UI.gameCamera.WorldToScreenPoint(t.position);
		return t.gameObject.layer == 8 && s.x > 0 && s.x < Screen.width && s.y > 250 && s.y < Screen.height;
	}

	// What to fly under: what the game lists as the boss's targets, its other open parts, the boss, a unit in view.
	public static Transform Target()
	{
		// The first usable candidate in this order wins. Null means nothing to steer under. The `t
		// &&` test skips destroyed entries through Unity's object-to-bool conversion.
		foreach (Transform t in UIManager.npcBoss)
			if (t && t.gameObject.layer == 8)
				return t;
		List<Transform> parts = Parts();
		if (parts.Count > 0)
			return parts[0];
		if (Boss != null && Boss.gameObject.layer == 8)
			return Boss.transform;
		foreach (Transform u in UI.npcTanks)
		{
			if (OnScreen(u))
				return u;
			foreach (BoatCollision b in u.GetComponentsInChildren<BoatCollision>())
				if (OnScreen(b.transform))
					return b.transform;
		}
		return null;
	}

	// Plays until done or the time runs out: steers (the plane heads 100 above the finger), reads the bomb tip,
	// and, when bombs is set, drops a bomb on three or more open parts.
	public static bool Fly(Func<bool> done, float seconds, bool bombs = false, Action each = null)
	{
		// Starting at -10 lets the first bomb go at once, since Time.time is then already past
		// bombAt + 4. Later bombs are at least 4 s apart.
		float bombAt = -10;
		for (int i = 0; i < seconds * 30; i++)
		{
			// done is checked before the hook and steering, so the hook sees each frame's state
			// before this pass acts on it.
			if (done())
				return true;
			if (each != null)
				each();
			// While a tutorial holds time at 0, clicking Skill01 is what moves play on.
			if (Time.timeScale == 0 && UIManager.IsTeach && Game.Active("Skill01") != null)
				Game.Do("click Skill01");
			Transform t = Target();
			if (t != null && PCManager.PCManagerScript.pcObj != null)
			{
				Vector3 s = UI.gameCamera.WorldToScreenPoint(t.position);
				// The touch y is fixed at 140, which puts the plane near screen y 240, 100 above
				// the finger. The x is clamped to 20–460, so a target at screen x 600 gives a
				// touch at 460.
				Game.Do("touch " + Mathf.Clamp(s.x, 20, 460) + " 140");
			}
			else
				Game.Wait(1 / 30f);
			// A bomb needs at least three open parts, a bomb in stock (skillNum[0] above 0) and 4
			// s since the last drop.
			if (bombs && Parts().Count >= 3 && UIManager.skillNum[0] > 0 && Time.time > bombAt + 4)
			{
				bombAt = Time.time;
				Game.Do("click Skill01");
			}
		}
		return done();
	}

	public static bool Won() { return UI.uiState == UIManager.UISTATE.GameWin; }
}

public class BossTests
{
	static UIManager UI { get { return UIManager.UIManagerScript; } }

	// Plays the level with the boss called at 5 s until the won screen; returns the boss's rounds: each new set of
	// targets that it gave UIManager.npcBoss, names joined.
	static List<string> Fight(int level, bool bombs, Action each = null)
	{
		Pilot.Start(level, 5);
		List<string> rounds = new List<string>();
		Assert.True(Pilot.Fly(Pilot.Won, 60, bombs, () =>
		{
			// FindAll with `t => t` drops destroyed targets, and "(Clone)" is stripped so names
			// match prefab names. For example, [BOSS09_0(Clone), destroyed, BOSS09_1(Clone)] gives
			// "BOSS09_0,BOSS09_1".
			string names = string.Join(",", Array.ConvertAll(Array.FindAll(UIManager.npcBoss, t => t), t => t.name.Replace("(Clone)", "")));
			// Empty sets are skipped and only a change from the last recorded set is added. A set
			// that comes back after a different one is recorded again.
			if (names != "" && (rounds.Count == 0 || rounds[rounds.Count - 1] != names))
				rounds.Add(names);
			if (each != null)
				each();
		}), "not won: " + Game.Status());
		// After the won screen, the win flag must be set and no part may be left on layer 8.
		Assert.True(UIManager.IsGameWin);
		Assert.Empty(Pilot.Parts());
		return rounds;
	}

	[Fact]
	public void Boss01FliesWithTheFlightThroughItsAnimationsAndFalls()
	{
		bool played = false;
		// `|=` keeps the flag once idle0 has been seen playing on any frame.
		List<string> rounds = Fight(0, false, () => played |= Pilot.Boss != null && ((Boss01)Pilot.Boss).parent.animation.IsPlaying("idle0"));
		Assert.Equal(new[] { "Boss" }, rounds);
		Assert.True(played);
	}

	[Fact]
	public void Boss09OpensFourPairsOfGunsAsTheFlightCatchesUp()
	{
		float fastest = 0;
		bool apart = true;
		List<string> rounds = Fight(1, true, () =>
		{
			// Tracks the peak flight speed and whether the first two listed targets ever shared a
			// position.
			fastest = Math.Max(fastest, UI.controlScript.moveSpeed);
			apart &= UIManager.npcBoss.Length < 2 || UIManager.npcBoss[0].position != UIManager.npcBoss[1].position;
		});
		Assert.Equal(new[] { "BOSS09_0,BOSS09_1", "BOSS09_2,BOSS09_4", "BOSS09_5,BOSS09_6", "BOSS09_8,BOSS09_9" }, rounds);
		Assert.True(apart);
		// Speed peaks at 15 during the fight and is back at 6 after the win.
		Assert.Equal(15, fastest);
		Assert.Equal(6, UI.controlScript.moveSpeed);
	}

	[Fact]
	public void Boss11StopsTheFlightOpensItsGunInTurnsAndDiesWithItsBody()
	{
		float slowest = 99;
		bool opened = false, firesDead = false;
		List<string> rounds = Fight(2, false, () =>
		{
			slowest = Math.Min(slowest, UI.controlScript.moveSpeed);
			opened |= Pilot.Parts().Exists(p => p.name == "BOSS11_01");
			Boss11 boss = (Boss11)Pilot.Boss;
			// Records whether any of the boss's guns was still enabled on a frame where its body's
			// blood had reached 0; the test requires this never happened.
			firesDead |= boss != null && boss.boss.currentBlood <= 0 && Array.Exists(boss.flower, f => f.enabled);
		});
		// A minimum speed of 0 shows the flight was brought to a stop.
		Assert.Equal(0, slowest);
		Assert.True(opened);
		Assert.False(firesDead);
		Assert.True(GameObject.Find("BOSS11_06").GetComponent<BoxCollision>().currentBlood <= 0);
	}

	[Fact]
	public void Boss04LowersTheViewStopsItAndSwaysUntilItsFourGunsAreDown()
	{
		// enter starts at 0, so only positions left of 0 lower it; the boss must reach exactly
		// -40. right starts at -99 so any x raises it.
		float lowest = 999, enter = 0, right = -99;
		List<string> rounds = Fight(3, true, () =>
		{
			lowest = Math.Min(lowest, UI.control.position.y);
			if (Pilot.Boss != null)
			{
				enter = Math.Min(enter, Pilot.Boss.transform.position.x);
				right = Math.Max(right, Pilot.Boss.transform.position.x);
			}
		});
		Assert.Equal(new[] { "0,1,2,3" }, rounds);
		Assert.InRange(lowest, 50, 54);
		Assert.Equal(-40, enter);
		Assert.True(right >= 0);
	}

	[Fact]
	public void Boss05LosesItsFourGunsThenItsBody()
	{
		List<string> rounds = Fight(4, true);
		Assert.Equal(new[] { "0,1,2,3", "Boss05" }, rounds);
	}

	[Fact]
	public void Boss06PlaysItsEntryThenFightsUntilItsBloodIsGone()
	{
		bool entry = false;
		int blood = 999;
		List<string> rounds = Fight(5, false, () =>
		{
			entry |= Pilot.Boss != null && ((Boss06)Pilot.Boss).anim.IsPlaying("Boss06_01");
			// Holds the lowest maxBlood seen while a boss exists, so the fight must take it to 0
			// or below.
			blood = Pilot.Boss != null ? Math.Min(blood, Pilot.Boss.maxBlood) : blood;
		});
		Assert.Equal(new[] { "Boss" }, rounds);
		Assert.True(entry);
		Assert.True(blood <= 0);
	}

	[Fact]
	public void Boss07FightsThreeRoundsOfParts()
	{
		List<string> rounds = Fight(6, true);
		Assert.Equal(3, rounds.Count);
		Assert.Equal("BOSS07_16,BOSS07_15,2,3,4,5,6", rounds[0]);
		Assert.Equal("7,8,9,10,11,12,13,14", rounds[1]);
		Assert.Equal("BOSS07_03,BOSS07_02,15,16,BOSS07_04", rounds[2]);
	}

	[Fact]
	public void Boss08RisesOpensTwoGunsThenBacksDownAndOpensThree()
	{
		float highest = -99;
		List<string> rounds = Fight(7, true, () => highest = Pilot.Boss == null ? highest : Math.Max(highest, Pilot.Boss.transform.position.y));
		Assert.Equal(new[] { "0,1", "2,BOSS08_03,BOSS08_02" }, rounds);
		// The boss's highest point must fall between -2.5 and -1.5.
		Assert.InRange(highest, -2.5f, -1.5f);
	}

	// The rules, on copies of the bosses made in a running level.
	static GameObject Copy(int level)
	{
		// The built original stays under an inactive holder, so its objects and scripts stay
		// inactive. The copy, instantiated without a parent, is the active one, and the 0.1 s wait
		// lets it start up.
		GameObject holder = new GameObject("holder");
		holder.SetActive(false);
		GameObject boss = (GameObject)UnityEngine.Object.Instantiate(Bosses.Build(level, holder.transform));
		boss.transform.position = new Vector3(300, 50, 0);
		Game.Wait(0.1f);
		return boss;
	}

	[Fact]
	public void BoxCollisionBloodGrowsOnNormalAndItsDeathTellsTheBossItsName()
	{
		Pilot.Start(0);
		// At facility 2 a part's blood is 15 × 1.5 = 22.5. 22 damage leaves 0.5, so the part stays
		// on layer 8, and 1 more drops it to layer 0.
		UIManager.gameFacilityValue = 2;
		Boss07 boss = Copy(6).GetComponent<Boss07>();
		BoxCollision part = boss.obj[0].GetComponent<BoxCollision>();
		Assert.Equal(15 * 1.5f, part.currentBlood);
		part.gameObject.layer = 8;
		boss.flower[0].enabled = true;
		boss.anima[0].Play("Rotate01");
		part.SendMessage("ApplyDamage", 22);
		Assert.Equal(8, part.gameObject.layer);
		part.SendMessage("ApplyDamage", 1);
		Assert.Equal(0, part.gameObject.layer);
		Assert.False(boss.flower[0].enabled);
		Assert.False(boss.anima[0].IsPlaying("Rotate01"));   // Boss07.MyDead("BOSS07_16")
	}

	[Fact]
	public void BossDiesWhenItsBloodIsGoneAndWinsTheLevel()
	{
		Pilot.Start(0);
		// With facility 2, maxBlood is 600. 599 damage leaves 1 and keeps the boss hittable. The
		// last point moves it to layer 0, disables the Pause collider, sets the win flag within
		// 0.1 s and shows the won screen within 9 s.
		UIManager.gameFacilityValue = 2;
		Boss06 boss = Copy(5).GetComponentInChildren<Boss06>();
		Assert.Equal(600, boss.maxBlood);
		boss.ApplyDamage(599);
		Assert.Equal(8, boss.gameObject.layer);
		Assert.True(GameObject.Find("Pause").GetComponent<BoxCollider>().enabled);
		boss.ApplyDamage(1);
		Assert.Equal(0, boss.gameObject.layer);
		Assert.False(GameObject.Find("Pause").GetComponent<BoxCollider>().enabled);
		Game.Wait(0.1f);
		Assert.True(UIManager.IsGameWin);
		Assert.True(Pilot.Until(Pilot.Won, 9));
	}

	[Fact]
	public void AGunTurnedOffAndOnAgainFiresAtItsOwnRate()
	{
		Pilot.Start(0);
		GameObject gun = new GameObject("Gun");
		gun.transform.position = new Vector3(300, 50, 0);
		PCFlower01 flower = Units.Flower(gun, new[] { gun.transform }, true, 1, 1);
		Transform pool = PlayTests.Pool("NpcBullet");
		// Over 90 frames (3 s), counts each pooled bullet once, on the frame it first turns active
		// within 5 units of the gun. was holds the previous frame's active bullets so a bullet is
		// not counted again.
		Func<int> fired = () =>
		{
			int n = 0;
			List<Transform> was = new List<Transform>();
			for (int i = 0; i < 90; i++)
			{
				Game.Wait(1 / 30f);
				List<Transform> now = new List<Transform>();
				foreach (Transform b in pool)
					if (b.gameObject.activeSelf)
					{
						now.Add(b);
						if (!was.Contains(b) && Vector3.Distance(b.position, gun.transform.position) < 5)
							n++;
					}
				was = now;
			}
			return n;
		};
		int rate = fired();
		// With an interval of 1, three seconds give 2 or 3 shots. After 0.5 s off and back on, the
		// gun must give the same count.
		Assert.InRange(rate, 2, 3);
		flower.enabled = false;
		Game.Wait(0.5f);
		flower.enabled = true;
		Assert.Equal(rate, fired());
	}

	[Fact]
	public void Boss05MainGunFiresFasterAsItsGunsGoDown()
	{
		Pilot.Start(0);
		Boss05 boss = Copy(4).GetComponent<Boss05>();
		float[] interval = new float[4];
		// Each of the four guns is put on layer 8, takes 100 damage, and then the main gun's
		// interval is read. The readings go 3, 3, 2, 1. After the fourth gun the body is hittable
		// and is the only listed target.
		for (int i = 0; i < 4; i++)
		{
			boss.obj[i].layer = 8;
			boss.obj[i].SendMessage("ApplyDamage", 100);
			interval[i] = boss.flower[4].intervalTime;
		}
		Assert.Equal(new float[] { 3, 3, 2, 1 }, interval);
		Assert.Equal(8, boss.gameObject.layer);
		Assert.Equal(new[] { boss.transform }, UIManager.npcBoss);
	}
}
