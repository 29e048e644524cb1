/*
 * Sends tips to the Android activity, fetching UnityPlayer.currentActivity on first use and then
 * calling its makeText or TipDialog methods. Off Android, TipMessage does nothing and TipDialog
 * sends function to obj at once with "Positive".
 */
using UnityEngine;

public class Message : MonoBehaviour {

	private static AndroidJavaClass unityClass;
	private static AndroidJavaObject currActivity;
	private static bool init;

	private static void Init(){
		if(Application.platform == RuntimePlatform.Android){
			unityClass  = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			currActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}

	public static void TipMessage(string text){
		if(Application.platform == RuntimePlatform.Android){
			if(!init){
				// init is set before Init runs, so a failed lookup is not tried again.
				init = true;
				Init();
			}
			currActivity.Call("makeText", text);
		}
	}

	public static void TipDialog(string title, string message, GameObject obj, string function){
		if(Application.platform == RuntimePlatform.Android){
			if(!init){
				init = true;
				Init();
			}
			currActivity.Call("TipDialog", title,message,obj.name,function);
		}else{
			obj.SendMessage(function, "Positive");
		}
	}
}
