/*
 * Bridges game code to an Android payment layer held by the PaymentSDK singleton, and gives fixed
 * answers on other platforms. Awake keeps this object across scene loads, initialises the SDK and
 * copies its music flag into UIManager. The three-argument Buy stores a target object and method
 * name in static fields. handleResult later sends that target "Positive" on success or an empty
 * string otherwise.
 */
using UnityEngine;

public class PaymentUnityDemo : MonoBehaviour
{

    public static PaymentUnityDemo Self;
    private static GameObject thisObj;
    private static string thisFunction;
    private AndroidJavaClass mJavaClass;

	void Awake ()
    {
		DontDestroyOnLoad (this.gameObject);

        if (Application.platform == RuntimePlatform.Android)
        {
            // Must run before isMusic, which calls into the Java class handle that initPaymentSDK
            // creates.
            PaymentSDK.getInstance.initPaymentSDK();

            UIManager.playMusic = PaymentSDK.getInstance.isMusic();
        }
				Self = this;
	}

    public void handleResult(string result)
    {
        // The result arrives as a string, so it is compared with the string code "1", not the
        // integer PAYMENT_SUCCESS.
        if (result == PaymentResultCode.CHARGE_SUCCESS)
        {

            thisObj.SendMessage(thisFunction, "Positive");
        }
        else
        {
            thisObj.SendMessage(thisFunction, string.Empty);
        }
    }

    // For Buy Upgrade

    public static void Buy(int index)
    {
		if (Application.platform == RuntimePlatform.Android)
        {

            // Leaves thisObj and thisFunction untouched, so a result from this charge goes to
            // whatever callback the last three-argument Buy stored.
            PaymentSDK.getInstance.doCharge(index);
        }
    }

    public string GetHelpAbout()
    {
       //  create javaClass paymentSdk
        mJavaClass = new AndroidJavaClass("com.joymeng.PaymentSdkV2.PaymentJoy");
        // get activity object
        using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (player.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            return mJavaClass.CallStatic<string>("getaboutstr");
        }
    }

    public static void Buy(int index, GameObject obj, string function)
    {
		if (Application.platform == RuntimePlatform.Android)
        {
            thisObj = obj;
            thisFunction = function;

           PaymentSDK.getInstance.doCharge(index);
        }
        else
        {

			// Off Android every purchase succeeds at once, with no SDK call.
			obj.SendMessage(function, "Positive");
        }
    }

  

    public static bool HaveMoreGame()
    { 
        if (Application.platform == RuntimePlatform.Android)
        {
            return PaymentSDK.getInstance.haveMoreGame();
        }
        else
        {
            
            return true;
        }
    }

    public static void MoreGame()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (PaymentSDK.getInstance.haveMoreGame())
            {
                PaymentSDK.getInstance.startMoreGame();
            }
        }
    }

    public static void ExitGame()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            PaymentSDK.getInstance.exitGame();
        }
    }
}
