/*
 * Checks how kills show up on screen and in CombatLog. A first kill adds to the feed and counts
 * without any banner, a second kill shortly after shows "Double kill", and holding Tab shows the
 * table with a score of 2.
 */
using UnityEngine;
using Xunit;

public class ScoreTests {
	[Fact]
	public void KillsFillTableAndFeedAndQuickKillsShowTheirBanner () {
		World.Load(1, 3);
		Engine.Frame();
		UnitStatus player = World.Get<UnitStatus>("Player");
		UnitStatus first = World.Get<UnitStatus>("Bot_0"), second = World.Get<UnitStatus>("Bot_1");
		first.GetComponent<AIscript>().enabled = second.GetComponent<AIscript>().enabled = false;
		second.spree = 3;
		// A lastKill of 11 keeps the first kill from counting as quick.
		player.lastKill = 11;
		first.ApplyDamage(500, player.id);
		Engine.Frame();
		Assert.False(World.Shows("Killing spree"));
		Assert.False(World.Shows("Double kill"));
		Assert.Equal(1, CombatLog.kills[player.id]);
		Assert.Equal(1, CombatLog.deaths[first.id]);
		Assert.True(World.Shows(first.name));
		second.ApplyDamage(500, player.id);
		// Holding Tab makes the next frame draw the score table, which shows "Deaths".
		Engine.Hold("tab");
		Engine.Frame();
		Assert.True(World.Shows("Double kill"));
		Assert.True(World.Shows(second.name));
		Assert.True(World.Shows("Deaths"));
		Assert.Equal(2, CombatLog.score[player.id]);
	}
}
