/*
 * Runs the arena level through Engine and World and checks, by its asserts, several things:
 * pickups that are taken and come back, bots that fight, walk and stay inside the arena, the order
 * of path stops, a missile's blast, push and time-out, and the music mixer. Each test begins with
 * World.Load, and GameBrain's lists are read only after at least one frame or run has passed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ArenaTests {
	[Fact]
	public void PickupIsTakenOnceHiddenAndBack () {
		World.Load(1, 1);
		Engine.Frame();
		Assert.Equal(2, GameBrain.health.Count);
		BonusScript armor = Assert.Single(GameBrain.armor);
		Assert.Single(GameBrain.ammo);
		UnitStatus player = World.Get<UnitStatus>("Player");
		Vector3 start = player.transform.position;
		// Standing on the armor pickup for half a second takes it: the player gets 50 armor, the
		// list empties and the renderer is hidden.
		player.transform.position = armor.transform.position;
		Engine.Run(0.5f);
		Assert.Equal(50, player.armor);
		Assert.Empty(GameBrain.armor);
		Assert.False(armor.renderer.enabled);
		// The player steps off first, so the pickup, once back after the ten-second run, is not
		// taken again.
		player.transform.position = start;
		Engine.Run(10);
		Assert.Single(GameBrain.armor);
		Assert.True(armor.renderer.enabled);
	}

	[Fact]
	public void BotsBeyondThePlayersGoAndABotShootsWhatItSeesOrWalksAPath () {
		World.Load(1, 2);
		Engine.Frame();
		Assert.Single(Object.FindObjectsOfType<AIscript>());
		Assert.Equal(2, GameBrain.units.Count);
		AIscript bot = World.Get<AIscript>("Bot_0");
		UnitStatus player = World.Get<UnitStatus>("Player");
		Assert.Equal("Rifle_preview", bot.preview.name);
		bot.difficult = 1;
		Engine.Run(1);
		Assert.True(player.health < 100);
		Assert.True(bot.GetComponent<UnitStatus>().Ammo.Sum() < 250);
		// Five hundred damage kills the player, as the death test shows. The bot is then expected
		// to walk a path, moving more than 2 units in a second.
		player.ApplyDamage(500, 1);
		Vector3 seen = bot.transform.position;
		Engine.Run(1);
		Assert.True(bot.walkStep > -1);
		Assert.True(Vector3.Distance(seen, bot.transform.position) > 2);

		World.Load(1);
		Engine.Run(60);
		foreach (AIscript each in Object.FindObjectsOfType<AIscript>().Where(a => a.GetComponent<UnitStatus>().alive)) {
			Vector3 at = each.transform.position;
			Assert.True(at.y > 0.9f && System.Math.Abs(at.x) < 29.5f && System.Math.Abs(at.z) < 29.5f);
		}
	}

	[Fact]
	public void BotModelKeepsRunning () {
		World.Load(1, 2);
		Engine.Run(0.1f);
		Assert.True(World.Get<Animation>("model").IsPlaying("run"));
	}

	[Fact]
	public void ShortestPathComesStopFirstAndAnUnreachableStopAlone () {
		World.Load(1, 1);
		Engine.Frame();
		DeikstraSystem paths = Object.FindObjectsOfType<DeikstraSystem>()[0];
		Assert.Equal(new int[] { 3, 2, 1, 0 }, paths.SmartMoveTo(new Vector3(-21, 1, -21), new Vector3(21, 1, 1)));
		Assert.Equal(new int[] { 5, 6, 7 }, paths.SmartMoveTo(new Vector3(-22, 1, 0), new Vector3(0, 1, 21)));
		// Removing every edge that touches stop 4 cuts that stop off, so the path to it holds stop
		// 4 alone.
		paths.Edges = paths.Edges.Where(e => e.begin != 4 && e.end != 4).ToArray();
		Assert.Equal(new int[] { 4 }, paths.SmartMoveTo(Vector3.zero, new Vector3(22, 1, 22)));
	}

	[Fact]
	public void MissileExplodesHurtsPushesSoundsAndGoes () {
		World.Load(1, 2);
		// Bot_0 is disabled so that only the missile changes the player's health.
		World.Get<AIscript>("Bot_0").enabled = false;
		Engine.Frame();
		// Slot 3 is the rocket launcher, the weapon that key 4 selects in the player tests.
		GameObject prefab = (GameObject)GameObject.FindWithTag("Game").GetComponent<GunController>().guns[3].missile;
		UnitStatus player = World.Get<UnitStatus>("Player"), bot = World.Get<UnitStatus>("Bot_0");
		GameObject missile = (GameObject)Object.Instantiate(prefab, player.transform.position + new Vector3(3, 0, 0), Quaternion.identity);
		missile.transform.LookAt(player.transform.position);
		// The missile carries the bot's id, and the bot's own health must stay at 100.
		missile.GetComponent<MissileScript>().id = bot.id;
		Engine.Run(0.4f);
		Assert.False(missile.renderer.enabled);
		Assert.InRange(player.health, 40, 60);
		// The missile starts 3 units along +x and flies back at the player, so the push on the
		// player points toward -x.
		Assert.True(player.GetComponent<PlayerControll>().additionForce.x < -5);
		Assert.Equal(100, bot.health);
		Assert.Equal("boom", missile.GetComponent<AudioSource>().clip.name);
		Assert.True(missile.GetComponent<AudioSource>().isPlaying);
		Engine.Run(0.6f);
		Assert.False(missile);

		missile = (GameObject)Object.Instantiate(prefab, player.transform.position + new Vector3(0, 1, 4), Quaternion.identity);
		missile.transform.LookAt(player.transform.position + new Vector3(0, -1, 4));
		Engine.Run(0.5f);
		Assert.True(player.transform.position.y > 1.1f);
		Engine.Run(2);
		Assert.Equal(1, player.transform.position.y, 2);

		// Aimed straight up into open air, the missile is still there at 19.9 s and gone by 20.1
		// s.
		missile = (GameObject)Object.Instantiate(prefab, new Vector3(0, 10, 0), Quaternion.identity);
		missile.transform.LookAt(new Vector3(0, 20, 0));
		Engine.Run(19.9f);
		Assert.True(missile);
		Engine.Run(0.2f);
		Assert.False(missile);

		player.transform.position = new Vector3(2, 1, 8);
		missile = (GameObject)Object.Instantiate(prefab, new Vector3(0, 1, 6), Quaternion.identity);
		missile.transform.LookAt(new Vector3(0, 0, 9.3f));
		int health = player.health;
		// Frames run until the first hit, at most 60 of them. The run after it checks that no
		// second hit follows from the same missile.
		for (int i = 0; i < 60 && player.health == health; i++) {
			Engine.Frame();
		}
		Assert.True(player.health < health);
		health = player.health;
		Engine.Run(0.3f);
		Assert.Equal(health, player.health);
	}

	[Fact]
	public void MusicPlaysARandomTrackAndAnotherFollows () {
		World.Load(1, 1);
		GameOptions.musicVolume = 0.5f;
		MusicMixer mixer = World.Get<MusicMixer>("Game");
		// Tracks and volume are set before the first frame, so the track that the assert finds can
		// only be one of these two clips.
		mixer.tracks = new AudioClip[] { AudioClip.Create("a", 100, 1, 1000, false), AudioClip.Create("b", 100, 1, 1000, false) };
		Engine.Frame();
		AudioSource source = mixer.GetComponent<AudioSource>();
		Assert.Contains(source.clip, mixer.tracks);
		Assert.Equal(0.5f, source.volume);
		Engine.Run(0.15f);
		Assert.True(source.isPlaying);
	}
}
