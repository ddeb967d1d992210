/*
 * Draws the combat overlays: a fading killing-spree banner, a three-line kill feed in the top
 * right, and the score table while Tab is held. CombatLog.Killed feeds AddCombat, and
 * CombatLog.SpreeUpdate calls KillingSpree, which finds a matching SpreeController entry and
 * starts its timer. Update counts that timer down, and OnGUI sizes and fades the banner from it.
 */
using UnityEngine;

[System.Serializable]
public class CombatHUD : MonoBehaviour {
	public GUISkin skin;
	
	public AudioClip[] sounds;
	
	private string spreeText;
	private float spreeTime;
	private float maxSpreeTime;
	
	/// <summary>
	/// Kill feed slots, with the oldest at index 0 and the newest at 2; a single space marks an
	/// empty slot, which OnGUI skips.
	/// </summary>
	private string[] who = new string[3];
	private string[] whom = new string[3];
	
	// Use this for initialization
	void Start () {
		for (int i=0; i<who.Length; i++) {
			whom[i] = " ";
			who[i] = " ";
		
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (spreeTime > 0) {
			// spreeTime can end slightly below zero; OnGUI draws the banner only while it is
			// positive.
			spreeTime -= Time.deltaTime;
	}
	}
	
	void OnGUI () {

		
		GUI.skin = skin;
		
		float wFactor = Screen.width / 1680f;
		float hFactor = Screen.height / 1050f;
		
		if (spreeTime > 0) {
		
			int fontSize = GUI.skin.label.fontSize;
			int additionalSize = 0;
			// The font grows only during the first 30% of the banner's life. With maxSpreeTime 2,
			// spreeTime 2 adds 204 (font 276), 1.7 adds 102 (font 174), and from 1.4 down the font
			// is 72.
			if (spreeTime / maxSpreeTime > 0.7f) {
				additionalSize = (int)(((spreeTime - maxSpreeTime * 0.7f) / (maxSpreeTime * 0.3f)) * 204);
			}
			
			GUI.skin.label.fontSize = 72 + additionalSize;
			Vector2 size = GUI.skin.label.CalcSize(new GUIContent(spreeText));
			// Opacity falls as time runs out; for example, 0.5 s left gives alpha 0.5.
			GUI.color = new Color(1, 1, 1, 0.3f + spreeTime / 2.5f);
			GUI.Label(new Rect(Screen.width / 2 - size.x / 2, 90 * hFactor, Screen.width, Screen.height), spreeText);
			GUI.color = Color.white;
			// Restores the shared skin's font size so later labels keep their size.
			GUI.skin.label.fontSize = fontSize;
		}
		
		if (Input.GetKey(KeyCode.Tab)) {
			CombatLog.DrawTable();
		}
		
		for (int i=0; i<who.Length; i++) {
			if (who[i] != " ") {
				int fontSize = GUI.skin.label.fontSize;
				GUI.skin.label.fontSize = 24;
				Vector2 size = GUI.skin.label.CalcSize(new GUIContent(who[i] + " owned " + whom[i]));
				GUI.color = Color.green;
				// Right-aligns the line by its full width; the three parts are then drawn left to
				// right in green, white and red.
				float pos = Screen.width - GUI.skin.label.CalcSize(new GUIContent(who[i] + " owned  " + whom[i])).x;
				GUI.Label(new Rect(pos, 10 * hFactor + i * 40*hFactor, wFactor * 400, hFactor * 200), who[i]);
				size = GUI.skin.label.CalcSize(new GUIContent(who[i]));
				pos += size.x;
				GUI.color = Color.white;
				GUI.Label(new Rect(pos, 10 * hFactor + i * 40*hFactor, wFactor * 400, hFactor * 200), " owned  ");
				pos += GUI.skin.label.CalcSize(new GUIContent(" owned  ")).x;
				GUI.color = Color.red;
				GUI.Label(new Rect(pos + 10, 10 * hFactor + i * 40*hFactor, wFactor * 400, hFactor * 200), whom[i]);
				GUI.skin.label.fontSize = fontSize;
			}
		}
	}
	
	public void AddCombat (string killer, string victim) {
		// Shifts each entry one slot toward index 0, dropping the oldest, and puts the new kill in
		// slot 2.
		who[0] = who[1];
		whom[0] = whom[1];
		who[1] = who[2];
		whom[1] = whom[2];
		who[2] = killer;
		whom[2] = victim;
	}
	
	public void KillingSpree (int spree, bool longer) {
		SpreeController spreeControl = GameObject.FindGameObjectWithTag("Game").GetComponent<SpreeController>();
		// If several entries match, the last match's text, time and sound win.
		foreach (Spree entry in spreeControl.sprees) {
			if (entry.kills == spree && entry.longer == longer) {
				spreeText = entry.text;
				spreeTime = entry.time;
				maxSpreeTime = entry.time;
				// The sound plays only if the tagged player has a child named spree_sounds.
				if (GameObject.FindGameObjectWithTag("Player").transform.FindChild("spree_sounds")) {
					GameObject.FindGameObjectWithTag("Player").transform.FindChild("spree_sounds").audio.clip = entry.sound;
					GameObject.FindGameObjectWithTag("Player").transform.FindChild("spree_sounds").audio.volume = GameOptions.soundVolume;
					GameObject.FindGameObjectWithTag("Player").transform.FindChild("spree_sounds").audio.Play();
				}
			}
		}
	}
}
