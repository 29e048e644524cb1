// The ground and sea units of a level: CreateTank spots of type 1 (an NpcTank driving its route) and type 2 (an
// NpcBattery turning its gun, looking at the plane or spinning), and CreateBoat spots (an NpcBoat of type 0 whose
// two BoatCollision parts take CreateBoat's flowers, and of type 5 with four parts, two spinning guns and its
// Rotate01/Rotate02 animations). Each spot is off until the TriggerEnter box meets its box, makes its unit when it
// comes down to 0.95 of the screen's height and goes; the units end by fire or at the TriggerExit box.
// The ground's top is at 45 (Levels.cs); the flight runs along +z; every level has the same twelve land units
// (MainScene's AllLandUnits: six tanks, six batteries) and three boats (AllBoats), before the boss's time.
using UnityEngine;

public static class Units
{
	public const float Ground = 45;
	// The boxes that the player's fire hits are 15 deep along the flight: a bullet moves 280 a second, 9.3 a frame
	// at the plane's height, and PCBullet05 tests one ray a frame from the camera through it, so a shallower box
	// far below lets most bullets pass over it between two frames.
	public const float Deep = 15;

	public static void Place(Transform levelRoot, int levelIndex)
	{
		Transform holder = B.Go("UnitPrefabs", levelRoot).transform;
		holder.gameObject.SetActive(false);
		Transform tank = Npc<NpcTank>("Tank", holder, 2, 20);
		Transform battery = Npc<NpcBattery>("Battery", holder, 3, 30);
		Transform boat0 = Boat("Boat", holder, 0, 2);
		Transform boat5 = Boat("Boat5", holder, 5, 4);
		Transform units = B.Go("Units", levelRoot).transform;
		for (int i = 0; i < 6; i++)
		{
			float z = 100 + i * 34, x = i % 2 == 0 ? -16 : 16;
			Tank(units, tank, new Vector3(x, Ground, z), new Vector3(-x, Ground, z - 25), new Vector3(-x, Ground, z - 60));
			Battery(units, battery, new Vector3(-x * 0.7f, Ground, z + 20), i % 2 == 0);
		}
		BoatSpot(units, boat0, new Vector3(-20, Ground, 150), 2);
		BoatSpot(units, boat5, new Vector3(18, Ground, 205), 0);
		BoatSpot(units, boat0, new Vector3(-6, Ground, 265), 2);
	}

	// A shared placeholder: materials for the flash (0 normal, 1 hit, 2 dead), a renderer, a smoke that ends.
	public static Material[] Mats()
	{
		return new Material[] { new Material(), new Material(), new Material() };
	}

	public static MeshRenderer[] Render(GameObject go)
	{
		return new MeshRenderer[] { B.Add<MeshRenderer>(B.Go("Body", go.transform)) };
	}

	public static GameObject Smoke(Transform holder)
	{
		GameObject go = B.Go("Smoke", holder);
		B.Add<KV_Destroy>(go).DestroyTime = 3;
		return go;
	}

	// A flower firing NPC bullets from bulletPos (or, when null, from what the code gives it); off when asked.
	public static PCFlower01 Flower(GameObject go, Transform[] bulletPos, bool on, int num, float interval)
	{
		PCFlower01 f = B.Add<PCFlower01>(go);
		f.bullet = Drops.Prefab("NpcBullet");
		f.bulletPos = bulletPos ?? new Transform[0];
		f.num = num;
		f.numTime = 0.3f;
		f.intervalTime = interval;
		f.enabled = on;
		return f;
	}

	// Muzzles under a parent, facing down the screen (yaw 180) and fanned by spread degrees.
	public static Transform[] Guns(Transform parent, int n, float spread)
	{
		Transform[] t = new Transform[n];
		for (int i = 0; i < n; i++)
		{
			t[i] = B.Go("Gun" + i, parent).transform;
			float k = i - (n - 1) * 0.5f;
			t[i].localPosition = new Vector3(k * 1.5f, 0, -2);
			t[i].localEulerAngles = new Vector3(0, 180 + k * spread, 0);
		}
		return t;
	}

	// An NpcTank or NpcBattery: a box on layer 8 (the player's rays and the TriggerExit box meet it), a turning gun.
	static Transform Npc<T>(string name, Transform holder, int id, int blood) where T : Npc
	{
		GameObject go = B.Go(name, holder, null, 8);
		B.Box(go, new Vector3(5, 4, Deep)).center = new Vector3(0, 2, 0);
		T n = B.Add<T>(go);
		n.id = id;
		n.maxBlood = blood;
		n.bullet = Drops.Prefab("NpcBullet");
		n.gunAxis = B.Go("GunAxis", go.transform).transform;
		n.gunAxis.localPosition = new Vector3(0, 3, 0);
		n.bulletPos = Guns(n.gunAxis, 1, 0);
		n.myRender = Render(go);
		n.mat = Mats();
		n.explosion = Drops.Prefab("Explosion");
		n.explosionPos = B.Go("ExplosionPos", go.transform).transform;
		n.smoke = Smoke(holder);
		n.reward = Drops.Prefab("Reward");
		return go.transform;
	}

	// The spot: off, with a box for the TriggerEnter box and its own flower (off; the unit's Init turns it on).
	static T Spot<T>(string name, Transform parent, Vector3 pos, float yaw) where T : MonoBehaviour
	{
		GameObject go = B.Go(name, parent);
		go.transform.position = pos;
		go.transform.eulerAngles = new Vector3(0, yaw, 0);
		B.Box(go, new Vector3(4, 4, 4));
		T c = B.Add<T>(go);
		c.enabled = false;
		return c;
	}

	// A CreateTank spot of the type (1 tank, 2 battery) with its flower.
	static CreateTank TankSpot(string name, Transform parent, Transform prefab, Vector3 pos, int type)
	{
		CreateTank c = Spot<CreateTank>(name, parent, pos, 180);
		c.prefab = prefab;
		c.createType = type;
		c.screenPos = 0.95f;
		c.flower = Flower(B.Go("Flower", c.transform), null, false, 1, 3);
		return c;
	}

	static void Tank(Transform parent, Transform prefab, Vector3 pos, Vector3 p1, Vector3 p2)
	{
		CreateTank c = TankSpot("CreateTank", parent, prefab, pos, 1);
		c.moveSpeed = 4;
		c.movePos = new Transform[] { Point(c.transform, p1), Point(c.transform, p2) };
	}

	static void Battery(Transform parent, Transform prefab, Vector3 pos, bool lookPC)
	{
		CreateTank c = TankSpot("CreateBattery", parent, prefab, pos, 2);
		c.movePos = new Transform[0];
		c.isLookPC = lookPC;
		c.thisAngle = 90;
	}

	// A boat sails up the screen, slower than the flight.
	static void BoatSpot(Transform parent, Transform prefab, Vector3 pos, int flowers)
	{
		CreateBoat c = Spot<CreateBoat>("CreateBoat", parent, pos, 0);
		c.prefab = prefab;
		c.moveSpeed = 3;
		c.screenPos = 0.95f;
		c.movePos = new Transform[] { Point(c.transform, pos + new Vector3(8, 0, 20)), Point(c.transform, pos + new Vector3(0, 0, 45)) };
		c.flower = new FlowerAttribute[flowers];
		for (int i = 0; i < flowers; i++)
			c.flower[i] = Flower(B.Go("Flower" + i, c.transform), null, false, 2, 3);
	}

	static Transform Point(Transform parent, Vector3 pos)
	{
		Transform t = B.Go("Point", parent).transform;
		t.position = pos;
		return t;
	}

	// NpcBoat: the hull's box (layer 0: only the TriggerExit box meets it) and its BoatCollision parts on layer 8.
	// Type 5's parts carry their own flowers (on from the start), spinning axes on parts 2 and 3, and the
	// Rotate01/Rotate02 animations on parts 0 and 1.
	static Transform Boat(string name, Transform holder, int type, int parts)
	{
		GameObject go = B.Go(name, holder);
		B.Box(go, new Vector3(8, 3, 32)).center = new Vector3(0, 1.5f, 0);
		NpcBoat n = B.Add<NpcBoat>(go);
		n.id = 4;
		n.type = type;
		n.reward = Drops.Prefab("Reward");
		n.attackObj = new GameObject[parts];
		n.boatCollision = new BoatCollision[parts];
		n.axi = new Transform[type == 5 ? 2 : 0];
		n.anima = new Animation[type == 5 ? 2 : 0];
		for (int i = 0; i < parts; i++)
		{
			GameObject p = B.Go("Part" + i, go.transform, null, 8);
			p.transform.localPosition = new Vector3(i % 2 == 0 ? -2 : 2, 3, 8 - (i / 2) * 16);
			B.Box(p, new Vector3(4, 3, Deep));
			BoatCollision b = B.Add<BoatCollision>(p);
			b.maxBlood = 25;
			Transform axis = p.transform;
			if (type == 5 && i >= 2)
				axis = n.axi[i - 2] = B.Go("Axis", p.transform).transform;
			b.bulletPos = Guns(axis, 2, 20);
			b.myRender = Render(p);
			b.mat = Mats();
			b.explosion = Drops.Prefab("Explosion");
			b.smoking = Smoke(holder);
			b.explosionPos = p.transform;
			n.attackObj[i] = p;
			n.boatCollision[i] = b;
			if (type == 5)
			{
				Flower(p, b.bulletPos, true, 2, 3);
				if (i < 2)
				{
					Animation a = B.Add<Animation>(B.Go("Spin", p.transform));
					a.SetClip(i == 0 ? "Rotate01" : "Rotate02", 2);
					n.anima[i] = a;
				}
			}
		}
		return go.transform;
	}
}
