// The PaymentJoy stand-in through the game's own code: every purchase comes back unpaid on a later
// frame unless the test itself answers it paid. (Resurgence and quit: MenuTests.)
using UnityEngine;
using Xunit;

public class PaymentTests
{
	static void Do(params string[] lines) { foreach (string line in lines) Game.Do(line); }
	static UIManager UI { get { return UIManager.UIManagerScript; } }

	// Plays level 1 with no bombs left, the teaching done, the bomb's cool-down after the plane's birth over.
	static void ToPlay()
	{
		TestHost.Boot();
		Do("wait 1", "click 1", "wait 5");
		UIManager.IntTeach = 2;
		Do("click Confirm", "wait 1", "click Confirm", "wait 2", "click Start", "wait 1");
		Assert.Equal(UIManager.UISTATE.GameRun, UI.uiState);
		// Waits up to 6 s for the bomb button to become usable.
		Assert.True(Pilot.Until(() => GameRun.game_run.propBox[0].enabled, 6));
		// With no bombs, the tap goes to the SDK instead of firing.
		UIManager.skillNum[0] = 0;
	}

	// A tap as the host sends it, without stepping a frame: the SDK has not answered yet.
	static void Tap(string name)
	{
		GameObject go = Game.Active(name);
		// Press, release, then click, in the order the host sends a tap.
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
		// While a charge is open the game pauses with time stopped. The unpaid answer a frame
		// later resumes play.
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
		// 0 + 5 − 1 = 4, and the count is saved at once.
		Assert.Equal(4, (int)UIManager.skillNum[0]);
		Assert.Equal(4, PlayerPrefs.GetInt("skillNum0", -1));

		// The paid answer was for one charge only: the next is refused again.
		UIManager.skillNum[1] = 0;
		Do("click Skill02", "wait 0.1");
		// The shield's charge is 11.
		Assert.Equal(11, PaymentJoy.LastCharge);
		Assert.Equal(0, (int)UIManager.skillNum[1]);
		Assert.Equal(UIManager.UISTATE.GameRun, UI.uiState);
	}
}
