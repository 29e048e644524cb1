/*
 * Shows the about panel, filling its label from PaymentUnityDemo on Android. Start plays the
 * tweens in and sets UIManager.isClickButton to block input. The first AnimaFinish clears that
 * lock; after Escape or a Return message toggles the tweens back, the next AnimaFinish opens the
 * main menu and destroys the panel.
 */
using UnityEngine;

public class About : MonoBehaviour 
{
	public UITweener[] tween;
    public UILabel AboutText;
	
	private string curButton = "init";
	
	void Start () 
	{
        if (Application.platform == RuntimePlatform.Android)
        {
            AboutText.text = PaymentUnityDemo.Self.GetHelpAbout();
        }
		UIManager.isClickButton = true;

		for (int i = 0; i < tween.Length; i++)
		{
			tween[i].Toggle ();	
		}
	}

	void Update()
	{
		if (Input.GetKeyUp (KeyCode.Escape))
        {
            ButtonMessage("Return");
        }
	}
	
	private void AnimaFinish()
	{
		switch (curButton)
		{
			case "init":
				UIManager.isClickButton = false;	
				break;
			
			case "Return":
				UIManager.UIManagerScript.UpdateMenu (UIManager.UISTATE.MainMenu);
				Destroy (this.gameObject);
				break;
		}
		
		// Cleared so that a later finish does nothing until a new button sets curButton again.
		curButton = string.Empty;
	}
	
	private void ButtonMessage(string name)
	{
		if (UIManager.isClickButton)
		{
			return;
		}

		curButton = name;
		UIManager.isClickButton = true;
		
		switch (name)
		{
			case "Return":
				for (int i = 0; i < tween.Length; i++)
				{
					tween[i].Toggle ();	
				}
				break;
		}
	}
}
