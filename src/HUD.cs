/*
 * Draws the player's health, armor, ammo and weapon name from the UnitStatus and PlayerControll
 * components on the same object, plus a red screen overlay. Auch restarts the overlay timer,
 * Update counts it down to zero, and OnGUI fades the overlay with it.
 */
using UnityEngine;

public class HUD : MonoBehaviour {
	
	public Rect healthPosition;
	
	public Rect ammoPostiion;
	
	public GUISkin skin;
	
	public Texture2D healthImage;
	
	public Texture2D armorImage;
	
	public Texture2D ammoImage;
	
	public Texture2D blood;
	private float bloodTime = 0;
	public float bloodTimeMax;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		bloodTime -= Time.deltaTime;
		if (bloodTime < 0) {
			bloodTime = 0;
		}
	}
	
	void OnGUI () {
		GUI.skin = skin;
		
		float wFactor = Screen.width / 1680f;
		float hFactor = Screen.height / 1050f;
		
		// Only the position is scaled to the screen; width and height stay as set in the
		// inspector.
		Rect position = new Rect(healthPosition.x * wFactor, healthPosition.y * hFactor, healthPosition.width, healthPosition.height);
		
		string health = transform.GetComponent<UnitStatus>().health.ToString();
		GUI.DrawTexture(position, healthImage);
		// Text sits 60 right of and 8 below the icon's corner; these offsets are undone after each
		// label.
		position.x += 60;
		position.y += 8;
		// Health at 30 or below is drawn in red.
		if (transform.GetComponent<UnitStatus>().health > 30) {
			GUI.color = Color.white;
		}
		else {
			GUI.color = Color.red;
		}
		
		GUI.Label(position, "Health: " + health);
		position.x -= 60;
		position.y -= 8;
		GUI.color = Color.white;
		
		position.y += GUI.skin.label.CalcSize(new GUIContent(health)).y * 1.25f;
		
		string armor = transform.GetComponent<UnitStatus>().armor.ToString();
		GUI.DrawTexture(position, armorImage);
		position.x += 60;
		position.y += 8;
		GUI.Label(position, "Armor: " + armor);
		position.x -= 60;
		position.y -= 8;
		
		
		// The ammo panel is aligned to the right edge of the screen.
		position = new Rect(Screen.width - ammoPostiion.width, ammoPostiion.y * hFactor, ammoPostiion.width, ammoPostiion.height);

		string ammo = transform.GetComponent<PlayerControll>().GetAmmo().ToString();
		GUI.DrawTexture(position, ammoImage);
		position.x += 60;
		position.y += 8;
		GUI.Label(position, "Ammo: " + ammo);
		position.x -= 60;
		position.y -= 8;
		position.y += GUI.skin.label.CalcSize(new GUIContent(ammo)).y * 1.5f;
		
		// The selected weapon index picks the name from GunController on the object tagged Game.
		string gun = GameObject.FindGameObjectWithTag("Game").GetComponent<GunController>().guns[transform.GetComponent<PlayerControll>().selectedWeapon].name;
		GUI.Label(position, gun);
		
		// For example, bloodTimeMax 1 with 0.5 left gives alpha 0.1; at zero time the overlay is
		// invisible.
		GUI.color = new Color (1, 1, 1, 0.2f * (bloodTime / bloodTimeMax));
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blood);
	}
	
	public void Auch () {
		bloodTime = bloodTimeMax;
	}
}
