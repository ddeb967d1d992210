using System;
using System.IO;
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
		foreach (Array a in new Array[] { CombatLog.name, CombatLog.score, CombatLog.kills, CombatLog.deaths }) {
			Array.Clear(a);
		}
		GameOptions.players = players;
		GameOptions.roundTime = 300;
		GameOptions.mouseSensivity = 2;
		GameOptions.soundVolume = 1;
		GameOptions.musicVolume = 1;
		Levels.Register();
		Application.LoadLevel(level);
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
