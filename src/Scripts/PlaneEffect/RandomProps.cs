/*
 * Spawns one random pickup where this object stands, then destroys the spawner. Level holds
 * per-level percentage weights. Start stacks them into cumulative thresholds and rolls 0 to 100
 * against them.
 */
using UnityEngine;

[System.Serializable]
public class Level
{
	public float Fire1Before;
	public float Fire1After;
	public float FireS;
	public float Blood;
	public float Shield;
	public int Fire1Number;
}


public class RandomProps : MonoBehaviour
{

	public GameObject[] propObj;
	GameObject propTemp;
	// Use this for initialization
	private float RandomTemp;
	public Level[] Level;
	
	private int curLevel;
	
	private float[] AddChance = new float[4];
	
	void Start ()
	{
		curLevel = UIManager.curLevelID;
		// Once the global Fire1Number count reaches the level's limit, the Fire1After weight
		// replaces Fire1Before.
		if(UIManager.Fire1Number >= Level[curLevel].Fire1Number)
		{
		AddChance [0] = Level[curLevel].Fire1After;
		}
		else
		{
			AddChance [0] = Level[curLevel].Fire1Before;
		}
		AddChance [1] = AddChance [0] + Level[curLevel].FireS;
		AddChance [2] = AddChance [1] + Level[curLevel].Blood;
		AddChance [3] = AddChance [2] + Level[curLevel].Shield;
		// Example: weights 10, 5, 20 and 5 give thresholds 10, 15, 35 and 40. A roll of 12 spawns
		// propObj[1]; a roll of 50 falls through to propObj[4], so propObj needs five entries.
		RandomTemp = Random.value * 100;
		if (RandomTemp < AddChance [0]) {
			ObjectBuffer.InstantiateObject(propObj[0], transform.position, Quaternion.identity);
			UIManager.Fire1Number ++;
		} else if (RandomTemp < AddChance [1]) {
			ObjectBuffer.InstantiateObject(propObj[1], transform.position, Quaternion.identity);
		} else if (RandomTemp < AddChance [2]) {
			ObjectBuffer.InstantiateObject(propObj[2], transform.position, Quaternion.identity);
		} else if (RandomTemp < AddChance [3]) {
			ObjectBuffer.InstantiateObject(propObj[3], transform.position, Quaternion.identity);
		} else {
			ObjectBuffer.InstantiateObject(propObj[4], transform.position, Quaternion.identity);
		}
	
		Destroy (gameObject);
	}
}
