/*
 * Clicks through the main menu with World and checks the pages, the round-setup arrows, Play and
 * Exit. It then sets the option sliders and checks that the arena's player takes those options.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void MainPageLeadsToPagesAndSetupStartsTheChosenRound () {
		World.Load(0);
		MainMenu menu = World.Get<MainMenu>("Menu");
		// A second map lets "<" on the first map wrap to it, and its 4 is where five ">" clicks
		// stop the player count.
		menu.levels = new Map[] { menu.levels[0], new Map("Small", 2, 4) };
		Engine.Frame();
		string[] pages = { "Play", "Options", "Credits" };
		for (int i = 0; i < pages.Length; i++) {
			World.Click(pages[i]);
			Assert.Equal(i + 1, menu.level);
			World.Click("Back");
			Assert.Equal(0, menu.level);
		}
		World.Click("Play");
		World.Click("<");
		Assert.True(World.Shows("Small"));
		for (int i = 0; i < 5; i++) {
			// The second argument picks among buttons with the same label: 1 steps the player
			// count and 2 the round time, as the asserts after each loop show.
			World.Click(">", 1);
		}
		Assert.True(World.Shows("Players: 4/4"));
		World.Click(">");
		Assert.True(World.Shows("Arena"));
		for (int i = 0; i < 5; i++) {
			World.Click("<", 1);
		}
		Assert.True(World.Shows("Players: 1/8"));
		World.Click("<", 2);
		Assert.True(World.Shows("Round time: 5:00"));
		for (int i = 0; i < 4; i++) {
			World.Click(">", 2);
		}
		Assert.True(World.Shows("Round time: 20:00"));
		World.Click("Play");
		Assert.Equal("Arena", Application.loadedLevelName);
		Assert.Equal(1, GameOptions.players);
		Assert.Equal(1200, GameOptions.roundTime);

		World.Load(0);
		Engine.Frame();
		World.Click("Exit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void OptionSlidersSetTheOptionsThatThePlayerTakes () {
		World.Load(0);
		Engine.Frame();
		World.Click("Options");
		World.Click(World.Drawn("Slider")[0], 0.5f);
		World.Click(World.Drawn("Slider")[1], 0.25f);
		World.Click(World.Drawn("Slider")[2], 0.75f);
		Assert.Equal(5.05f, GameOptions.mouseSensivity, 2);
		Assert.Equal(0.25f, GameOptions.soundVolume, 2);
		Assert.Equal(0.75f, GameOptions.musicVolume, 2);
		World.Click("Back");
		World.Click("Play");
		// The first Play opens the setup page, and the second starts the round.
		World.Click("Play");
		Engine.Run(0.1f);
		GameObject player = GameObject.FindWithTag("Player");
		Assert.Equal(GameOptions.mouseSensivity, player.GetComponent<MouseLook>().sensitivityX);
		// The body takes the X sensitivity and its camera child the Y.
		Assert.Equal(GameOptions.mouseSensivity, player.transform.Find("camera").GetComponent<MouseLook>().sensitivityY);
	}
}
