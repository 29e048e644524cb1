/*
 * Shows as many of Stars as the saved rating for the level whose ID is this object's name. The
 * name must parse as an integer, and the rating must not exceed Stars.Length.
 */
using UnityEngine;

public class HideLevelStars : MonoBehaviour 
{
	public GameObject[] Stars;
	int starNum;

	void Start () 
	{
		HideStars();
	}
	
	void Update () 
	{
	}
	
	//隐藏星星
	void HideStars()
	{
		for(int i = 0; i < Stars.Length; i++)
		{
			Stars[i].SetActive(false);
		}
		int id = int.Parse(gameObject.name);
		starNum = UIManager.LevelStars[id];
		for(int i = 0; i < starNum; i++)
		{
			Stars[i].SetActive(true);
		}
	}
}
