// Stand-in for the PaymentJoy billing SDK (com.joymeng.PaymentSdkV2.PaymentJoy) and the phone's activity
// (UnityPlayer.currentActivity): every purchase is refused here. doCharge answers "2" (failed) on a later frame by
// sending "handleResult" to the object named by the handle name, as UnitySendMessage does; only a test's
// AnswerPaid makes it answer "1". exitGame ends the run; no "more games"; music on; toasts are logged;
// a TipDialog is answered "Positive" on a later frame, as a user pressing OK.
using System;

namespace UnityEngine
{
	public static class PaymentJoy
	{
		internal const string SdkClass = "com.joymeng.PaymentSdkV2.PaymentJoy";
		internal const string PlayerClass = "com.unity3d.player.UnityPlayer";
		internal const string ActivityClass = "currentActivity";

		// The handle name (default: the example's object holding PaymentUnityDemo).
		static string HandleName = "PaymentUnityDemo";
		// Host-only: the charge index of the last doCharge (-1: none since Reset).
		public static int LastCharge = -1;
		static int paid;

		// Host-only: the next count charges answer paid ("1"). Nothing in the game calls this.
		public static void AnswerPaid(int count) { paid = count; }

		// Back to the defaults, on every Host.Reset.
		internal static void Reset() { HandleName = "PaymentUnityDemo"; LastCharge = -1; paid = 0; }

		internal static object Invoke(string cls, string method, object[] args)
		{
			if(cls == SdkClass) switch(method) {
				case "onCreate": case "pause": case "startMoreGame": return null;
				case "doCharge":
					LastCharge = (int)args[0];
					string result = "2";
					if(paid > 0) { paid--; result = "1"; }
					string name = HandleName;
					Host.Later(() => Send(name, "handleResult", result));
					return null;
				case "getResult": return 2;
				case "exitGame": Host.End(); return null;
				case "haveMoreGame": return false;
				case "isMusicon": return true;
				case "getaboutstr": return "This is the stand-in of the PaymentJoy SDK's about text.";
				case "setHandleName": HandleName = (string)args[0]; return null;
			}
			if(cls == ActivityClass) switch(method) {
				case "makeText": Debug.Log("Toast: " + args[0]); return null;
				case "TipDialog":
					string obj = (string)args[2], function = (string)args[3];
					Host.Later(() => Send(obj, function, "Positive"));
					return null;
			}
			throw new ArgumentException("no method " + cls + "." + method + " in the stand-in");
		}

		// As UnitySendMessage: find the active object by name and send it the message.
		static void Send(string objName, string method, string value)
		{
			GameObject go = GameObject.Find(objName);
			if(go == null) Debug.LogWarning("SendMessage: object " + objName + " not found!");
			else go.SendMessage(method, value);
		}
	}
}
