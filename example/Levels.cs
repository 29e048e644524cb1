// The levels "GameScene01".."GameScene09" (one compact layout; index 8 is the endless level) and the empty "Null".
// The world: the flight runs along +z at 6 a second; the Control is at height 100 with the camera 15 above it looking
// down (screen up is +z), the player's plane flies at 70 (30 below the Control, 45 below the camera, where the code's
// Perspective puts drops), the ground's top is at 45.
using UnityEngine;

public static class Levels
{
	public const float Speed = 6;

	public static void Register()
	{
		for (int i = 0; i < 9; i++)
		{
			int index = i;
			Host.Scene("GameScene0" + (i + 1), () => Build(index));
		}
		Host.Scene("Null", () => { });
	}

	public static GameObject Build(int index)
	{
		GameObject root = B.Go("Level");
		root.SetActive(false);
		Transform prefabs = B.Go("Prefabs", root.transform).transform;
		prefabs.gameObject.SetActive(false);
		Drops.Join();

		GameObject control = B.Go("Control", root.transform, "Control");
		control.transform.position = new Vector3(0, 100, 0);
		B.Add<Control>(control).moveSpeed = Speed;
		B.Add<ObjectValue>(control).bossBlood = new int[8];
		GameObject cam = B.Go("Main Camera", control.transform, "MainCamera");
		cam.transform.localPosition = new Vector3(0, 15, 0);
		cam.transform.localEulerAngles = new Vector3(90, 0, 0);
		B.Add<Camera>(cam).fieldOfView = 80;
		Trigger("TriggerEnter", control.transform, 85);
		Trigger("TriggerExit", control.transform, -85);

		B.Go("NpcPlanes", root.transform, "PlaneTag");
		B.Go("NpcTanks", root.transform, "TankTag");
		B.Add<ObjectBuffer>(B.Go("ObjectBuffer", root.transform)).buffer = Drops.Buffers();

		AirEnemies.Build(prefabs);
		Transform[] p = AirEnemies.Paths;
		GameObject creator = B.Go(index == 8 ? "NpcCreate1" : "NpcCreate", control.transform, "NpcCreat");
		if (index == 8)
		{
			NpcCreate1 c = B.Add<NpcCreate1>(creator);
			c.planeList = new Transform[] { p[0], p[1], p[2], p[4], p[7] };
			c.planeList1 = new Transform[] { p[5], p[6], p[3], AirEnemies.Formation, AirEnemies.Swarm };
		}
		else
		{
			NpcCreate c = B.Add<NpcCreate>(creator);
			c.planeList = new Transform[] { p[0], p[1], p[2], p[4] };
			c.time = Times(16, 2, 3.5f);
			c.planeList1 = new Transform[] { p[3], p[6], p[7] };
			c.time1 = Times(7, 5, 7);
			c.planeList2 = new Transform[] { AirEnemies.Formation, AirEnemies.Swarm, p[5], AirEnemies.Formation };
			c.time2 = new float[] { 12, 10, 14, 16 };
			c.bossTime = 60;
			c.bloodObj = Drops.Prefab("Blood");
			GameObject boss = Bosses.Build(index, prefabs);
			if (boss != null)
				c.boss = boss.transform;
		}

		Terrain(root.transform, prefabs);
		GameObject clouds = B.Go("Clouds", root.transform);
		B.Add<KV_PlaneParticle>(clouds).CloudObj = Drops.Prefab("Cloud");
		for (int i = 0; i < 16; i++)
			ScoreStar(root.transform, new Vector3((i * 7) % 24 - 12, 70, 90 + i * 45));
		Units.Place(root.transform, index);

		root.SetActive(true);
		return root;
	}

	static float[] Times(int n, float first, float each)
	{
		float[] t = new float[n];
		for (int i = 0; i < n; i++)
			t[i] = i == 0 ? first : each;
		return t;
	}

	// A wide, tall trigger box across the flight, ahead of the view or behind it.
	static void Trigger(string tag, Transform control, float z)
	{
		GameObject go = B.Go(tag, control, tag);
		go.transform.localPosition = new Vector3(0, -50, z);
		B.Box(go, new Vector3(300, 100, 4));
	}

	// GeomorphicCycle: pieces of ground 120 long. Each piece's Collision slab at its far end tells the cycle to lay
	// the next one when the TriggerEnter box meets it, and removes the piece when the TriggerExit box does; its
	// ground box (TerrainCollision, top at 45) ends the planes and bosses that fall on it.
	const float PieceLength = 120;

	static void Terrain(Transform root, Transform prefabs)
	{
		GameObject cycle = B.Go("Terrain", root);
		GeomorphicCycle g = B.Add<GeomorphicCycle>(cycle);
		Transform a = Piece("GroundA", prefabs), b = Piece("GroundB", prefabs);
		g.cycle1 = new Cycle[] { new Cycle { obj = a, length = PieceLength } };
		g.cycle2 = new Cycle[] { new Cycle { obj = a, length = PieceLength }, new Cycle { obj = b, length = PieceLength } };
		Piece("Ground0", cycle.transform).localPosition = new Vector3(0, 0, -PieceLength);
		Piece("Ground1", cycle.transform);
	}

	static Transform Piece(string name, Transform parent)
	{
		GameObject go = B.Go(name, parent);
		B.Add<Collision>(go);
		B.Box(go, new Vector3(300, 100, 2)).center = new Vector3(0, 50, PieceLength - 1);
		GameObject ground = B.Go("TerrainCollision", go.transform);
		B.Box(ground, new Vector3(300, 45, PieceLength)).center = new Vector3(0, 22.5f, PieceLength * 0.5f);
		TerrainCollision t = B.Add<TerrainCollision>(ground);
		t.destroyParticle = Drops.Prefab("Explosion");
		t.destroyParticle1 = Drops.Prefab("Explosion");
		return go.transform;
	}

	// ScoreRay: a spinning score star at the plane's height, drifting ahead; flying under it gives 300.
	static void ScoreStar(Transform root, Vector3 pos)
	{
		GameObject go = B.Go("ScoreRay", root);
		go.transform.position = pos;
		B.Add<Rotate>(go);
		B.Add<Move>(go).moveSpeed = 2;
		ScoreRay s = B.Add<ScoreRay>(go);
		s.textEffect = Drops.Prefab("ScoreEffect").transform;
		s.Effect = Drops.Prefab("Miss");
	}
}
