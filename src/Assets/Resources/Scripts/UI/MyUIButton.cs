/*
 * Generic button. A press scales tweenTarget to 110% of its first-captured scale and plays a click
 * sound, and release scales it back. A click sends functionName to sendTarget with this object's
 * name, which is how handlers receive names such as "Return". Presses and clicks are ignored while
 * input is locked.
 */
using UnityEngine;

public class MyUIButton : MonoBehaviour
{
	public Transform  sendTarget;
	public string functionName;
	public Transform tweenTarget;
	public AudioClip audioClip;

	Vector3 mScale;
	
	bool mStarted;

	void Start()
	{
		// mStarted lets OnPress call Start early, so the original scale is captured only once.
		if (!mStarted)
		{
			mStarted = true;
			if (tweenTarget != null) mScale = tweenTarget.localScale;
		}
	}
	
	void OnPress(bool isPressed)
	{
		// Set on every press, even while input is locked. It is cleared on an unlocked release or
		// by Send.
		UIManager.stopMove = true;
		if(!UIManager.isClickButton)
		{
			if (isPressed)
			{
				if (!mStarted) Start();
				if (tweenTarget != null)
				{
					TweenScale ts = TweenScale.Begin(tweenTarget.gameObject, 0.1f, mScale * 1.1f);
					ts.method = UITweener.Method.EaseInOut;
				}
			
				if (audioClip && UIManager.playMusic)
				{
					NGUITools.PlaySound(audioClip, 1, 1);
				}
			}
			else
			{
				UIManager.stopMove = false;
				if (tweenTarget != null)
				{
					TweenScale ts = TweenScale.Begin(tweenTarget.gameObject, 0.1f, mScale);
					ts.method = UITweener.Method.EaseInOut;
				}
			}
		}
	}
	
	void OnClick()
	{
		if(!UIManager.isClickButton)
		{
			Send();
		}
	}

	void Send()
	{
		UIManager.stopMove = false;

		if (enabled)
		{		
			// Sent only while this component is enabled. DontRequireReceiver avoids an error when
			// the target has no such method.
			sendTarget.SendMessage(functionName, gameObject.name, SendMessageOptions.DontRequireReceiver);
		}
	}
}
