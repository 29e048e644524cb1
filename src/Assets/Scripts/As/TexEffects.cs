/*
 * Plays its clip when sound is on, then destroys the object 0.7 seconds later.
 */
using UnityEngine;
using System.Collections;

public class TexEffects : MonoBehaviour
{
	public AudioClip clip;

	void DestroyThis ()
	{
		if (UIManager.playMusic && clip != null)
		{
			NGUITools.PlaySound (clip);
		}
		StartCoroutine (DestroyGameObject ());
	}

	IEnumerator DestroyGameObject ()
	{
		yield return new WaitForSeconds (0.7f);
		Destroy (this.gameObject);
	}
}
