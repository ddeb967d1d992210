/*
 * Runs the round clock: it counts elapsed time and shows the remaining time at the top. At
 * roundTime it slows time to 1% and shows the score table. Pressing Enter then clears CombatLog
 * and GameBrain and reloads scene 0.
 */
using UnityEngine;

public class GameController : MonoBehaviour {
	
	public GUISkin skin;
	
	private float currentTime = 0;
	private float roundTime;
	private float lookTimer;
	
	// Use this for initialization
	void Start () {
		Screen.lockCursor = true;
		roundTime = GameOptions.roundTime;
	}
	
	// Update is called once per frame
	void Update () {
		currentTime += Time.deltaTime;
		if (currentTime >= roundTime) {
			// Time is slowed rather than stopped, so Update still runs and polls for Enter.
			Time.timeScale = 0.01f;
			if (Input.GetKeyDown(KeyCode.Return)) {
				Screen.lockCursor = false;
			CombatLog.Clear();
			GameBrain.Clear();
			Application.LoadLevel(0);
			}
		}
	}
	
	void OnGUI () {
	GUI.skin = skin;
	
	float wFactor = Screen.width / 1680f;
		float hFactor = Screen.height / 1050f;
		
		
		if (currentTime < roundTime) {
			// For example, 125.7 s left gives minutes 2 and seconds 5, padded to "2:05".
			string minutes = Mathf.Floor((roundTime - currentTime) / 60).ToString();
			string seconds = ((int)((roundTime - currentTime) % 60)).ToString();
			if ((int)((roundTime - currentTime) % 60) < 10) {
				seconds = "0"+seconds;
			}
			string time = minutes + ":"+ seconds;
			Vector2 size = GUI.skin.label.CalcSize(new GUIContent(time));
			GUI.Label(new Rect(Screen.width / 2 - size.x, 5 * hFactor, 400*wFactor, 50*hFactor), time);
		}
		
		
		
		
		if (currentTime >= roundTime) {
			CombatLog.DrawTable();
			
			string press = "Press ENTER button";
			Vector2 size = GUI.skin.label.CalcSize(new GUIContent(press));
			GUI.Label(new Rect(Screen.width / 2 - size.x / 2, 50 * hFactor, 800 * wFactor, 200 * hFactor), press);
		}
		
	}
}
