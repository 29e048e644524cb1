/*
 * Handles the gift tip's buttons while input is unlocked. "close" resumes play. "buy" sets
 * skillPropType to 4, destroys the tip and starts purchase 7, which reports to "SkillMessage" on
 * the object tagged GameRunTag.
 */
using UnityEngine;

public class GiftTip : MonoBehaviour 
{
	void ButtonMessage (string name)
	{
		if(UIManager.isClickButton)
		{
			return;
		}
		
		GameObject tempObj = GameObject.FindGameObjectWithTag("GameRunTag");
		switch(name)
		{
		case "close":
			UIManager.UIManagerScript.uiState = UIManager.UISTATE.GameRun;
			Time.timeScale = 1;
			Destroy(gameObject);
			break;
		case "buy":
			UIManager.skillPropType = 4;
			Destroy(gameObject);
			PaymentUnityDemo.Buy(7, tempObj, "SkillMessage");
			break;
		}
	}
}
