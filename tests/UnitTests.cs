// Ground and sea units in the example's level, then the rules of Npc and NpcBoat.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class UnitTests
{
	static UIManager UI { get { return UIManager.UIManagerScript; } }

	[Fact]
	public void UnitsAppearAreShotAndCountInTheEnemyTallyAndTheMissions()
	{
		Pilot.Start(2);
		HashSet<string> seen = new HashSet<string>();
		bool batteryTurned = false, tankDrove = false;
		Dictionary<Transform, Vector3> first = new Dictionary<Transform, Vector3>();
		// Flies until the control passes z 330, for at most 70 s. Records each battery's first gun
		// angle or other unit's first position, and flags any later change.
		Assert.True(Pilot.Fly(() => UI.control.position.z > 330, 70, false, () =>
		{
			foreach (Transform u in UI.npcTanks)
			{
				seen.Add(u.name);
				NpcBattery b = u.GetComponent<NpcBattery>();
				if (!first.ContainsKey(u))
					first[u] = b ? b.gunAxis.eulerAngles : u.position;
				else if (b)
					batteryTurned |= b.gunAxis.eulerAngles != first[u];
				else if (u.GetComponent<NpcTank>())
					tankDrove |= u.position != first[u];
			}
		}));
		Assert.Equal(new HashSet<string> { "Tank(Clone)", "Battery(Clone)", "Boat(Clone)", "Boat5(Clone)" }, seen);
		Assert.True(batteryTurned && tankDrove);
		// The failure message lists every count.
		Assert.True(UIManager.enemyNum[2] > 0 && UIManager.enemyNum[3] > 0 && UIManager.enemyNum[4] > 0, string.Join(",", UIManager.enemyNum));

		// The boss comes at 60 s; a bomb on its body wins, and the won screen checks the missions on these counts.
		Assert.True(Pilot.Fly(() => Pilot.Parts().Count > 0, 30));
		Game.Do("click Skill01");
		Assert.True(Pilot.Fly(Pilot.Won, 20));
		Game.Wait(0.1f);
		int[] n = UIManager.enemyNum;
		GameWin win = Object.FindObjectOfType(typeof(GameWin)) as GameWin;
		Assert.Equal(n[2] + n[3] > 11 ? 1 : 0, UIManager.LevelMissionList[2, 2]);   // all land units
		// curLevelID is private, so reflection sets it to 4 and then 6. This checks those levels'
		// missions against the same counts, each expected value worked out from enemyNum.
		System.Reflection.FieldInfo level = typeof(GameWin).GetField("curLevelID", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		level.SetValue(win, 4);
		win.SetLevelMissionData();
		Assert.Equal(n[3] < 1 ? 1 : 0, UIManager.LevelMissionList[4, 2]);   // no battery
		level.SetValue(win, 6);
		win.SetLevelMissionData();
		Assert.Equal(n[4] > 2 ? 1 : 0, UIManager.LevelMissionList[6, 2]);   // all boats
	}

	// A copy of the level's unit prefab, far to the side of the flight.
	static T Unit<T>(string name) where T : Component
	{
		Transform prefab = GameObject.Find("Level").transform.Find("UnitPrefabs/" + name);
		Transform u = (Transform)Object.Instantiate(prefab, new Vector3(200, Units.Ground, 60), Quaternion.identity);
		// A frame passes so the unit's own setup runs before the test reads it.
		Game.Wait(0.1f);
		return u.GetComponent<T>();
	}

	[Fact]
	public void NpcBloodGrowsWithDifficultyDiesOnceAndDropsItsRewardByItsId()
	{
		Pilot.Start(0);
		// At difficulty 2 the tank has 40 blood.
		UIManager.gameFacilityValue = 2;
		NpcTank tank = Unit<NpcTank>("Tank");
		Assert.Equal(40, tank.maxBlood);
		int score = UIManager.scoreTemp;
		// 39 damage leaves 1 blood and no kill. The 40th point kills: one count, 10 points and
		// layer 0.
		tank.ApplyDamage(39);
		Assert.Equal(0, UIManager.enemyNum[2]);
		tank.ApplyDamage(1);
		Assert.Equal(1, UIManager.enemyNum[2]);
		Assert.Equal(score + 10, UIManager.scoreTemp);
		Assert.Equal(0, tank.gameObject.layer);
		Assert.Equal(tank.transform.position + new Vector3(0, 4, 0), GameObject.Find("Reward(Clone)").transform.position);
		// Damage after death changes neither the count nor the score, and the tank is gone a frame
		// later.
		tank.ApplyDamage(50);
		Assert.Equal(1, UIManager.enemyNum[2]);
		Assert.Equal(score + 10, UIManager.scoreTemp);
		Game.Wait(0.1f);
		Assert.True(tank == null);

		NpcBattery other = Unit<NpcBattery>("Battery");
		// The id picks the enemyNum slot the kill counts in.
		other.id = 5;
		other.ApplyDamage(100);
		Assert.Equal(1, UIManager.enemyNum[5]);
		Assert.Equal(UI.gameCameraTrans.position.y - UIManager.h, GameObject.Find("Reward(Clone)").transform.position.y, 3);
	}

	[Fact]
	public void BoatDiesWhenAllItsAttackPartsAreDown()
	{
		Pilot.Start(0);
		NpcBoat boat = Unit<NpcBoat>("Boat5");
		Assert.True(boat.anima[0].IsPlaying("Rotate01") && boat.anima[1].IsPlaying("Rotate02"));
		int score = UIManager.scoreTemp;
		// Each of the four attack parts takes 100 damage and loses its layer and FlowerAttribute.
		// The boat is counted, once, for 30 points, only after the last part is down.
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal(0, UIManager.enemyNum[4]);
			boat.attackObj[i].SendMessage("ApplyDamage", 100);
			Assert.Equal(0, boat.attackObj[i].layer);
			Assert.False(boat.attackObj[i].GetComponent<FlowerAttribute>().enabled);
			Game.Wait(0.1f);
		}
		Assert.Equal(1, UIManager.enemyNum[4]);
		Assert.Equal(score + 30, UIManager.scoreTemp);
		Assert.False(boat.anima[0].isPlaying || boat.anima[1].isPlaying);
	}
}
