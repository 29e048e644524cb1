/*
 * Plays clip 0 for bullet hits or clip 1 for coins through a static instance set in Start, only
 * while UIManager.playMusic is on.
 */
using UnityEngine;

public class KV_Audio : MonoBehaviour {
	
	// Audio Files
	public AudioClip[] AudioClipManager;		//数组：所有音频文件的管理
	public static KV_Audio KV_AudioClass;
	

	void Start () {
		KV_AudioClass = this;
	}
	
	public void BulletAudioPlay(){
		if(UIManager.playMusic){
			NGUITools.PlaySound(AudioClipManager[0]);
		}
	}
	
	public void CoinAudioPlay(){
		if(UIManager.playMusic){
			NGUITools.PlaySound(AudioClipManager[1]);
		}
	}
}
