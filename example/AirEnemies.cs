// The air enemies: NpcPlane01 prefabs (a small plane, id 0, and a large one, id 1) and the CreatePlane prefabs
// that NpcCreate and NpcCreate1 spawn, one for each flight path Path01..Path08, plus groups of them.
// Positions are local to NpcCreate, which rides on the Control: x across the screen, z up the screen
// (the view spans about -38..38 at the planes' height), y -30 is the planes' height.
using UnityEngine;

public static class AirEnemies
{
	public static Transform Small, Big;   // the NpcPlane01 prefabs
	public static Transform[] Paths;      // CreatePlane prefabs "Path01".."Path08"
	public static Transform Formation;    // three Path01 planes one after the other
	public static Transform Swarm;        // eight slow Path08 planes in two rows: the bomb's moment

	static UIAtlas atlas;

	public static void Build(Transform holder)
	{
		atlas = B.Add<UIAtlas>(B.Go("Atlas", holder));
		atlas.spriteList.Add(new UIAtlas.Sprite { name = "Shadow", inner = new Rect(0, 0, 0.5f, 0.5f) });
		Small = Plane("NpcPlane", holder, 0, 20, 1, "Reward");
		Big = Plane("NpcPlaneBig", holder, 1, 120, 3, "Reward1");
		Big.GetComponent<NpcPlane01>().canUIShake = true;
		Paths = new Transform[8];
		Paths[0] = Create<Path01>(holder, Small, new Vector3(6, -30, 42), false, 0);
		Paths[1] = Create<Path02>(holder, Small, new Vector3(-12, -30, 42), false, 0);
		Paths[2] = Create<Path03>(holder, Small, new Vector3(10, -30, 42), false, 0);
		Paths[3] = Create<Path04>(holder, Small, new Vector3(-8, -30, 42), false, 0);
		Paths[4] = Create<Path05>(holder, Small, new Vector3(0, -30, 42), false, 0);
		Paths[5] = Create<Path06>(holder, Big, new Vector3(14, -25, 34), false, 0);
		Paths[6] = Create<Path07>(holder, Big, new Vector3(-6, -30, 42), true, 0);
		Paths[7] = Create<Path08>(holder, Small, new Vector3(-14, -30, 42), true, 0);
		((Path01)Paths[0].GetComponent<PlanePath>()).rotateSpeed = 100;
		((Path05)Paths[4].GetComponent<PlanePath>()).waitTime = 2.5f;
		((Path08)Paths[7].GetComponent<PlanePath>()).PlaneSpeed = 12;
		Formation = B.Go("Formation", holder).transform;
		for (int i = 0; i < 3; i++)
		{
			Transform p = Create<Path01>(Formation, Small, new Vector3(-10, -30, 42), false, i * 0.6f);
			p.name = "Path01";
			((Path01)p.GetComponent<PlanePath>()).rotateSpeed = 0;
		}
		Swarm = B.Go("Swarm", holder).transform;
		for (int i = 0; i < 8; i++)
		{
			Transform p = Create<Path08>(Swarm, Small, new Vector3((i % 4) * 8 - 12 + (i % 4 > 1 ? 8 : 0), -30, 42 + (i / 4) * 8), false, 0);
			((Path08)p.GetComponent<PlanePath>()).PlaneSpeed = 5;
		}
	}

	// NpcPlane01: a box on layer 8 tagged NpcPlaneTag, a body that flashes, two propellers, a shadow, muzzles.
	static Transform Plane(string name, Transform holder, int id, int blood, int guns, string reward)
	{
		GameObject go = B.Go(name, holder, "NpcPlaneTag", 8);
		B.Box(go, new Vector3(7, 3, 9));
		NpcPlane01 n = B.Add<NpcPlane01>(go);
		n.id = id;
		n.maxBlood = blood;
		GameObject body = B.Go("Body", go.transform);
		n.myRender = new MeshRenderer[] { B.Add<MeshRenderer>(body) };
		n.mat = new Material[] { new Material(), new Material(), new Material() };
		n.axi = new Transform[] { B.Go("Axis0", go.transform).transform, B.Go("Axis1", go.transform).transform };
		n.shadow = Shadow(go.transform);
		n.gunAxis = B.Go("GunAxis", go.transform).transform;
		B.Add<GunRotate>(n.gunAxis.gameObject);
		n.explosion = Drops.Prefab("Explosion");
		n.explosionPos = B.Go("ExplosionPos", go.transform).transform;
		n.reward = Drops.Prefab(reward);
		n.bullet = Drops.Prefab("NpcBullet");
		n.bulletPos = new Transform[guns];
		for (int i = 0; i < guns; i++)
		{
			n.bulletPos[i] = B.Go("Gun" + i, go.transform).transform;
			n.bulletPos[i].localPosition = new Vector3((i - (guns - 1) * 0.5f) * 1.5f, 0, 3);
			n.bulletPos[i].localEulerAngles = new Vector3(0, (i - (guns - 1) * 0.5f) * 15, 0);
		}
		return go.transform;
	}

	// The shadow: a quad that MySprite cuts from the atlas.
	static Transform Shadow(Transform plane)
	{
		GameObject go = B.Go("Shadow", plane);
		B.Add<MeshFilter>(go);
		B.Add<MeshRenderer>(go).sharedMaterial = new Material { mainTexture = new Texture { width = 64, height = 64 } };
		MySprite s = B.Add<MySprite>(go);
		s.atlas = atlas;
		s.spriteName = "Shadow";
		return go.transform;
	}

	// CreatePlane with its path and flower, both off until the plane is made; it faces down the screen.
	static Transform Create<T>(Transform parent, Transform plane, Vector3 pos, bool lookAt, float delay) where T : PlanePath
	{
		GameObject go = B.Go(typeof(T).Name, parent);
		go.transform.localPosition = pos;
		go.transform.localEulerAngles = new Vector3(0, 180, 0);
		CreatePlane c = B.Add<CreatePlane>(go);
		c.planePrefab = plane;
		c.IsLookAt = lookAt;
		c.createTime = delay;
		B.Add<T>(go).enabled = false;
		PCFlower01 f = B.Add<PCFlower01>(go);
		f.enabled = false;
		f.num = 1;
		f.numTime = 0.25f;
		f.intervalTime = 2.5f;
		return go.transform;
	}
}
