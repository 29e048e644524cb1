/*
 * Runs a gift countdown and pays out coins, sharing its state through UIManager's giftTime,
 * getGiftIndex, getGiftTime and getGiftCoins. Init shows the waiting panel while time remains,
 * otherwise the collect panel. Update re-runs Init when the time reaches zero and prints it as
 * mm:ss. GetCoins pays the current reward, sets the next wait and reports both through SetMessage.
 */
using UnityEngine;

public class Gift : MonoBehaviour 
{
	public GameObject wait, get;
	public UILabel timeLabel;
	
	int m, s;
	string ml = null;
	string sl = null;
	
	//获得金币数
	int coins = 0;
	//下次获得的金币数
	int nextCoins = 0;

	void Start () 
	{
		Init();
	}
	
	void Init()
	{
		if(UIManager.giftTime <= 0)
		{
			NGUITools.SetActive(wait, false);
			NGUITools.SetActive(get, true);
		}
		else
		{
			NGUITools.SetActive(wait, true);
			NGUITools.SetActive(get, false);
		}
	}
	
	void Update () 
	{
		if(UIManager.giftTime == 0)
		{
			Init();
		}
	
		//计算分钟
		m = (UIManager.giftTime/60) % 60;
		//计算秒钟
		s = UIManager.giftTime % 60;
		if(m < 10)
			ml = "0" + m;
		else
			ml = m.ToString();
		if(s < 10)
			sl = "0" + s;
		else
			sl = s.ToString();
		
		timeLabel.text = ml + ":" + sl;
	}
	
	//获取金币
	void GetCoins()
	{
		if(UIManager.getGiftIndex < 3)
		{
			UIManager.giftTime = UIManager.getGiftTime[UIManager.getGiftIndex];
			coins = UIManager.getGiftCoins[UIManager.getGiftIndex];
			UIManager.AddGold(coins);
			UIManager.getGiftIndex++;
			
			if(UIManager.getGiftIndex == 3)
			{
				nextCoins = UIManager.getGiftCoins[0] + UIManager.getGiftCoins[1] + UIManager.getGiftCoins[2];
				UIManager.SetMessage("恭喜获得" + coins + "金币,下次可以获得" + nextCoins + "金币");
			}
			else
			{
				nextCoins = UIManager.getGiftCoins[UIManager.getGiftIndex];
				UIManager.SetMessage("恭喜获得" + coins + "金币,下次可以获得" + nextCoins + "金币");
			}
		}
		else
		{
			if(UIManager.getGiftTime[0] + UIManager.getGiftTime[1] + UIManager.getGiftTime[2] > 3599)
			{
				UIManager.giftTime = 3599;
				int addCoins = 20000;
				UIManager.AddGold(addCoins);
				UIManager.SetMessage("恭喜获得" + addCoins + "金币,下次可以获得" + addCoins + "金币");
			}
			else
			{
				UIManager.giftTime = UIManager.getGiftTime[0] + UIManager.getGiftTime[1] + UIManager.getGiftTime[2];
				UIManager.getGiftTime[0] = UIManager.getGiftTime[1];
				UIManager.getGiftTime[1] = UIManager.getGiftTime[2];
				UIManager.getGiftTime[2] = UIManager.giftTime;
				coins = UIManager.getGiftCoins[0] + UIManager.getGiftCoins[1] + UIManager.getGiftCoins[2];
				UIManager.AddGold(coins);
				UIManager.getGiftCoins[0] = UIManager.getGiftCoins[1];
				UIManager.getGiftCoins[1] = UIManager.getGiftCoins[2];
				UIManager.getGiftCoins[2] = coins;
			
				nextCoins = UIManager.getGiftCoins[0] + UIManager.getGiftCoins[1] + UIManager.getGiftCoins[2];
				UIManager.SetMessage("恭喜获得" + coins + "金币,下次可以获得" + nextCoins + "金币");
			}
		}
	
		// giftTime has just been set, so this swaps back to the waiting panel when it is positive.
		Init();
	}
}
