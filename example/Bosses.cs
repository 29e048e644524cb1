// The boss prefab of each level (index 0 Boss01, 1 Boss09, 2 Boss11, 3 Boss04, 4 Boss05, 5 Boss06, 6 Boss07,
// 7 Boss08; none for the endless level 8 and level 9), which NpcCreate makes at its bossTime at the prefab's x and y
// and the Control's z plus the prefab's z. Parts are BoxCollision boxes (off, layer 0, until the boss's code puts
// them on layer 8) named as each MyDead reads; each part's flower (PCFlower01, off) sits on the part, its muzzles
// under the part's axis. The world (Levels.cs): the camera is 15 above the Control (at 100; Boss04 lowers it to
// about 54, Boss07 and Boss08 to about 64), looks down with a field of view of 80; Z(f, d) is the z, from the
// Control, of the point at depth d below the camera that shows at f of the screen's height.
using UnityEngine;

public static class Bosses
{
	static Transform holder;
	const float Deep = 18;   // as deep as Units.Deep asks at the bosses' depths (down to 81 below the camera)

	public static GameObject Build(int levelIndex, Transform holder)
	{
		// Set first, because Root, Boss and Part all parent their objects under this static
		// holder.
		Bosses.holder = holder;
		switch (levelIndex)
		{
			case 0: return Boss01();
			case 1: return Boss09();
			case 2: return Boss11();
			case 3: return Boss04();
			case 4: return Boss05();
			case 5: return Boss06();
			case 6: return Boss07();
			case 7: return Boss08();
		}
		// Levels 8 and 9, and any other index, have no boss, so callers get null.
		return null;
	}

	/// <summary>
	/// The tan 40° is half of the camera's 80° field of view. f 0.5 is the middle of the screen,
	/// where z is 0. Example: Z(0.75, 65) = 0.25 * 2 * 65 * 0.8391 ≈ 27.3, and Z(1, 65) ≈ 54.5 is
	/// the top edge.
	/// </summary>
	static float Z(float f, float d)
	{
		return (f - 0.5f) * 2 * d * 0.8391f; // tan 40°
	}

	static GameObject Root(string name, Vector3 pos)
	{
		GameObject go = B.Go(name, holder);
		go.transform.position = pos;
		return go;
	}

	// The Boss fields every boss reads: blood, flash materials and renderer, explosion and its points, reward.
	static T Boss<T>(GameObject go, int blood, int flowers) where T : Boss
	{
		T b = B.Add<T>(go);
		b.maxBlood = blood;
		b.flower = new FlowerAttribute[flowers];
		b.myRender = Units.Render(go);
		b.mat = Units.Mats();
		b.explosion = Drops.Prefab("Explosion");
		// This is an empty array rather than null, so code that walks explosions finds nothing to
		// do.
		b.explosions = new GameObject[0];
		// Gives PlayBoom four points to burst at.
		b.explosionPos = Points("Explosion", go.transform, 4);
		b.smoke = Units.Smoke(holder);
		b.reward = Drops.Prefab("Gold");
		return b;
	}

	static Transform[] Points(string name, Transform parent, int n)
	{
		// Example for n 4: x is -4.5, -1.5, 1.5 and 4.5, and z alternates -2, 2, -2, 2.
		Transform[] t = new Transform[n];
		for (int i = 0; i < n; i++)
		{
			t[i] = B.Go(name + i, parent).transform;
			t[i].localPosition = new Vector3(i * 3 - 4.5f, 0, (i % 2) * 4 - 2);
		}
		return t;
	}

	// A part: a box with BoxCollision telling the boss MyDead(name), an axis, and (when asked) a flower on it.
	static GameObject Part(Boss boss, int index, string name, Vector3 local, float blood, int layer = 0, int guns = 2)
	{
		// A layer of 0 keeps the part out of reach: bullets aim only at layer 8, which the boss's
		// code switches on.
		GameObject go = B.Go(name, boss.transform, null, layer);
		go.transform.localPosition = local;
		B.Box(go, new Vector3(6, 3, Deep));
		BoxCollision c = B.Add<BoxCollision>(go);
		c.messageObj = boss.transform;
		c.maxBlood = blood;
		c.myRender = Units.Render(go);
		c.mat = Units.Mats();
		c.explosion = Drops.Prefab("Explosion");
		c.smoke = Units.Smoke(holder);
		Transform axis = B.Go("Axis", go.transform).transform;
		// An index of -1 builds a part with no flower, as Boss11's body is.
		if (index >= 0)
			boss.flower[index] = Units.Flower(go, Units.Guns(axis, guns, 25), false, 2, 2.5f);
		return go;
	}

	// A flower on an object of its own (not a part).
	static FlowerAttribute Gun(Transform parent, string name, Vector3 local, int guns)
	{
		GameObject go = B.Go(name, parent);
		go.transform.localPosition = local;
		return Units.Flower(go, Units.Guns(go.transform, guns, 30), false, 2, 3);
	}

	/// <summary>
	/// Clips come as name, speed pairs. An odd count runs past the end, and each speed must be a
	/// boxed float (3f, not 3), or the cast throws.
	/// </summary>
	static Animation Anim(GameObject go, params object[] clips)
	{
		Animation a = B.Add<Animation>(go);
		for (int i = 0; i < clips.Length; i += 2)
			a.SetClip((string)clips[i], (float)clips[i + 1]);
		return a;
	}

	// Boss01: the root flies with the flight and plays idle, idle0 and idle1 (at half speed); the body "Boss"
	// (the name TerrainCollision ends on the ground) is hit from the start.
	static GameObject Boss01()
	{
		GameObject root = Root("Boss01", new Vector3(0, 50, Z(0.75f, 65)));
		Anim(root, "idle", 3f, "idle0", 3f, "idle1", 3f);
		// Layer 8 from the start, so the body can be hit at once.
		GameObject body = B.Go("Boss", root.transform, null, 8);
		B.Box(body, new Vector3(16, 4, Deep));
		Boss01 b = Boss<Boss01>(body, 400, 1);
		b.parent = root.transform;
		b.fireParticle = B.Add<ParticleEmitter>(B.Go("Fire", body.transform));
		b.flower[0] = Gun(body.transform, "Gun", new Vector3(0, 0, -5), 4);
		return root;
	}

	// Boss09: flies ahead to 1.4 of the screen's height, then stops its guns pair by pair while the Control
	// catches up (to 1.3, 1.1 and 0.9): obj 0/1, 2/4, 5/6, 8/9 are hit in turn; 3 and 7 only carry flowers.
	static GameObject Boss09()
	{
		GameObject root = Root("Boss09", new Vector3(0, 50, Z(0.4f, 65)));
		Boss09 b = Boss<Boss09>(root, 100, 10);
		b.obj = new GameObject[10];
		b.axi = new Transform[10];
		float[] at = { 1.4f, 1.4f, 1.3f, 1.3f, 1.3f, 1.1f, 1.1f, 1.1f, 0.9f, 0.9f };
		for (int i = 0; i < 10; i++)
		{
			// Each hit pair gets one part on each side: 0/1 at -9/9, 2/4 at -9/9, 5/6 at 9/-9, 8/9
			// at -9/9.
			float x = i == 3 || i == 7 ? 0 : (i % 2 == 0 && i != 4 ? -9 : 9);
			// This offset puts part i at 0.7 of the screen once the root shows at at[i]. Example:
			// at 1.4 gives (0.2 - 0.9) * 109.08 ≈ -76.4.
			b.obj[i] = Part(b, i, "BOSS09_" + i, new Vector3(x, 0, Z(0.7f, 65) - Z(at[i], 65)), 25);
			// Finds the "Axis" child that Part made.
			b.axi[i] = b.obj[i].transform.Find("Axis");
		}
		return root;
	}

	// Boss11: stands when it comes down to 0.65 of the screen and stops the flight; its body "BOSS11_06" is hit
	// from the start (its blood sets the guns), obj[0] opens for 3 s after each idle.
	static GameObject Boss11()
	{
		GameObject root = Root("Boss11", new Vector3(0, 50, Z(0.9f, 65)));
		Anim(root, "idle", 1.5f, "idle0", 1.5f);
		Boss11 b = Boss<Boss11>(root, 100, 5);
		b.lightObj = B.Go("Light", root.transform);
		// Built on layer 8 with 400 blood; Boss11 reads this BoxCollision's blood ratio to choose
		// its guns.
		GameObject body = Part(b, -1, "BOSS11_06", new Vector3(0, 0, 4), 400, 8);
		b.boss = body.GetComponent<BoxCollision>();
		b.obj = new GameObject[] { Part(b, 0, "BOSS11_01", new Vector3(0, 0, -4), 40) };
		b.axi = new Transform[] { b.obj[0].transform.Find("Axis") };
		for (int i = 1; i < 5; i++)
			b.flower[i] = Gun(body.transform, "Gun" + i, new Vector3(i * 4 - 10, 0, -2), 2);
		return root;
	}

	// Boss04: turned round (its left is the world's +x), it comes in from the left once the flight has stopped at
	// 0.7 of the screen, opens its four guns and sways between x -20 and 0 until all four are down.
	static GameObject Boss04()
	{
		GameObject root = Root("Boss04", new Vector3(-40, 10, Z(0.95f, 59)));
		// A turn of 180° about y negates both local x and local z in the world.
		root.transform.eulerAngles = new Vector3(0, 180, 0);
		Boss04 b = Boss<Boss04>(root, 100, 4);
		b.obj = new GameObject[4];
		for (int i = 0; i < 4; i++)
			b.obj[i] = Part(b, i, "" + i, new Vector3(-10 + (i % 2 == 0 ? -5 : 5), 0, (i / 2) * 8 - 4), 50);
		return root;
	}

	// Boss05: comes down to 0.75 of the screen and sways; its four guns (flowers 0..3 on obj 0..3) go down one by
	// one, the main gun (flower 4) fires faster after the third, and after the fourth the body itself is hit.
	static GameObject Boss05()
	{
		GameObject root = Root("Boss05", new Vector3(0, 50, Z(1.1f, 65)));
		// The root itself carries the body's hit box.
		B.Box(root, new Vector3(12, 4, Deep));
		Boss05 b = Boss<Boss05>(root, 150, 5);
		b.rotationAxis = new Transform[] { B.Go("RotationAxis", root.transform).transform };
		b.obj = new GameObject[4];
		for (int i = 0; i < 4; i++)
			b.obj[i] = Part(b, i, "" + i, new Vector3(i % 2 == 0 ? -9 : 9, 0, i < 2 ? 5 : -5), 40);
		b.flower[4] = Gun(b.rotationAxis[0], "MainGun", Vector3.zero, 2);
		// Set after Gun, so it replaces whatever interval Units.Flower gave.
		b.flower[4].intervalTime = 3;
		return root;
	}

	// Boss06: the root flies with the flight and plays Boss06_01, then Boss06; the body "Boss" is hit from the
	// start and its two guns change with its blood.
	static GameObject Boss06()
	{
		GameObject root = Root("Boss06", new Vector3(0, 50, Z(0.75f, 65)));
		Animation a = Anim(root, "Boss06_01", 2f, "Boss06", 3f);
		GameObject body = B.Go("Boss", root.transform, null, 8);
		B.Box(body, new Vector3(16, 4, Deep));
		Boss06 b = Boss<Boss06>(body, 400, 2);
		b.parent = root.transform;
		b.anim = a;
		b.emitter = new ParticleEmitter[] { B.Add<ParticleEmitter>(B.Go("Emitter0", body.transform)), B.Add<ParticleEmitter>(B.Go("Emitter1", body.transform)) };
		b.flower[0] = Gun(body.transform, "Gun0", new Vector3(-5, 0, -4), 2);
		b.flower[1] = Gun(body.transform, "Gun1", new Vector3(5, 0, -4), 4);
		return root;
	}

	// Boss07: twenty parts in three rounds as it backs down the screen (to 0.85, 0.5 and 0.3 of its height):
	// 0..6 (0 "BOSS07_16" and 1 "BOSS07_15" spin by Rotate01/Rotate02), 7..14, then 15..19 (17 "BOSS07_04" turns
	// its gun at the plane, 18 "BOSS07_03" and 19 "BOSS07_02" spin); the rest are named by their index.
	static GameObject Boss07()
	{
		// Matches the camera height this boss lowers to.
		const float d = 59;
		GameObject root = Root("Boss07", new Vector3(0, 20, Z(1.2f, d)));
		Boss07 b = Boss<Boss07>(root, 100, 20);
		b.obj = new GameObject[20];
		b.anima = new Animation[4];
		string[] names = { "BOSS07_16", "BOSS07_15", "BOSS07_04", "BOSS07_03", "BOSS07_02" };
		for (int i = 0; i < 20; i++)
		{
			// The round decides which root height the part is laid out for.
			float root_f = i < 7 ? 0.85f : i < 15 ? 0.5f : 0.3f;
			int k = i < 7 ? i : i < 15 ? i - 7 : i - 15;
			// k 0..3 fall in a row at 0.8, and k 4..7 in a row at 0.6.
			float f = 0.8f - (k / 4) * 0.2f;
			// i 0 and 1 take names 0 and 1, and i 17..19 take names 2..4.
			string name = i < 2 ? names[i] : i >= 17 ? names[i - 15] : "" + i;
			// x runs -10.5, -3.5, 3.5 and 10.5. z puts the part at f when the root shows at
			// root_f.
			b.obj[i] = Part(b, i, name, new Vector3((k % 4) * 7 - 10.5f, 0, Z(f, d) - Z(root_f, d)), 15);
		}
		int[] spin = { 0, 1, 18, 19 };
		for (int i = 0; i < 4; i++)
			b.anima[i] = Anim(b.obj[spin[i]].transform.Find("Axis").gameObject, "Rotate01", 1.5f, "Rotate02", 1.5f);
		b.axi = b.obj[17].transform.Find("Axis");
		b.ep = Points("Ep", root.transform, 3);
		return root;
	}

	// Boss08: rises from below (to y -2) once the camera is down, opens obj 0/1 (spinning on axi 0/1), then backs
	// down to 0.45 of the screen and opens 2, 3 "BOSS08_03" (Rotate02) and 4 "BOSS08_02" (Rotate01).
	static GameObject Boss08()
	{
		// Matches the lowered camera's depth for this boss.
		const float d = 81;
		GameObject root = Root("Boss08", new Vector3(0, -40, Z(0.9f, d)));
		Boss08 b = Boss<Boss08>(root, 100, 5);
		b.obj = new GameObject[5];
		string[] names = { "0", "1", "2", "BOSS08_03", "BOSS08_02" };
		for (int i = 0; i < 5; i++)
		{
			// Parts 0 and 1 show at 0.7 with the root at its starting 0.9; parts 2..4 show at 0.7
			// once it backs down to 0.45.
			float z = i < 2 ? Z(0.7f, d) - Z(0.9f, d) : Z(0.7f, d) - Z(0.45f, d);
			// x is -8, 8, -9, 0 and 9 for parts 0..4.
			b.obj[i] = Part(b, i, names[i], new Vector3(i < 2 ? (i == 0 ? -8 : 8) : (i - 3) * 9, 0, z), 50);
		}
		b.axi = new Transform[] { b.obj[0].transform.Find("Axis"), b.obj[1].transform.Find("Axis") };
		b.anima = new Animation[] { Anim(b.obj[3].transform.Find("Axis").gameObject, "Rotate02", 1.5f),
			Anim(b.obj[4].transform.Find("Axis").gameObject, "Rotate01", 1.5f) };
		b.ep = Points("Ep", root.transform, 3);
		return root;
	}
}
