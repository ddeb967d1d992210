/*
 * Drives the game from standard input with no window: it loads level 0, runs two frames, then
 * reads one command per line until input ends or the game quits. Press, click and wait advance
 * frames, while hold, release and axis only change what the next frame reads. Screen lists the
 * last GUI pass and the sounds still playing.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host's part: loads level 0, runs the frames, passes typed commands in as input and prints
/// what the screen shows.
/// </summary>
public static class Program {
	static string level;

	public static void Main () {
		// Invariant culture so float.Parse reads "0.5" and numbers print with a dot whatever the
		// machine's settings.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Levels.Register();
		Application.LoadLevel(0);
		// The level loads at the end of the first frame and draws on the second.
		Frame();
		Frame();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			switch (words[0]) {
				case "wait":
				// wait 1 at the default frame time of 1/60 s runs 60 frames, stopping early on
				// quit.
				for (int i = (int)Math.Round(float.Parse(words[1]) / Engine.frameTime); i > 0 && !Engine.quit; i--) {
					Frame();
				}
				break;
				case "press":
				// A press is a key down for one frame only, so that frame runs at once.
				Engine.Press(words[1]);
				Frame();
				break;
				case "hold":
				Engine.Hold(words[1]);
				break;
				case "release":
				Engine.Release(words[1]);
				break;
				case "axis":
				// The name may hold spaces: "axis Mouse X 2" sets axis "Mouse X" to 2.
				Engine.SetAxis(string.Join(" ", words, 1, words.Length - 2), float.Parse(words[words.Length - 1]));
				break;
				case "click":
				Engine.Click(float.Parse(words[1]), float.Parse(words[2]));
				Frame();
				break;
				case "screen":
				Screen();
				break;
				default:
				Console.WriteLine("Commands: wait S, press K, hold K, release K, axis NAME V, click X Y, screen");
				break;
			}
		}
	}

	static void Frame () {
		Engine.Frame();
		if (Application.loadedLevelName != level) {
			level = Application.loadedLevelName;
			Console.WriteLine("Level " + level);
		}
		if (Engine.quit) {
			Console.WriteLine("Quit");
		}
	}

	static void Screen () {
		foreach (Engine.Drawn d in Engine.drawn) {
			string rect = Math.Round(d.rect.x) + "," + Math.Round(d.rect.y) + "," + Math.Round(d.rect.width) + "," + Math.Round(d.rect.height);
			string color = d.color.Equals(Color.white) ? "" : " color=" + d.color.r + "," + d.color.g + "," + d.color.b + "," + d.color.a;
			Console.WriteLine(d.kind + " " + rect + " " + d.text + color);
		}
		foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>()) {
			if (source.isPlaying) {
				Console.WriteLine("Sound " + source.clip.name + " " + source.volume);
			}
		}
	}
}
