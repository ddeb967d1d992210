/*
 * Runs a first-person player each frame: it reads input to jump, fire, switch between four weapons
 * and move the transform directly. Update calls the steps in a fixed order, so JumpingAccel sets
 * the speed field before Movement reads it in the same frame. selectedWeapon indexes both the
 * GunController gun list and the UnitStatus ammo array. A shot uses a reload timer, a random
 * spread around the crosshair that OnGUI draws, and raycasts that damage units, push decor and
 * spawn missiles and effects.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {
	public float maxSpeed;
	public float minSpeed;
	private float speed;
	public float jumpAccel;
	public float jumpHeight;
	public Texture2D crossfire;
	public int selectedWeapon;
	
	private float damage, force;
	private float reloading,reloadTime;
	private float recoil;
	public GameObject preview;
	
	private GunController guns;
	private float lastJump;
	private bool canJump;
	
	void Start () {
		guns = GameObject.FindGameObjectWithTag("Game").GetComponent<GunController> ();
		
		// Only weapon slot 0 is stocked here; the other slots keep whatever UnitStatus holds.
		transform.GetComponent<UnitStatus> ().Ammo [0] = 150;
		selectedWeapon = 0;
		// The held-weapon model spawns at the camera's launch point and is parented to the camera
		// so it follows the view.
		preview = Instantiate(guns.guns [selectedWeapon].preview,transform.FindChild("camera").transform.Find("launch").position,transform.FindChild("camera").rotation) as GameObject;
		preview.transform.parent = transform.FindChild ("camera");
		
	}

	void Update () {
		// Copied every frame so option changes apply at once: horizontal sensitivity on the body,
		// vertical on the camera.
		transform.GetComponent<MouseLook> ().sensitivityX = GameOptions.mouseSensivity;
		transform.FindChild ("camera").GetComponent<MouseLook> ().sensitivityY = GameOptions.mouseSensivity;
		Jumping ();
		Shooting ();
		ChangeWeapon ();
		JumpingAccel ();
		Movement ();
	}
	
	void Jumping()
	{
		canJump = false;
		RaycastHit hit;
		// A jump needs ground within 0.8 units below the foot child, with a normal less than 10
		// degrees from up, so walls and steep slopes give no jump.
		if (Physics.Raycast (new Ray(transform.FindChild ("foot").position,Vector3.down), out hit, 0.8f))
			if(Vector3.Angle(hit.normal,Vector3.up) < 10)
				canJump = true;
		if (Input.GetKeyDown (KeyCode.Space) & canJump) {
			rigidbody.AddForce(new Vector3(0,jumpHeight,0),ForceMode.Impulse);
		}
		
	}

	void Movement()
	{
		// Each pressed direction after the first moves at half the speed of the one before; with
		// speed 8 and forward plus right held, forward moves at 8 and right at 4.
		float moveSpeed = speed;
		if (Input.GetAxis ("Vertical") > 0) {
			transform.Translate (Vector3.forward * moveSpeed * Time.deltaTime);
			moveSpeed/=2;
		}
		if (Input.GetAxis ("Vertical") < 0) {
			transform.Translate (Vector3.back * moveSpeed * Time.deltaTime);
			moveSpeed/=2;
		}
		if (Input.GetAxis ("Horizontal") > 0) {
			transform.Translate (Vector3.right * moveSpeed * Time.deltaTime);
			moveSpeed/=2;
		}

		if (Input.GetAxis ("Horizontal") < 0) {
			transform.Translate (Vector3.left * moveSpeed * Time.deltaTime);
			moveSpeed/=2;
		}
	}

	void JumpingAccel()
	{
		lastJump += Time.deltaTime;
		if (lastJump > 1) {
			speed = minSpeed;
		}
		if (speed <minSpeed) {
			speed = minSpeed;
		}
		// Each Space press adds jumpAccel up to maxSpeed, whether or not a jump happened; with min
		// 5, accel 2 and max 10, quick presses give 7, 9, 10, and a second without one resets to
		// 5.
		if (Input.GetKeyDown (KeyCode.Space)) {
			lastJump = 0;
			speed += jumpAccel;
			if(speed > maxSpeed)
				speed = maxSpeed;
		}
	}
	void Shooting(){
		// The timer is clamped at the gun's Reload, so equality with Reload means the weapon is
		// ready; the clamp also stops the shot sound.
		reloading += Time.deltaTime;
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
			gameObject.layer = 3;
			for(int i=0;i<guns.guns[selectedWeapon].shoots;i++)
			{
				// Each pellet aims within Recoil pixels of screen centre: p is the distance
				// fraction and angle the direction, so Recoil 20, p 0.5 and angle π/2 give a point
				// 10 pixels right of centre.
				float p = Random.Range(0.1f,1.0f);
				float angle = Random.Range(-Mathf.PI,Mathf.PI);
				Ray ray = transform.FindChild("camera").camera.ScreenPointToRay(
					new Vector2(
						Screen.width/2 + guns.guns[selectedWeapon].Recoil*Mathf.Sin(angle)*p,
						Screen.height/2 + guns.guns[selectedWeapon].Recoil*Mathf.Cos(angle)*p
						)
					);
				
				RaycastHit hit;
				// The mask allows only layers 0 and 1, up to 500 units; layer 3 keeps the
				// shooter's own collider out of the hits.
				if (Physics.Raycast(ray, out hit,500f,(1<<1)+(1<<0))) {
					if(guns.guns[selectedWeapon].missile)
					{
						GameObject missile = Instantiate(guns.guns[selectedWeapon].missile, transform.FindChild("camera").transform.Find("launch").position, transform.FindChild("camera").transform.rotation) as GameObject;
						missile.transform.LookAt(hit.point);
						missile.transform.GetComponent<MissileScript>().id = transform.GetComponent<UnitStatus>().id;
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
		// Keys 1 to 4 pick indices 0 to 3. The preview is re-aimed along the camera every frame,
		// whether or not the weapon changed.
		preview.transform.rotation = transform.FindChild("camera").transform.rotation;
	}

	void SetWeapon()
	{

	}
}
