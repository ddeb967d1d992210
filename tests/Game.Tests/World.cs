using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on a clean engine and game state, with the example's levels.
/// </summary>
static class World {
	public static void Load (int level, int players = 8) {
		Console.SetError(TextWriter.Null);
		Engine.Reset();
		UnityEngine.Random.seed = 1;
		GameBrain.units.Clear();
		GameBrain.health.Clear();
		GameBrain.armor.Clear();
		GameBrain.ammo.Clear();
		GameBrain.lastUnitID = 0;
		GameBrain.unitCount = 0;
		CombatLog.Clear();
		GameOptions.players = players;
		GameOptions.roundTime = 300;
		GameOptions.mouseSensivity = 2;
		GameOptions.soundVolume = 1;
		GameOptions.musicVolume = 1;
		Levels.Register();
		Application.LoadLevel(level);
		Engine.Frame();
	}

	public static List<Engine.Drawn> Drawn (string kind, string text = null) {
		return Engine.drawn.Where(d => d.kind == kind && (text == null || d.text == text)).ToList();
	}

	public static bool Shows (string text) {
		return Engine.drawn.Any(d => d.text == text);
	}

	/// <summary>
	/// Clicks a drawn item at a fraction of its width, on a frame that then runs.
	/// </summary>
	public static void Click (Engine.Drawn item, float across = 0.5f) {
		Engine.Click(item.rect.x + item.rect.width * across, item.rect.y + item.rect.height / 2);
		Engine.Frame();
	}

	public static void Click (string button, int index = 0) {
		Click(Drawn("Button", button)[index]);
	}

	public static void Press (string key) {
		Engine.Press(key);
		Engine.Frame();
	}

	public static T Get<T> (string name) where T : Component {
		foreach (T c in UnityEngine.Object.FindObjectsOfType<T>()) {
			if (c.gameObject.name == name) {
				return c;
			}
		}
		return null;
	}
}
