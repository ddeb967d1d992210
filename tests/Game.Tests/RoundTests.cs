/*
 * Plays one round: a 61-second clock shown as 1:00 counts down, a kill scores, expiry slows time
 * and shows the scoreboard, and Enter returns to the menu with units and scores cleared.
 */
using UnityEngine;
using Xunit;

public class RoundTests {
	[Fact]
	public void ClockCountsDownThenScoreboardAndEnterClearsTheRound () {
		World.Load(1, 2);
		GameOptions.roundTime = 61;
		Engine.Frame();
		Assert.True(World.Shows("1:00"));
		// Running 55.5 seconds after the first frame leaves about five seconds, shown as 0:05.
		Engine.Run(55.5f);
		Assert.True(World.Shows("0:05"));
		World.Get<UnitStatus>("Bot_0").ApplyDamage(500, 0);
		Assert.Equal(1, CombatLog.score[0]);
		Engine.Run(6);
		Assert.Equal(0.01f, Time.timeScale);
		Assert.True(World.Shows("Press ENTER button"));
		Assert.True(World.Shows("Deaths"));
		World.Press("return");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Empty(GameBrain.units);
		Assert.Equal(0, CombatLog.score[0]);
		Assert.Null(CombatLog.name[0]);
	}
}
