/*
 * Controls a first-person player on a CharacterMotor and CharacterController: it fires the
 * selected weapon, swaps weapons, raises forward speed with Space presses, and applies an external
 * push. additionForce is a velocity that other code may set; Update moves the controller by it,
 * decays it, and OnControllerColliderHit cancels the part that drives into a surface. SetWeapon
 * replaces the held preview model and is called from Start and from the weapon keys.
 */
using UnityEngine;

public class PlayerControll : MonoBehaviour {
	public float maxSpeed;
	public float minSpeed;
	public float jumpAccel;
	public Texture2D crossfire;
	public int selectedWeapon;
	
	private float damage, force;
	private float reloading,reloadTime;
	private float recoil;

	/// <summary>
	/// Extra velocity applied through the CharacterController each frame on top of normal movement.
	/// </summary>
	public Vector3 additionForce;
	private float lastJump;
	private CharacterMotor controller;
	private GunController guns;
	public GameObject preview;

	void Start () 
	{
		guns = GameObject.FindGameObjectWithTag("Game").GetComponent<GunController> ();
		transform.GetComponent<UnitStatus> ().Ammo [0] = 150;
		selectedWeapon = 0;
		// Runs while preview is still null, so SetWeapon only spawns the first model.
		SetWeapon ();

		controller = transform.GetComponent<CharacterMotor> ();
	}

	void Update () 
	{
		transform.GetComponent<MouseLook> ().sensitivityX = GameOptions.mouseSensivity;
		transform.GetComponent<MouseLook> ().sensitivityY = GameOptions.mouseSensivity;
		
		transform.FindChild("camera").GetComponent<MouseLook> ().sensitivityX = GameOptions.mouseSensivity;
		transform.FindChild("camera").GetComponent<MouseLook> ().sensitivityY = GameOptions.mouseSensivity;

		transform.GetComponent<CharacterController> ().Move (additionForce * Time.deltaTime);
		// The push shrinks by 3% per frame and is dropped once its length is under 5; a push of 20
		// falls below 5 after about 46 frames.
		additionForce *= 0.97f;
		if (Vector3.Distance (additionForce, Vector3.zero) < 5f)
						additionForce = Vector3.zero;

		Shooting ();
		ChangeWeapon ();
		JumpingAccel ();
	}
	
	void JumpingAccel()
	{
		lastJump += Time.deltaTime;
		// After more than a second without a Space press the forward limit returns to minSpeed;
		// each press adds jumpAccel up to maxSpeed.
		if (lastJump > 1) {
			controller.movement.maxForwardSpeed = minSpeed;
		}
		if (controller.movement.maxForwardSpeed <minSpeed) {
			controller.movement.maxForwardSpeed = minSpeed;
		}
		if (Input.GetKeyDown (KeyCode.Space)) {
			lastJump = 0;
			controller.movement.maxForwardSpeed += jumpAccel;
			if(controller.movement.maxForwardSpeed > maxSpeed)
				controller.movement.maxForwardSpeed = maxSpeed;
		}
	}

	void Shooting(){
		reloading += Time.deltaTime;
		if(reloading > guns.guns[selectedWeapon].Reload){
			reloading = guns.guns[selectedWeapon].Reload;
			audio.Stop();
		}
		// A shot needs Fire1 held, the reload timer at Reload and ammo above zero in the selected
		// slot.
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
			// The shooter moves to layer 3 for the volley, outside the ray mask of layers 0 and 1,
			// and goes back to layer 0.
			gameObject.layer = 3;
			for(int i=0;i<guns.guns[selectedWeapon].shoots;i++)
			{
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
			SetWeapon();
		}
		if (Input.GetKeyDown ("2")) {
			selectedWeapon = 1;
			SetWeapon();
		}
		if (Input.GetKeyDown ("3")) {
			selectedWeapon = 2;
			SetWeapon();
		}
		if (Input.GetKeyDown ("4")) {
			selectedWeapon = 3;
			SetWeapon();
		}
		preview.transform.rotation = transform.FindChild("camera").transform.rotation;
	}

	void OnControllerColliderHit(ControllerColliderHit hit) 
	{ 
		// Each axis gains |component| times the normal's component, which cancels motion into a
		// surface: a push x of -10 against a wall with normal x of +1 gains 10 and becomes 0.
		additionForce += new Vector3(
			additionForce.x * hit.normal.x * Mathf.Sign(additionForce.x),
			additionForce.y * hit.normal.y * Mathf.Sign(additionForce.y),
			additionForce.z * hit.normal.z * Mathf.Sign(additionForce.z));
	}

	public void SetWeapon()
	{
		// The old model is removed before the new one is spawned at the launch point and parented
		// to the camera.
		if(preview != null)
			Destroy (preview);
				preview = Instantiate (guns.guns [selectedWeapon].preview, transform.FindChild ("camera").transform.Find ("launch").position, transform.FindChild ("camera").rotation) as GameObject;
				preview.transform.parent = transform.FindChild ("camera");

		}
}
