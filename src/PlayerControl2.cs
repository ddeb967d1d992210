/*
 * Handles a first-person player's shooting and weapon switching, and leaves walking to a
 * CharacterMotor on the same object. Every frame it only changes that motor's maxForwardSpeed,
 * which rises with each Space press and falls back after a pause. selectedWeapon indexes both the
 * GunController gun list and the UnitStatus ammo array. A shot waits out a reload timer, scatters
 * rays around the crosshair drawn by OnGUI, and damages units, pushes decor and spawns missiles
 * and effects at the hits.
 */
using UnityEngine;

public class PlayerControl2 : MonoBehaviour {
	public float maxSpeed;
	public float minSpeed;
	public float jumpAccel;
	public Texture2D crossfire;
	public int selectedWeapon;
	
	private float damage, force;
	private float reloading,reloadTime;
	private float recoil;
	
	private float lastJump;
	/// <summary>
	/// Assigned in Start; JumpingAccel reads it every frame, so Start must have run first.
	/// </summary>
	private CharacterMotor controller;
	private GunController guns;
	public GameObject preview;
	
	void Start () 
	{
		guns = GameObject.FindGameObjectWithTag("Game").GetComponent<GunController> ();
		// Only slot 0 gets ammo here.
		transform.GetComponent<UnitStatus> ().Ammo [0] = 150;
		selectedWeapon = 0;
		
		preview = Instantiate(guns.guns[selectedWeapon].preview,transform.FindChild("camera").transform.Find("launch").position,transform.FindChild("camera").rotation) as GameObject;
		preview.transform.parent = transform.FindChild("camera");
		
		controller = transform.GetComponent<CharacterMotor> ();
	}

	void Update () 
	{
		transform.GetComponent<MouseLook> ().sensitivityX = GameOptions.mouseSensivity;
		transform.GetComponent<MouseLook> ().sensitivityY = GameOptions.mouseSensivity;
		
		// Both axes are set on the body and on the camera each frame, so a new mouse setting
		// applies at once.
		transform.FindChild("camera").GetComponent<MouseLook> ().sensitivityX = GameOptions.mouseSensivity;
		transform.FindChild("camera").GetComponent<MouseLook> ().sensitivityY = GameOptions.mouseSensivity;
		
		Shooting ();
		ChangeWeapon ();
		JumpingAccel ();
	}
	
	void JumpingAccel()
	{
		lastJump += Time.deltaTime;
		// After one second with no Space press the forward limit drops back to minSpeed.
		if (lastJump > 1) {
			controller.movement.maxForwardSpeed = minSpeed;
		}
		if (controller.movement.maxForwardSpeed <minSpeed) {
			controller.movement.maxForwardSpeed = minSpeed;
		}
		// Each press raises the limit by jumpAccel, capped at maxSpeed: with min 4, accel 3 and
		// max 9, presses less than a second apart give 7 and then 9.
		if (Input.GetKeyDown (KeyCode.Space)) {
			lastJump = 0;
			controller.movement.maxForwardSpeed += jumpAccel;
			if(controller.movement.maxForwardSpeed > maxSpeed)
				controller.movement.maxForwardSpeed = maxSpeed;
		}
	}

	void Shooting(){
		reloading += Time.deltaTime;
		// Once the timer passes Reload it is held at Reload, which is the ready state that the
		// fire check below compares against.
		if(reloading > guns.guns[selectedWeapon].Reload){
			reloading = guns.guns[selectedWeapon].Reload;
			audio.Stop();
		}
		if(Input.GetAxis("Fire1")>0 & reloading == guns.guns[selectedWeapon].Reload && transform.GetComponent<UnitStatus>().Ammo[selectedWeapon]>0)
		{
			transform.GetComponent<UnitStatus>().Ammo[selectedWeapon] -= 1;
			reloading = 0;
			if(guns.guns[selectedWeapon].sound)
			{
				audio.clip = guns.guns [selectedWeapon].sound;
				audio.volume = GameOptions.soundVolume;
				audio.Play();
			}
			// Layer 3 keeps the rays, masked to layers 0 and 1, off the shooter; the volley ends
			// back on layer 0.
			gameObject.layer = 3;
			for(int i=0;i<guns.guns[selectedWeapon].shoots;i++)
			{
				// The spread point lies p times Recoil pixels from the centre in a random
				// direction; p never drops below 0.1, so a pellet with a nonzero Recoil is always
				// somewhat off centre.
				float p = Random.Range(0.1f,1.0f);
				float angle = Random.Range(-Mathf.PI,Mathf.PI);
				Ray ray = transform.FindChild("camera").camera.ScreenPointToRay(
					new Vector2(
						Screen.width/2 + guns.guns[selectedWeapon].Recoil*Mathf.Sin(angle)*p,
						Screen.height/2 + guns.guns[selectedWeapon].Recoil*Mathf.Cos(angle)*p
						)
					);
				
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit,500f,(1<<1)+(1<<0))) {
					if(guns.guns[selectedWeapon].missile)
					{
						GameObject missile = Instantiate(guns.guns[selectedWeapon].missile, transform.FindChild("camera").transform.Find("launch").position, transform.FindChild("camera").transform.rotation) as GameObject;
						missile.transform.LookAt(hit.point);
						missile.transform.GetComponent<MissileScript>().id = transform.GetComponent<UnitStatus>().id;
						// The missile is aimed at the ray's hit point and takes the shooter's id;
						// ignoring the shooter's collider keeps it from striking the player as it
						// leaves the launch point.
						Physics.IgnoreCollision(missile.collider,collider);
					}
					if(hit.transform.GetComponent<DecorScript>())
					{
						hit.transform.GetComponent<DecorScript>().Shoot(transform.position,hit.point,guns.guns[selectedWeapon].Force);
					}
					if(hit.transform.GetComponent<UnitStatus>())
					{
						hit.transform.GetComponent<UnitStatus>().ApplyDamage(guns.guns[selectedWeapon].Damage,transform.GetComponent<UnitStatus>().id);
					}
					if(guns.guns[selectedWeapon].touchEffect)
					{
						// The effect is moved 0.1 units along the hit normal.
						GameObject effect = (GameObject)Instantiate(guns.guns[selectedWeapon].touchEffect,hit.point,new Quaternion(hit.normal.x,hit.normal.y,hit.normal.z,0));
						effect.transform.Translate(hit.normal*0.1f);
					}
				}
			}
			gameObject.layer = 0;
		}
	}

	void OnGUI(){
		GUI.DrawTexture(new Rect(Screen.width / 2-crossfire.width/2,Screen.height / 2-crossfire.height/2,crossfire.width,crossfire.height),crossfire);
	}

	public int GetAmmo()
	{
		return this.transform.GetComponent<UnitStatus>().Ammo[selectedWeapon];
	}

	void ChangeWeapon()
	{
		if (Input.GetKeyDown ("1")) {
			selectedWeapon = 0;
			Destroy(preview);
			preview = Instantiate(guns.guns[selectedWeapon].preview,transform.FindChild("camera").transform.Find("launch").position,transform.FindChild("camera").transform.rotation) as GameObject;
			preview.transform.parent = transform.FindChild("camera").transform;
		}
		if (Input.GetKeyDown ("2")) {
			selectedWeapon = 1;
			Destroy(preview);
			preview = Instantiate(guns.guns[selectedWeapon].preview,transform.FindChild("camera").transform.Find("launch").position,transform.FindChild("camera").rotation) as GameObject;
			preview.transform.parent = transform.FindChild("camera").transform;
		}
		if (Input.GetKeyDown ("3")) {
			selectedWeapon = 2;
			Destroy(preview);
			preview = Instantiate(guns.guns[selectedWeapon].preview,transform.FindChild("camera").transform.Find("launch").position,transform.FindChild("camera").rotation) as GameObject;
			preview.transform.parent = transform.FindChild("camera").transform;
		}
		if (Input.GetKeyDown ("4")) {
			selectedWeapon = 3;
			Destroy(preview);
			preview = Instantiate(guns.guns[selectedWeapon].preview,transform.FindChild("camera").transform.Find("launch").position,transform.FindChild("camera").transform.rotation) as GameObject;
			preview.transform.parent = transform.FindChild("camera").transform;
		}
		// Keys 1 to 4 each destroy the current preview and spawn the new weapon's one; the
		// rotation is synced to the camera every frame.
		preview.transform.rotation = transform.FindChild("camera").transform.rotation;
	}

	void SetWeapon()
	{

	}
}
