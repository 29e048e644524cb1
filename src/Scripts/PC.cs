/*
 * Holds the player's ship settings as serializable data: prefabs, fire level and type, wingmen,
 * attribute values with their full values, upgrade costs and purchase fields.
 */
using UnityEngine;

[System.Serializable]
public class PC  {

	public GameObject PCSkillPrefab;
	public Transform PCPrefab;

	public int fireLevel;
	public int fireType;
	public Transform[] Wingman;
	public Material winmanMat;

	public int fireAtt;
	public int dodgeAtt;
	public int armorAtt;

	public int fireAttFull;
	public int dodgeAttFull;
	public int armorAttFull;

	public int[] attUpCoins;

	public int dodge;
	public int buyFire;
	public int buyPreFire = -1;
}
