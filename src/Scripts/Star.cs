/*
 * Holds two serializable integer values, TwoStar and ThreeStar, which can be edited in the
 * Inspector.
 */
using UnityEngine;

[System.Serializable]
public class Star  {

	public int TwoStar;
	
	public int ThreeStar;

}
