/*
 * Shows achievements on two pages of items, each page slid in and out by position tweens. Change
 * marks the current page from UIManager.GameAchievement. The curButton string drives a small state
 * machine in AnimaFinish: it swaps pages, slides the new page in and finally releases the shared
 * UIManager.isClickButton lock.
 */
using UnityEngine;

[System.Serializable]
public class Group
{
	public GameObject obj;
	public TweenPosition[] itemTP;
	public UISprite[] starSprite;
	public GameObject[] CoinObj;
	public UISprite[] bgSprite;
}

public class Achievement : MonoBehaviour 
{
	public UITweener[] tween;
	public Group[] group;
	public UISprite[] button;
	
	private string curButton = "init";

	private int prePage = 0;
	private int curPage = 0;

	void Start () 
	{
		Change ();

		UIManager.isClickButton = true;

		for (int i = 0; i < tween.Length; i++)
		{
			tween[i].Toggle ();	
		}
	}

	void Update()
	{
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            ButtonMessage("Return");
        }
	}

	/// <summary>
	/// Sets and restarts every item tween on a page, with item i at y = 200 - 100i, so items 0 and
	/// 4 sit at 200 and -200. When inv is true, x slides from 0 to 450 (out); when false, from -450
	/// to 0 (in).
	/// </summary>
	private void PlayTP (bool inv, int page)
	{
		if (inv)
		{
			for (int i = 0; i < group[page].itemTP.Length; i++)
			{
				group[page].itemTP[i].from = new Vector3(0, -i * 100 + 200, 0);
				group[page].itemTP[i].to = new Vector3(450, -i * 100 + 200, 0);
				group[page].itemTP[i].Reset ();
				group[page].itemTP[i].enabled = true;
			}
		}
		else
		{
			for (int i = 0; i < group[page].itemTP.Length; i++)
			{
				group[page].itemTP[i].from = new Vector3(-450, -i * 100 + 200, 0);
				group[page].itemTP[i].to = new Vector3(0, -i * 100 + 200, 0);
				group[page].itemTP[i].Reset ();
				group[page].itemTP[i].enabled = true;
			}
		}
	}

	private void Change ()
	{
		// The page button shows "down" on page 0 and "up" on page 1.
		if (curPage == 0)
		{
			button[0].ChangeSprite ("down", new Vector3(96.0f, 36.0f, 1.0f));
		}
		else
		{
			button[0].ChangeSprite ("up", new Vector3(96.0f, 36.0f, 1.0f));
		}

		for (int i = 0; i < group[curPage].starSprite.Length; i++)
		{
			// Item i on page p reads achievement i + 5p, so item 0 on page 1 reads index 5.
			// Unlocked items show their star at full alpha with the coin hidden; locked ones are
			// half transparent with the coin shown.
			if (UIManager.GameAchievement[i + curPage * 5] == 1)
			{
				group[curPage].starSprite[i].enabled = true;
				group[curPage].bgSprite[i].alpha = 1.0f;
				group[curPage].CoinObj[i].SetActive (false);
			}
			else
			{
				group[curPage].starSprite[i].enabled = false;
				group[curPage].bgSprite[i].alpha = 0.5f;
				group[curPage].CoinObj[i].SetActive (true);
			}
		}
	}
	
	/// <summary>
	/// In the "init" and "play" cases the current page slides in and curButton becomes "playOver",
	/// whose next finish releases the lock. "play" also hides the previous page's root and shows
	/// the new one first.
	/// </summary>
	private void AnimaFinish()
	{
		switch (curButton)
		{
			case "init":
				PlayTP (false, curPage);
				curButton = "playOver";	
				break;

			case "playOver":
				UIManager.isClickButton = false;	
				curButton = string.Empty;
				break;
			
			case "play":
				NGUITools.SetActive (group[prePage].obj, false);
				NGUITools.SetActive (group[curPage].obj, true);
				PlayTP (false, curPage);
				curButton = "playOver";
				break;

			case "Return":
				UIManager.UIManagerScript.UpdateMenu (UIManager.UISTATE.MainMenu);
				Destroy (this.gameObject);
				break;
		}
	}
	
	private void ButtonMessage(string name)
	{
		if (UIManager.isClickButton)
		{
			return;
		}

		curButton = name;
		
		switch (name)
		{
			case "Return":
				UIManager.isClickButton = true;
				for (int i = 0; i < tween.Length; i++)
				{
					tween[i].Toggle ();	
				}
				break;

			// Records the old page, slides it out, flips curPage between 0 and 1, and refreshes
			// the new page through Change before AnimaFinish shows it.
			case "Next":
				UIManager.isClickButton = true;
				prePage = curPage;
				if (curPage == 0)
				{
					PlayTP (true, curPage);
					curButton = "play";
					curPage = 1;
				}
				else
				{
					PlayTP (true, curPage);
					curButton = "play";
					curPage = 0;
				}
				Change ();
				break;
		}
	}
}
