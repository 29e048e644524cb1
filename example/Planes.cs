// The player's plane prefabs (PCManager.pc[i].PCPrefab) and the wingmen: PlaneCtrl, its body, and the fire data,
// fireType[3] of five fire levels whose objects carry the flowers that fire the player's bullets.
using UnityEngine;

public static class Planes
{
	// The plane for pc[index]: tagged PCTag on the player layer with a box; PlaneCtrl waits until it has flown in;
	// TweenRotation rolls it while it flies in; "Effect" shows at full fire.
	public static GameObject Build(int index, Transform holder)
	{
		GameObject go = B.Go("Plane" + (index + 1), holder, "PCTag", LayerMask.NameToLayer("player"));
		B.Box(go, new Vector3(4, 2, 4));
		TweenRotation roll = B.Add<TweenRotation>(go);
		roll.to = new Vector3(0, 0, 360);
		roll.duration = 0.4f;
		B.Go("Effect", go.transform).SetActive(false);
		PlaneCtrl ctrl = Ctrl(go, false);
		ctrl.enabled = false;
		return go;
	}

	// A wingman: a plane without box or tag that PCManager moves beside the player; it fires its top level.
	public static GameObject Wingman(string name, Transform holder)
	{
		GameObject go = B.Go(name, holder);
		PlaneCtrl ctrl = Ctrl(go, true);
		ctrl.enabled = false;
		return go;
	}

	static PlaneCtrl Ctrl(GameObject go, bool wingman)
	{
		PlaneCtrl ctrl = B.Add<PlaneCtrl>(go);
		GameObject body = B.Go("Body", go.transform);
		ctrl.rotate = body.transform;
		ctrl.myRender = new MeshRenderer[] { B.Add<MeshRenderer>(body) };
		ctrl.mat = new Material[] { new Material(), new Material() };
		ctrl.fireType = new FireType[3];
		for (int type = 0; type < 3; type++)
		{
			GameObject[][] levels = new GameObject[5][];
			for (int level = 0; level < 5; level++)
				levels[level] = wingman && level < 4 ? new GameObject[0] : Levels(go.transform, type, wingman ? 0 : level);
			ctrl.fireType[type] = new FireType { fire01 = levels[0], fire02 = levels[1], fire03 = levels[2], fire04 = levels[3], fire05 = levels[4] };
		}
		return ctrl;
	}

	// The fire objects of one level: "M" (type 0) straight guns, "L" (type 1) a widening fan, "A" (type 2)
	// bullets that seek a target; more muzzles with each level, and PCBullet05 missiles from the fourth.
	static GameObject[] Levels(Transform plane, int type, int level)
	{
		string name = "Fire" + type + (level + 1);
		int muzzles = level + 1;
		GameObject main;
		if (type == 0)
		{
			if (level < 2)
				main = Fire<PCFlower01>(plane, name, "PCBullet02", muzzles, 0, 0.12f);
			else
			{
				main = Fire<PCFlower08>(plane, name, "PCBullet02", muzzles, 4, 0.1f);
				PCFlower08 f = main.GetComponent<PCFlower08>();
				f.bulletPos1 = Muzzles(main.transform, "Pos1_", muzzles, -4, 1);
			}
		}
		else if (type == 1)
		{
			main = Fire<PCFlower03>(plane, name, "Bullet03", muzzles, 6 + level * 2, 0.15f);
			PCFlower03 f = main.GetComponent<PCFlower03>();
			f.type = 2;
			f.EachTime = 0.02f;
		}
		else
		{
			main = Fire<PCFlower03>(plane, name, "PCBullet04", muzzles, 3, 0.15f);
			main.GetComponent<PCFlower03>().type = 3;
		}
		if (level < 3)
			return new GameObject[] { main };
		GameObject missiles = Fire<PCFlower03>(plane, name + "M", "PCBullet05", 2, 30, 0.5f);
		PCFlower03 m = missiles.GetComponent<PCFlower03>();
		m.type = 4;
		m.Delay = 0.2f;
		if (level < 4)
			return new GameObject[] { main, missiles };
		GameObject side = Fire<PCFlower09>(plane, name + "S", "PCBullet02", 4, 15, 0.3f);
		side.GetComponent<PCFlower09>().effects = Drops.Prefab("Miss");
		return new GameObject[] { main, missiles, side };
	}

	// An inactive fire object with its flower: `muzzles` bullet positions across the nose, each turned by
	// `spread` degrees more than the last, firing once a volley every `interval` seconds.
	static GameObject Fire<T>(Transform plane, string name, string bullet, int muzzles, float spread, float interval) where T : FlowerAttribute
	{
		GameObject go = B.Go(name, plane);
		go.SetActive(false);
		T f = B.Add<T>(go);
		f.bullet = Drops.Prefab(bullet);
		f.bulletPos = Muzzles(go.transform, "Pos", muzzles, spread, 0);
		f.num = 1;
		f.numTime = 0.02f;
		f.intervalTime = interval;
		return go;
	}

	static Transform[] Muzzles(Transform fire, string name, int n, float spread, float z)
	{
		Transform[] pos = new Transform[n];
		for (int i = 0; i < n; i++)
		{
			float k = i - (n - 1) * 0.5f;
			pos[i] = B.Go(name + i, fire).transform;
			pos[i].localPosition = new Vector3(k * 0.8f, 0, 2 + z);
			pos[i].localEulerAngles = new Vector3(0, k * spread, 0);
		}
		return pos;
	}
}
