// The PaymentJoy stand-in through the game's own code (issue 4): every purchase comes back unpaid on a later
// frame unless the test itself answers it paid; quit ends the run through exitGame after saving.
using System.IO;
using UnityEngine;
using Xunit;

public class PaymentTests
{
	static void Do(params string[] lines) { foreach (string line in lines) Game.Do(line); }
	static UIManager UI { get { return UIManager.UIManagerScript; } }

	// Plays level 1 with no bombs left, the teaching done.
	static void ToPlay()
	{
		TestHost.Boot();
		Do("wait 1", "click 1", "wait 5");
		UIManager.IntTeach = 2;
		Do("click Confirm", "wait 1", "click Confirm", "wait 2", "click Start", "wait 1");
		Assert.Equal(UIManager.UISTATE.GameRun, UI.uiState);
		UIManager.skillNum[0] = 0;
	}

	// A tap as the host sends it, without stepping a frame: the SDK has not answered yet.
	static void Tap(string name)
	{
		GameObject go = Game.Active(name);
		go.SendMessage("OnPress", true);
		go.SendMessage("OnPress", false);
		go.SendMessage("OnClick");
	}

	[Fact]
	public void BombBoughtWithNoneLeftIsAnsweredUnpaidAndPlayGoesOn()
	{
		ToPlay();
		Tap("Skill01");
		Assert.Equal(10, PaymentJoy.LastCharge);
		Assert.Equal(UIManager.UISTATE.GamePause, UI.uiState);
		Assert.Equal(0f, Time.timeScale);

		Do("wait 0.1");
		Assert.Equal(UIManager.UISTATE.GameRun, UI.uiState);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, (int)UIManager.skillNum[0]);
		float t = Time.time;
		Do("wait 1");
		Assert.True(Time.time > t + 0.9f);
		Assert.NotNull(PCManager.PCManagerScript.pcObj);
	}

	[Fact]
	public void BombAnsweredPaidByTheTestGivesFiveAndFiresOne()
	{
		ToPlay();
		PaymentJoy.AnswerPaid(1);
		Do("click Skill01", "wait 0.1");
		// SkillMessage("Positive") adds 5, saves, then presses Skill01 again: one bomb goes off at once.
		Assert.Equal(UIManager.UISTATE.GameRun, UI.uiState);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(4, (int)UIManager.skillNum[0]);
		Assert.Equal(4, PlayerPrefs.GetInt("skillNum0", -1));

		// The paid answer was for one charge only: the next is refused again.
		UIManager.skillNum[1] = 0;
		Do("click Skill02", "wait 0.1");
		Assert.Equal(11, PaymentJoy.LastCharge);
		Assert.Equal(0, (int)UIManager.skillNum[1]);
		Assert.Equal(UIManager.UISTATE.GameRun, UI.uiState);
	}

	[Fact]
	public void ResurgenceAnsweredUnpaidLetsTheCountGoOn()
	{
		ToPlay();
		UI.GameOver(UIManager.UISTATE.GameFail);
		Do("wait 6");
		Assert.False(UIManager.isClickButton);
		string before = Game.Active("timer").GetComponent<UILabel>().text.Trim();
		Tap("Resurgence");
		Assert.Equal(12, PaymentJoy.LastCharge);
		Do("wait 3");
		Assert.Equal(UIManager.UISTATE.GameFail, UI.uiState);
		Assert.True(int.Parse(Game.Active("timer").GetComponent<UILabel>().text.Trim()) < int.Parse(before));
		Assert.True(UIManager.isGameFail);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void QuitSavesThenEndsTheRunThroughExitGame()
	{
		TestHost.Boot();
		Do("wait 1");
		UIManager.golds = 4321;
		Do("click 6");
		Assert.True(Host.Ended);
		Assert.Contains("golds=4321", File.ReadAllLines(Path.Combine(TestHost.Folder, "PlayerPrefs.txt")));
		TestHost.Restart();
		Assert.Equal(4321, (int)UIManager.golds);
	}

	// Records what the stand-in sends it.
	class Receiver : MonoBehaviour
	{
		public string got;
		void handleResult(string result) { got = "handleResult " + result; }
		void Answer(string result) { got = "Answer " + result; }
	}

	[Fact]
	public void PhoneAndSdkAnswerAsTheStandIn()
	{
		TestHost.Boot();
		Do("wait 1");
		Assert.True(UIManager.playMusic);
		Assert.False(PaymentUnityDemo.HaveMoreGame());
		Assert.Contains("stand-in", PaymentUnityDemo.Self.GetHelpAbout());
		Assert.Equal(2, PaymentSDK.getInstance.getResult(1));

		// A dialog is answered "Positive" on a later frame, sent to the object by its name.
		Receiver r = new GameObject("Dialog").AddComponent<Receiver>();
		Message.TipMessage("toast");
		Message.TipDialog("title", "text", r.gameObject, "Answer");
		Assert.Null(r.got);
		Do("wait 0.1");
		Assert.Equal("Answer Positive", r.got);

		// setHandleName moves the charge answers to another object.
		PaymentSDK.getInstance.setHandleName("Dialog");
		PaymentUnityDemo.Buy(3);
		Assert.Equal("Answer Positive", r.got);
		Do("wait 0.1");
		Assert.Equal("handleResult 2", r.got);

		// A fresh run puts the stand-in back to its defaults.
		PaymentJoy.AnswerPaid(1);
		TestHost.Boot();
		Assert.Equal("PaymentUnityDemo", PaymentJoy.HandleName);
		Assert.Equal(-1, PaymentJoy.LastCharge);
	}
}
