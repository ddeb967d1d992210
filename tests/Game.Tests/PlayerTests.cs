/*
 * Plays the arena with the player and a disabled Bot_0 and checks the player's control. It covers
 * firing each weapon, switching guns by number keys, pushes from additionForce, the speed boost on
 * space, mouse turning, the HUD, and death with spectating and revival. Start loads the level,
 * disables Bot_0 and runs one frame before handing back the player's PlayerControll. Fire holds
 * Fire1 until a gun's ammo drops, for at most 200 frames, and returns how many rounds went.
 */
using UnityEngine;
using Xunit;

public class PlayerTests {
	static PlayerControll Start () {
		World.Load(1, 2);
		World.Get<AIscript>("Bot_0").enabled = false;
		Engine.Frame();
		return World.Get<PlayerControll>("Player");
	}

	static int Fire (UnitStatus unit, int slot) {
		int ammo = unit.Ammo[slot];
		Engine.SetAxis("Fire1", 1);
		// The 200-frame cap ends the loop when a gun never fires, instead of looping forever.
		for (int i = 0; i < 200 && unit.Ammo[slot] == ammo; i++) {
			Engine.Frame();
		}
		Engine.SetAxis("Fire1", 0);
		return ammo - unit.Ammo[slot];
	}

	[Fact]
	public void FireSpendsARoundAVolleyHurtsChangesGunsLaunchesAndPushes () {
		PlayerControll player = Start();
		UnitStatus unit = player.GetComponent<UnitStatus>(), bot = World.Get<UnitStatus>("Bot_0");
		Engine.SetAxis("Fire1", 1);
		Engine.Run(3);
		Assert.InRange(150 - unit.Ammo[0], 9, 10);
		// Each round costs the bot 2 health, so 10 rounds leave it at 80.
		Assert.Equal(100 - 2 * (150 - unit.Ammo[0]), bot.health);
		Assert.NotEmpty(Object.FindObjectsOfType<DeathTimer>());
		Engine.SetAxis("Fire1", 0);
		// Every DeathTimer must be gone within 0.6 s of letting go of fire.
		Engine.Run(0.6f);
		Assert.Empty(Object.FindObjectsOfType<DeathTimer>());

		GameObject old = player.preview;
		World.Press("2");
		Assert.Equal(1, player.selectedWeapon);
		Assert.Equal("Rifle_preview", player.preview.name);
		Assert.False(old);

		Transform crate = World.Get<DecorScript>("crate").transform;
		// Turning for a quarter second aims the rifle so that its one round pushes the crate past
		// x 7.
		Engine.SetAxis("Mouse X", 1.5f);
		Engine.SetAxis("Mouse Y", -0.25f);
		Engine.Run(0.25f);
		Engine.SetAxis("Mouse X", 0);
		Engine.SetAxis("Mouse Y", 0);
		Assert.Equal(1, Fire(unit, 1));
		Engine.Run(0.5f);
		Assert.True(crate.position.x > 7);

		World.Press("4");
		Assert.Equal("Rocket launcher_preview", player.preview.name);
		Assert.Equal(1, Fire(unit, 3));
		Assert.Single(Object.FindObjectsOfType<MissileScript>());
	}

	[Fact]
	public void SpaceRaisesSpeedAndPushesMoveShrinkAndStop () {
		PlayerControll player = Start();
		CharacterMotor motor = player.GetComponent<CharacterMotor>();
		Engine.Run(1.1f);
		Assert.Equal(8, motor.movement.maxForwardSpeed);
		World.Press("space");
		Assert.Equal(11, motor.movement.maxForwardSpeed);
		for (int i = 0; i < 4; i++) {
			World.Press("space");
		}
		// One press adds 3, from 8 to 11, so four more presses would make 23. The speed is held at
		// 20 instead.
		Assert.Equal(20, motor.movement.maxForwardSpeed);
		Engine.Run(1.1f);
		Assert.Equal(8, motor.movement.maxForwardSpeed);

		player.additionForce = new Vector3(30, 0, 0);
		Engine.Frame();
		Assert.Equal(0.5f, player.transform.position.x, 3);
		Assert.Equal(29.1f, player.additionForce.x, 3);
		Engine.Run(1);
		Assert.Equal(Vector3.zero, player.additionForce);
		player.additionForce = new Vector3(0, 0, -100);
		Engine.Run(1);
		// A push of 100 carries the player to the arena's edge, between -29 and -28.5 on z.
		Assert.InRange(player.transform.position.z, -29, -28.5f);
		Assert.Equal(Vector3.zero, player.additionForce);

		Engine.SetAxis("Mouse X", 1);
		Engine.Run(0.75f);
		Engine.SetAxis("Mouse X", 0);
		Assert.Equal(1, player.transform.Find("camera").TransformDirection(Vector3.forward).x, 3);
		Vector3 seen = player.transform.position;
		Engine.SetAxis("Vertical", 1);
		Engine.SetAxis("Horizontal", 1);
		Engine.Run(0.5f);
		Assert.Equal(2.83f, player.transform.position.x - seen.x, 2);
		Assert.Equal(seen.z, player.transform.position.z, 3);
	}

	[Fact]
	public void HudShowsStatusRedWhenLowAndBloodThatFades () {
		PlayerControll player = Start();
		Assert.True(World.Shows("Health: 100"));
		Assert.True(World.Shows("Armor: 0"));
		Assert.True(World.Shows("Ammo: 150"));
		Assert.True(World.Shows("Minigun"));
		player.GetComponent<UnitStatus>().ApplyDamage(70, 1);
		Engine.Frame();
		Assert.Equal(Color.red, World.Drawn("Label", "Health: 30")[0].color);
		Assert.InRange(World.Drawn("Texture", "blood")[0].color.a, 0.19f, 0.2f);
		Engine.Run(1.1f);
		Assert.Equal(0, World.Drawn("Texture", "blood")[0].color.a);
	}

	[Fact]
	public void DeadUnitsAreLoggedHiddenWatchedAndRevived () {
		PlayerControll player = Start();
		UnitStatus unit = player.GetComponent<UnitStatus>(), bot = World.Get<UnitStatus>("Bot_0");
		bot.ApplyDamage(500, unit.id);
		Assert.False(bot.renderer.enabled);
		Assert.DoesNotContain(bot, GameBrain.units);
		unit.ApplyDamage(500, bot.id);
		Assert.Equal(1, CombatLog.deaths[unit.id]);
		Assert.DoesNotContain(unit, GameBrain.units);
		Assert.False(player.enabled);
		Assert.False(player.transform.Find("camera").camera.enabled);
		GameObject spectator = GameObject.FindWithTag("MainCamera");
		Assert.True(spectator.GetComponent<FreeCam>().enabled);
		Engine.SetAxis("Vertical", 1);
		Vector3 seen = spectator.transform.position;
		// The player must be alive again by 5.1 s after death, the sum of the two runs.
		Engine.Run(4.5f);
		Assert.True(Vector3.Distance(seen, spectator.transform.position) > 10);
		Engine.Run(0.6f);
		Assert.True(unit.alive);
		Assert.True(player.enabled);
		Assert.False(spectator.GetComponent<FreeCam>().enabled);
		Assert.Equal(new int[] { 150, 0, 0, 0 }, unit.Ammo);
		Assert.Equal(100, unit.health);
		// Revival restores 100 health and 150 ammo in slot 0 only, and places the player at x 15
		// or -15.
		Assert.Equal(15, System.Math.Abs(unit.transform.position.x));
	}
}
