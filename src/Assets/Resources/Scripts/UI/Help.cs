/*
 * Help page. Start locks input and plays the entry tweens. AnimaFinish unlocks input after the
 * entry, and after a Return toggle it opens the main menu and destroys the page. Escape acts as
 * Return.
 */
using UnityEngine;

public class Help : MonoBehaviour 
{
	public UITweener[] tween;
	string curButton = "init";
	
	void Start()
	{
		UIManager.isClickButton = true;
		for(int i = 0; i < tween.Length; i++)
		{
			tween[i].Toggle();
		}
	}
	
	void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			ButtonMessage("Return");
		}
	}
	
	void AnimaFinish()
	{
		switch(curButton)
		{
		case "init":	
			UIManager.isClickButton = false;
			break;
		case "Return":
			UIManager.UIManagerScript.UpdateMenu(UIManager.UISTATE.MainMenu);
			Destroy(gameObject);
			break;
		}
		curButton = string.Empty;
	}
	
	void ButtonMessage(string name)
	{
		if(UIManager.isClickButton)
		{
			return;
		}
		curButton = name;
		UIManager.isClickButton = true;
		switch(name)
		{
		case "Return":
			for(int i = 0; i < tween.Length; i++)
			{
				tween[i].Toggle();
			}
			break;
		}
	}
}
