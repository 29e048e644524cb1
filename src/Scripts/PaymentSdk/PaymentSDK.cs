/*
 * Wraps static calls on an Android Java class behind a lazily created singleton. initPaymentSDK
 * creates the Java class handle once and passes the current Unity activity to its onCreate. Every
 * other method uses that handle, so initPaymentSDK must run first. Methods that need the activity
 * look it up from UnityPlayer on each call and dispose both Java references afterwards.
 */
using UnityEngine;

public class PaymentSDK
{
	private AndroidJavaClass mJavaClass = null;
	private bool isCreated = false;
	
	private PaymentSDK() {}
	
	private static PaymentSDK mInstance = null;

	/// <summary>
	/// Created on first access; every later access returns the same instance.
	/// </summary>
	public static PaymentSDK getInstance{
		get{
			if(mInstance == null) {
				mInstance = new PaymentSDK();
			}
			
			return mInstance;
		}
	}
	
	public void initPaymentSDK() {
		
		// Repeat calls only log, so onCreate reaches the Java side once.
		if(isCreated) {
			Debug.Log("already created");
		} else {
			isCreated = true;
			
			// create javaClass paymentSdk
			mJavaClass = new AndroidJavaClass("com.joymeng.PaymentSdkV2.PaymentJoy");
			// get activity object
			using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity")) {
				// call payment javacode
				mJavaClass.CallStatic("onCreate", activity);
			}
			
		}
	}
	
	public void doCharge(int chargeIndex) {
		mJavaClass.CallStatic("doCharge",chargeIndex);
	}
	
	public int getResult(int chargeIndex) {
		return mJavaClass.CallStatic<int>("getResult", chargeIndex);
	}

	public void exitGame() {
		// The activity is fetched fresh here rather than cached, and the using blocks release the
		// Java references when the call returns.
		using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity")) {
			mJavaClass.CallStatic("exitGame",activity);
		}

	}

	public bool haveMoreGame() {
		return mJavaClass.CallStatic<bool>("haveMoreGame");
	}

	public void pause() {
		using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity")) {
			mJavaClass.CallStatic("pause",activity);
		}
	}

	public void startMoreGame() {
		
		using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity")) {
			mJavaClass.CallStatic("startMoreGame",activity);
		}
		
	}

    public bool isMusic()
    {
        return mJavaClass.CallStatic<bool>("isMusicon");

    }

    public void setHandleName(string name){

        mJavaClass.CallStatic("setHandleName",name);
    }
	
}
