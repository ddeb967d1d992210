using UnityEngine;
using Xunit;

public class PlayerTests {
	[Fact]
	public void PlayerShotHurtsTheBotInSight () {
		World.Load(1, 2);
		UnitStatus bot = World.Get<UnitStatus>("Bot_0");
		bot.GetComponent<AIscript>().enabled = false;
		Engine.SetAxis("Fire1", 1);
		Engine.Run(1);
		Assert.True(bot.health < 100);
	}
}
