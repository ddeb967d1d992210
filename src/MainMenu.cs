/*
 * Immediate-mode main menu whose screen is chosen by level: 0 lists the buttons, 1 sets up a
 * match, 2 edits options, 3 shows credits and 4 quits. Match setup cycles through the levels array
 * and clamps the player count and round time. It then writes these to GameOptions and loads the
 * chosen map's scene by name. The option sliders write straight into GameOptions on every GUI
 * pass.
 */
using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour {
	public GUISkin skin;
	public Texture2D logo;
	public Texture2D background;
	public Texture2D credits;
	
	/// <summary>
	/// Index of the current screen; the main-menu button at position i sets it to i.
	/// </summary>
	public int level = 0;
	
	public Map[] levels;
	
	private int selectedLevel = 0;
	private int players = 0;
	private int roundTime = 0;
	
	/// <summary>
	/// Only text[0,1] through text[0,4] are filled, and each column number matches the screen its
	/// button opens.
	/// </summary>
	public string[,] text = new string[10,10];
	
	// Use this for initialization
	void Start () {
		text[0,1] = "Play";
		text[0,2] = "Options";
		text[0,3] = "Credits";
		text[0,4] = "Exit";
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnGUI () {

		GUI.skin = skin;
		
		
		float wFactor = Screen.width / 1680f;
		float hFactor = Screen.height / 1050f;
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background);
		GUI.DrawTexture(new Rect(Screen.width / 2 - 300 * wFactor, 20 * hFactor, 600 * wFactor, 250 * hFactor), logo);
		
		switch (level) {
			case 0:
			// Buttons 1 to 4 are stacked 70 scaled units apart, starting below one third of the
			// screen height.
			for (int i=1; i<5; i++) {
				if (GUI.Button(new Rect(Screen.width / 2 - 150*wFactor, Screen.height / 3 + i * 70 * hFactor, 300*wFactor, 60*hFactor), text[0,i])) {
					level = i;
				}
			}
			break;
			case 1:
			if (GUI.Button(new Rect(Screen.width / 5, Screen.height * 0.9f, 200*wFactor, 60*hFactor), "Back")) {
				level = 0;
			}
			
			Rect pos = new Rect(Screen.width / 5, Screen.height / 5, 300*wFactor, 50*hFactor);
			
			
			// The level choice wraps both ways: below 0 goes to the last map, and past the last
			// goes back to 0.
			if (GUI.Button(new Rect(pos.x, pos.y, 50*wFactor, 50*hFactor), "<")) {
				selectedLevel --;
			}
			if (selectedLevel < 0) {
				selectedLevel = levels.Length - 1;
			}
			pos.x += 400*wFactor;
			if (GUI.Button(new Rect(pos.x, pos.y, 50*wFactor, 50*hFactor), ">")) {
				selectedLevel ++;
			}
			if (selectedLevel > levels.Length - 1) {
				selectedLevel = 0;
			}
			pos.x -= 400*wFactor;
			// Centers the name in the 400-unit span between the arrows; the line after the label
			// undoes this shift.
			pos.x += 200*wFactor - (GUI.skin.label.CalcSize(new GUIContent(levels[selectedLevel].name)).x/2);
			GUI.Label(pos, levels[selectedLevel].name);
			pos.y += 50*hFactor;
			pos.x -= 200*wFactor - (GUI.skin.label.CalcSize(new GUIContent(levels[selectedLevel].name)).x/2);
			// With a preview image, the rows that follow shift right of the image by 1.1 times its
			// width.
			if (levels[selectedLevel].preview) {
				pos.width = 320*wFactor;
				pos.height = 182*hFactor;
				GUI.DrawTexture(pos, levels[selectedLevel].preview);
				pos.x += pos.width*1.1f;
				pos.width = 300*wFactor;
				pos.height = 50*hFactor;
			}
			pos.y += 70*hFactor;
			GUI.Label(pos, "Players: " + players + "/" + levels[selectedLevel].maxPlayers);
			pos.x += GUI.skin.label.CalcSize(new GUIContent("Players: " + players + "/" + levels[selectedLevel].maxPlayers)).x*1.1f;
			// The count is clamped after the buttons to 1 through the map's maxPlayers, so the
			// starting 0 becomes 1 on the first pass.
			if (GUI.Button(new Rect(pos.x, pos.y, 50*wFactor, 25*hFactor), "<")) {
				players --;
			}
			pos.x += 50*wFactor;
			if (GUI.Button(new Rect(pos.x, pos.y, 50*wFactor, 25*hFactor), ">")) {
				players ++;
			}
			if (players < 1) {
				players = 1;
			}
			if (players > levels[selectedLevel].maxPlayers) {
				players = levels[selectedLevel].maxPlayers;
			}
			pos.y += 70*hFactor;
			// Returns to the row's start by removing the label width and arrow offset added above.
			pos.x -= 50*wFactor+GUI.skin.label.CalcSize(new GUIContent("Players: " + players + "/" + levels[selectedLevel].maxPlayers)).x*1.1f;
			// Round time is in whole minutes, stepped by 5 and clamped to 5–20.
			GUI.Label(pos, "Round time: " + roundTime.ToString() + ":00");
			pos.x += GUI.skin.label.CalcSize(new GUIContent("Round time: " + roundTime.ToString() + ":00")).x*1.1f;
			if (GUI.Button(new Rect(pos.x, pos.y, 50*wFactor, 25*hFactor), "<")) {
				roundTime -= 5;
			}
			pos.x += 50*wFactor;
			if (GUI.Button(new Rect(pos.x, pos.y, 50*wFactor, 25*hFactor), ">")) {
				roundTime += 5;
			}
			pos.x += 50*wFactor;
			if (roundTime < 5) {
				roundTime = 5;
			}
			if (roundTime > 20) {
				roundTime = 20;
			}
			
			if (GUI.Button(new Rect(Screen.width * 0.8f, Screen.height * 0.9f, 200*wFactor, 60*hFactor), "Play")) {
				// Converts minutes to the seconds GameController uses; timeScale is reset because
				// GameController leaves it at 0.01 when a round ends.
				GameOptions.roundTime = roundTime * 60;
				GameOptions.players = players;
				Time.timeScale = 1;
				Application.LoadLevel(levels[selectedLevel].name);
			}
			break;
			
			case 2:
			if (GUI.Button(new Rect(Screen.width / 5, Screen.height * 0.9f, 200*wFactor, 60*hFactor), "Back")) {
				level = 0;
			}
			pos = new Rect(Screen.width / 3, Screen.height / 3, 500*wFactor, 50*hFactor);
			GUI.Label(pos, "Mouse sensivity: ");
			pos.x += GUI.skin.label.CalcSize(new GUIContent("Mouse sensivity: ")).x;
			// Each slider reads and writes its GameOptions value directly; sensitivity ranges from
			// 0.1 to 10 and the volumes from 0 to 1.
			GameOptions.mouseSensivity = GUI.HorizontalSlider(pos, GameOptions.mouseSensivity, 0.1f, 10.0f);
			// The value label sits past the slider at 1.1 times its width; the shift is undone
			// before the next row.
			pos.x += pos.width*1.1f;
			GUI.Label(pos, (GameOptions.mouseSensivity).ToString());
			pos.x -= pos.width*1.1f;
			
			pos.y += 70*hFactor;
			pos.x -= GUI.skin.label.CalcSize(new GUIContent("Mouse sensivity: ")).x;
			GUI.Label(pos, "Sounds volume: ");
			pos.x += GUI.skin.label.CalcSize(new GUIContent("Sounds volume: ")).x;
			GameOptions.soundVolume = GUI.HorizontalSlider(pos, GameOptions.soundVolume, 0, 1f);
			pos.x += pos.width*1.1f;
			GUI.Label(pos, (GameOptions.soundVolume).ToString());
			pos.x -= pos.width*1.1f;
			

			pos.y += 70*hFactor;
			pos.x -= GUI.skin.label.CalcSize(new GUIContent("Sounds volume: ")).x;
			GUI.Label(pos, "Music volume: ");
			pos.x += GUI.skin.label.CalcSize(new GUIContent("Music volume: ")).x;
			GameOptions.musicVolume = GUI.HorizontalSlider(pos, GameOptions.musicVolume, 0, 1f);
			pos.x += pos.width*1.1f;
			GUI.Label(pos, (GameOptions.musicVolume).ToString());
			pos.x -= pos.width*1.1f;
			
			pos.y += 70*hFactor;
			pos.x -= GUI.skin.label.CalcSize(new GUIContent("Music volume: ")).x;
			break;
			case 3:
			GUI.DrawTexture(new Rect(Screen.width / 2 - 200 * wFactor, 200 * hFactor, 400 * wFactor, 800 * hFactor), credits);
			if (GUI.Button(new Rect(Screen.width / 5, Screen.height * 0.9f, 200*wFactor, 60*hFactor), "Back")) {
				level = 0;
			}
			pos = new Rect(Screen.width / 3, Screen.height / 3, 500*wFactor, 50*hFactor);
			break;
			case 4:
			// Screen 4 draws no buttons; it only requests that the application quit.
			Application.Quit();
			break;
			default:
			break;
		}
	}
}
