/*
 * Static settings kept across scene loads and written by MainMenu; roundTime is in seconds.
 */
using UnityEngine;

public static class GameOptions {
	public static int quality = 0;
	
	public static int difficult = 0;
	
	public static float mouseSensivity = 2;
	
	public static float soundVolume = 1;

	public static float musicVolume = 1;
	
	public static int players = 8;
	
	public static float roundTime = 300;
}
