/*
 * Tests coins and trap stones in level scene-1. Each test loads the level and steps once so every
 * Start has run, then places objects. It steps or runs frames before checking positions, activity,
 * the saved coin total, the score and which level is loaded.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CoinAndTrapTests
{
	[Fact]
	public void CoinLaidOnAStoneFollowsItAndPaysItsValueOnceWhenTouched()
	{
		Play.Load("scene-1");
		Engine.Step();
		GameObject stone = Play.Put(MovingStonePooler.current, 0, -2);
		GameObject coin = Play.Put(Coin5Pooler.current, -2, 3);
		coin.SendMessage("SetStoneTransformToFollow", stone.transform);
		Engine.Run(0.5f);
		Assert.NotEqual(0f, stone.transform.position.x);
		// Compared with the Vector3 tolerance, so drift under 1e-5 still passes. The coin is
		// expected to ride half a unit above the stone.
		Assert.True(coin.transform.position == stone.transform.position + new Vector3(0, 0.5f, 0));

		Play.Robot.transform.position = coin.transform.position;
		Engine.Step();
		Engine.Step();
		Assert.False(coin.activeSelf);
		Assert.Equal(5, PlayerPrefs.GetInt(KeyNames.SUM_COIN));
		Assert.Equal(5f, GameState.playerScore);

		MainGameGUIManager.useDoubleCoin = true;
		coin = Play.Put(Coin10Pooler.current, 0, 0);
		Play.Robot.transform.position = coin.transform.position;
		Engine.Step();
		// 5 from the first coin plus 20 gives 25: with useDoubleCoin set, the 10-coin is expected
		// to pay double.
		Assert.Equal(25, PlayerPrefs.GetInt(KeyNames.SUM_COIN));
	}

	[Fact]
	public void TrapLeavingTheViewBelowTheRobotIsReportedAndReplaced()
	{
		Play.Load("scene-1");
		Engine.Step();
		GameObject trap = Play.Put(TrapStonePooler.current, 0, -4.8f);
		Engine.Step();
		int stones = Play.All<NormalStoneController>().Length;
		Camera.main.transform.position = new Vector3(0, 1, -10);
		Engine.Step();
		Assert.False(trap.activeSelf);
		Assert.Equal(stones + 1, Play.All<NormalStoneController>().Length);
	}

	[Fact]
	public void TrapKillsARobotLandingOnItUnlessUnderTheRedCape()
	{
		Play.Load("scene-1");
		Engine.Step();
		MainGameGUIManager.useRedCape = true;
		GameObject trap = Play.Put(TrapStonePooler.current, -2.5f, -2);
		// OnMouseDown is sent as a message because the engine has no mouse input, only GUI clicks.
		trap.SendMessage("OnMouseDown");
		Engine.Run(1);
		Assert.Equal("scene-1", Application.loadedLevelName);

		Play.Load("scene-1");
		Engine.Step();
		Play.Put(TrapStonePooler.current, -2.5f, -2).SendMessage("OnMouseDown");
		Engine.Run(1);
		Assert.Equal("score", Application.loadedLevelName);
	}
}
