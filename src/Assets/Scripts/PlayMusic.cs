/*
 * Plays the assigned clip through UIManager at full volume when the object starts, if a clip is
 * set.
 */
using UnityEngine;

public class PlayMusic : MonoBehaviour
{
	public AudioClip Audio;
	
	void Start ()
	{	
		
		if(Audio)
		{
			UIManager.PlaySound(Audio, 1);
		}
	}
}
