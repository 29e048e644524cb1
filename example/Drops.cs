// The shared prefabs that Unity kept as assets: bullets, drops, rewards, effects, shield, skill, wingmen.
// They live under one inactive holder kept across loads, so the plane prefabs (main scene), the
// level's ObjectBuffer and the units and bosses all point at the same objects, as the code's
// ObjectBuffer.InstantiateObject needs (it finds a prefab by identity).
using System.Collections.Generic;
using UnityEngine;

public static class Drops
{
	static Transform holder;
	static Dictionary<string, GameObject> map;

	// Pooled in the level's ObjectBuffer, with their pool sizes.
	public static readonly string[] Pooled = { "PCBullet02", "Bullet03", "PCBullet04", "PCBullet05", "NpcBullet",
		"Blood", "Life", "FireUp", "FireFull", "Wingman", "Wingman1", "Gold", "Shield", "LockTarget" };
	static readonly int[] PoolSize = { 30, 30, 30, 30, 60, 4, 4, 8, 4, 4, 4, 30, 4, 4 };

	// The prefab of that name: the pooled ones above (an enemy's bullet is "NpcBullet"; what goes through
	// ObjectBuffer.InstantiateObject, as a boss's reward, must be one of them), and "Reward", "Reward1" (RandomProps,
	// for Instantiate), "Explosion" (ExploControl), "Miss", "Glass0", "Glass1", "ShieldObj" (PlaneShield),
	// "ShieldWave", "Skill", "Wingman0" and "WingmanR" (wingman planes), "Cloud", "ScoreEffect".
	public static GameObject Prefab(string name)
	{
		Make();
		return map[name];
	}

	public static Buffer[] Buffers()
	{
		Buffer[] b = new Buffer[Pooled.Length];
		for (int i = 0; i < b.Length; i++)
			b[i] = new Buffer { prefab = Prefab(Pooled[i]), bufferSize = PoolSize[i] };
		return b;
	}

	// Point what the main scene holds at these prefabs: PCManager's drops, effects, shield, wingmen and skill,
	// and the game-run menu's gold and shield wave (the code hands them to ObjectBuffer by identity).
	public static void Join()
	{
		PCManager pm = PCManager.PCManagerScript;
		if (pm != null)
		{
			GameObject up = Prefab("FireUp");
			pm.FailDrops = new GameObject[] { up, up, up, up, up };
			pm.exp = Prefab("Explosion");
			pm.miss = Prefab("Miss");
			pm.GlassBroken = new GameObject[] { Prefab("Glass0"), Prefab("Glass1") };
			pm.shieldPrefab = Prefab("ShieldObj").transform;
			foreach (PC pc in pm.pc)
			{
				pc.PCSkillPrefab = Prefab("Skill");
				pc.Wingman = new Transform[] { Prefab("Wingman0").transform, Prefab("WingmanR").transform };
				if (pc.winmanMat == null)
					pc.winmanMat = new Material();
			}
		}
		UIManager ui = UIManager.UIManagerScript;
		if (ui != null && ui.currentMenu != null && ui.currentMenu.Length > (int)UIManager.UISTATE.GameRun)
		{
			Transform menu = ui.currentMenu[(int)UIManager.UISTATE.GameRun].obj;
			GameRun run = menu == null ? null : menu.GetComponent<GameRun>();
			if (run != null)
			{
				run.GoldObj = Prefab("Gold");
				run.ShieldWaveObj = Prefab("ShieldWave");
			}
		}
	}

	static void Make()
	{
		if (holder != null)
			return;
		GameObject h = new GameObject("SharedPrefabs");
		h.SetActive(false);
		Object.DontDestroyOnLoad(h);
		holder = h.transform;
		map = new Dictionary<string, GameObject>();

		Put(Effect("ScoreEffect", 1));
		Put(Effect("Miss", 0.8f));
		Put(Glass("Glass0"));
		Put(Glass("Glass1"));
		Put(Explosion());
		Put(With<KV_LockTarget>("LockTarget"));
		Put(Bullets.Player<PCBullet02>("PCBullet02", 5, holder));
		Put(Bullets.Player<Bullet03>("Bullet03", 4, holder));
		Put(Bullets.Player<PCBullet04>("PCBullet04", 6, holder));
		Put(Bullets.Player<PCBullet05>("PCBullet05", 7, holder));
		Put(Bullets.Npc("NpcBullet", holder));
		string[] props = { "Blood", "Life", "FireUp", "FireFull", "Wingman", "Wingman1", "Gold", "Shield" };
		for (int i = 0; i < props.Length; i++)
			Put(Prop(props[i], i));
		Put(Reward("Reward", "FireUp", "FireFull", "Blood", "Shield"));
		Put(Reward("Reward1", "FireUp", "Wingman", "Life", "Wingman1"));
		Put(With<PlaneShield>("ShieldObj"));
		Put(ShieldWave());
		Put(Skill());
		Put(Planes.Wingman("Wingman0", holder));
		Put(Planes.Wingman("WingmanR", holder));
		Put(With<KV_CloudMove>("Cloud"));
	}

	static void Put(GameObject go)
	{
		map[go.name] = go;
	}

	static GameObject Go(string name)
	{
		return B.Go(name, holder);
	}

	// A prefab that is only its one script.
	static GameObject With<T>(string name) where T : Component
	{
		GameObject go = Go(name);
		B.Add<T>(go);
		return go;
	}

	// A short-lived effect: TexEffects (its sound) and KV_Destroy (its end).
	static GameObject Effect(string name, float life)
	{
		GameObject go = Go(name);
		B.Add<TexEffects>(go);
		B.Add<KV_Destroy>(go).DestroyTime = life;
		return go;
	}

	static GameObject Glass(string name)
	{
		return Effect(name, 1.5f);
	}

	// ExploControl with two parts that end by themselves.
	static GameObject Explosion()
	{
		GameObject go = Go("Explosion");
		ExploControl e = B.Add<ExploControl>(go);
		ExplosionPart[] parts = new ExplosionPart[2];
		for (int i = 0; i < parts.Length; i++)
		{
			GameObject part = Go("ExplosionPart" + i);
			B.Add<KV_Destroy>(part).DestroyTime = 1;
			B.Add<PlayMusic>(part);
			parts[i] = new ExplosionPart { gameObject = part, delay = i * 0.2f, yOffset = 1 };
		}
		e.ambientEmitters = parts;
		return go;
	}

	// Props of a type: its spinning parts (the code turns five; here two objects stand for them), two text
	// effects, and a RandomPropsTrans child that wanders among sixteen points (four places) around the drop until
	// the plane's PCTag box touches it, then flies to the plane. Its box is tall, so that a drop on the ground is
	// touched by the plane flying over it.
	static GameObject Prop(string name, int type)
	{
		GameObject go = Go(name);
		Props p = B.Add<Props>(go);
		p.type = type;
		p.textEffect = new Transform[] { Effect("Tex" + name, 1).transform, Effect("TexMax" + name, 1).transform };
		p.fireRender = new MeshRenderer[0];
		Transform hull = B.Go("Hull", go.transform).transform, core = B.Go("Core", go.transform).transform;
		p.props = new Transform[] { hull, core, core, core, core };
		Transform[] points = new Transform[16];
		for (int i = 0; i < 4; i++)
		{
			points[i] = B.Go("Point" + i, go.transform).transform;
			points[i].localPosition = new Vector3(i % 2 * 8 - 4, 0, i / 2 * 8 - 4);
		}
		for (int i = 4; i < 16; i++)
			points[i] = points[i % 4];
		GameObject t = B.Go("Trans", go.transform);
		B.Box(t, new Vector3(3, 60, 3));
		RandomPropsTrans rt = B.Add<RandomPropsTrans>(t);
		rt.Trans = points;
		rt.canMove = type != 6;
		return go;
	}

	// RandomProps: one of five drops by the level's chances (percent); the last one is gold.
	static GameObject Reward(string name, string p0, string p1, string p2, string p3)
	{
		GameObject go = Go(name);
		RandomProps r = B.Add<RandomProps>(go);
		r.propObj = new GameObject[] { map[p0], map[p1], map[p2], map[p3], map["Gold"] };
		Chances(r, 20, 6, 4, 8, 4, 4);
		return go;
	}

	// RandomProps.Level[10]: the same chances on every level.
	public static void Chances(RandomProps r, float fire1Before, float fire1After, float fireS, float blood, float shield, int fire1Number)
	{
		r.Level = new Level[10];
		for (int i = 0; i < 10; i++)
			r.Level[i] = new Level { Fire1Before = fire1Before, Fire1After = fire1After, FireS = fireS, Blood = blood, Shield = shield, Fire1Number = fire1Number };
	}

	// The wave when the shield turns the NPC bullets into gold: its ring shows after 0.2 s.
	static GameObject ShieldWave()
	{
		GameObject go = Go("ShieldWave");
		GameObject ring = B.Go("Ring", go.transform);
		ring.SetActive(false);
		B.Add<KV_ShieldWave>(go).ShieldWaveObj = ring;
		B.Add<KV_Destroy>(go).DestroyTime = 1;
		return go;
	}

	// The bomb: Skill01 sweeps the screen from below the plane, Skill02 hits every air enemy from 2 s to 3 s.
	// Its position is the offset from the Control.
	static GameObject Skill()
	{
		GameObject go = Go("Skill");
		go.transform.position = new Vector3(0, -30, -40);
		B.Add<Skill01>(go);
		B.Add<Skill02>(go);
		return go;
	}
}
