using UnityEngine;
using Xunit;

public class EngineTests
{
	// The game's own Main on the engine stand-in: a bet label flies to its seat, its tween's
	// onFinished (wired as in the inspector) calls Main.DesableAlpha_<i>, and the pot shows it.
	[Fact]
	public void BetLabelReachesItsSeatAndFillsThePot()
	{
		Device.Start();
		MultiPlayerController.Instance.gamePlayScreen.SetActive(true);
		Main.Instance.LableMove(2, 40);
		GameObject label = GameObject.Find("lblAmountToMove3");
		Device.Run(1.5f);
		Assert.Equal(new Vector3(270f, -125f, 0f), label.transform.localPosition);
		Assert.Equal("$ 40", Device.Label("lblTotalAmount"));
		Assert.Empty(Engine.Exceptions);
	}
}
