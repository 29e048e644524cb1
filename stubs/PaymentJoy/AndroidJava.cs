// Stand-in for Unity's AndroidJavaClass/AndroidJavaObject: no Java here; the two classes the game names
// ("com.joymeng.PaymentSdkV2.PaymentJoy" and "com.unity3d.player.UnityPlayer" with its currentActivity) answer
// from PaymentJoy.cs. Every purchase is refused here. Only the members the game calls; any other class or method throws.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;
		internal AndroidJavaObject(string className) { this.className = className; }
		public void Call(string methodName, params object[] args) { PaymentJoy.Invoke(className, methodName, args); }
		public void Dispose() {}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) {}
		public void CallStatic(string methodName, params object[] args) { PaymentJoy.Invoke(className, methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return (T)PaymentJoy.Invoke(className, methodName, args); }
		public T GetStatic<T>(string fieldName)
		{
			if(className == PaymentJoy.PlayerClass && fieldName == "currentActivity")
				return (T)(object)new AndroidJavaObject(PaymentJoy.ActivityClass);
			throw new ArgumentException("no static field " + className + "." + fieldName + " in the stand-in");
		}
	}
}
