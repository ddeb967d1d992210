/*
 * Runs a computer-controlled fighter each frame: it ranks four wants (fight, heal, armor, ammo),
 * finds a visible target for the top one, then shoots at a seen enemy or walks toward the target.
 * GoTo fills walkPath and walkStep from the waypoint graph, and WalkingTo counts walkStep down to
 * -1, which means idle. Targets come from the static GameBrain lists, and sight raycasts use layer
 * mask 3, which covers layers 0 and 1 only.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIscript : MonoBehaviour {

	public float speed;

	UnitStatus state;
	/// <summary>
	/// Index into both gunscontrol.guns and state.Ammo; ChooseWeapon keeps it within 0 to 3.
	/// </summary>
	int selectedWeapon = 0;
	float reloading = 0;
	GunController gunscontrol;
	/// <summary>
	/// Damage is scaled by difficult/2, so 2 gives normal damage and 4 doubles it.
	/// </summary>
	public int difficult = 2;
	public GameObject preview;

	float runPriority; //Аптечка (здоровье)
	float killPriority;
	float weaponPriority; //Оружие
	float armorPriority; //Броня

	BonusScript bonus;
	UnitStatus enemy;

	DeikstraSystem WaySystem;
	/// <summary>
	/// Index into walkPath of the current waypoint; -1 means idle, and without waypoints 0 means
	/// walking straight to walkTarget.
	/// </summary>
	public int walkStep = -1;

	Vector3 walkTarget;
	/// <summary>
	/// Ordered from destination back to start, so walking runs from the last index down to 0.
	/// </summary>
	int[] walkPath;

	bool isRoam;
	Vector3 goal;

	float wayDebugDist = 3;
	public float debugDist = 0.5f;

	Vector3 strafeVector;
	float strafeTime;

	// Use this for initialization
	void Start () {
        // Requires a "Game"-tagged object with a GunController; the waypoint system is optional,
        // and without it GoTo walks in straight lines.
        gunscontrol = GameObject.FindGameObjectWithTag("Game").GetComponent<GunController>();
		state = transform.GetComponent<UnitStatus>();
		if (GameObject.FindGameObjectWithTag("WaypointSystem")) {
			WaySystem = GameObject.FindGameObjectWithTag("WaypointSystem").GetComponent<DeikstraSystem>();
		}
		preview = (GameObject)Instantiate(gunscontrol.guns[selectedWeapon].preview, transform.FindChild("launch").position, transform.FindChild("launch").transform.rotation);
		preview.transform.localScale*=0.5f;
		preview.transform.parent = transform.FindChild("launch").transform;
    }
	
	// Update is called once per frame
	void Update () {
		// Roaming clears and re-picks bonus and enemy every frame, so both hold only this frame's
		// choice.
		UpdatePriority();
        Roaming();
		// A pickup only takes over the walk when the unit is idle or wandering.
		if (bonus != null & (walkStep == -1 || isRoam == true)){
			GoTo(bonus.transform.position);
			GoTo(bonus.transform.position);
            if (!bonus.exist) {
                bonus = null;
            }
			isRoam = false;
		}
        Debug.Log(state.name + " " + walkTarget);
		if (enemy !=null){ 
			isRoam = false;
			// A dead enemy is dropped and the rest of the frame, walking included, is skipped.
			if (enemy.alive == false){
				enemy = null;
				return;
			}
			if (See(enemy.transform)){
				// Seeing the enemy cancels any walk; the unit stands, picks a weapon for the
				// range, fires and sidesteps.
				walkStep = -1;
				selectedWeapon = ChooseWeapon(Vector3.Distance(transform.position, enemy.transform.position));
				Attack();
				Strafe(Vector3.Distance(transform.position, enemy.transform.position));
			}else
			{
				Debug.Log("Not See");
				GoTo(enemy.transform.position);
			}
		}
		if (walkStep >-1){
			WalkingTo ();
		}
	}

	/// <summary>
	/// Runs the search for each priority from high to low; a search returns false when it finds a
	/// target, which stops later searches, so only the top successful one sets bonus or enemy. At
	/// health 20 runPriority is 18, above 12, so a visible health pack wins and enemies are not
	/// searched. Matching is by value, so at health 80 runPriority equals 12 and both entries run
	/// the enemy search.
	/// </summary>
	void Roaming(){
		List<float> priorities = new List<float>();
		priorities.Add (killPriority);
		priorities.Add(runPriority);
		priorities.Add(weaponPriority);
		priorities.Add(armorPriority);
		priorities.Sort();
		priorities.Reverse();
        bonus = null;
        enemy = null;
		bool wayFound = true;
		foreach(var item in priorities){
			if (item == killPriority & wayFound){
				wayFound = LookingForEnemy();
			}
			else if (item == runPriority & wayFound){
				wayFound = LookingForHealth();
			}
			else if (item == armorPriority & wayFound){
				wayFound = LookingForArmor ();
			}
			else if (wayFound){
				wayFound = LookingForAmmo () ;
			}
		}
		// With nothing to do, walks to a random waypoint; the int Random.Range excludes its upper
		// bound, so every index is valid.
		if (walkStep == -1 & bonus == null & enemy == null & WaySystem != null){
			GoTo(WaySystem.Waypoints[Random.Range(0, WaySystem.Waypoints.Length)].mesh.position);
			isRoam = true;
		}
	}

	void Attack (){
		// Turns first because missiles spawn with the head's rotation.
		transform.LookAt(enemy.transform.position);
		transform.FindChild ("head").transform.LookAt(enemy.transform.position);
		Shoot();
	}

	void Shoot () {
        Gun gun = gunscontrol.guns[selectedWeapon];
		// The reload timer advances only on frames where Shoot runs, that is while an enemy is
		// seen.
		reloading += Time.deltaTime;
		if (reloading >= gun.Reload){
			// One round is spent per trigger pull, however many pellets the gun fires.
			state.Ammo[selectedWeapon]--;
			reloading = 0;
            audio.Stop();
            if(gun.sound)
            {
                audio.clip = gun.sound;
                audio.volume = GameOptions.soundVolume;
                audio.Play();
            }
			for(int i = 0; i<gun.shoots; i++){
				Vector3 direction = Vector3.Normalize(enemy.transform.position - transform.FindChild("launch").position);
				// Each axis of the unit direction gets random spread up to Recoil/600.1, so Recoil
				// 60 gives about ±0.1.
				direction.x += Random.Range(-gun.Recoil/600.1f, gun.Recoil/600.1f);
				direction.y += Random.Range(-gun.Recoil/600.1f, gun.Recoil/600.1f);
				direction.z += Random.Range(-gun.Recoil/600.1f, gun.Recoil/600.1f);
				Ray ray = new Ray(transform.FindChild("launch").position, direction);
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit, 500, 3)){
					if (hit.transform.GetComponent<DecorScript>()){
						hit.transform.GetComponent<DecorScript>().Shoot(transform.position, hit.point, gun.Force);
					}
					if (gun.missile){
						GameObject msl = (GameObject)Instantiate(gun.missile, transform.FindChild("launch").position, transform.FindChild("head").transform.rotation);
						msl.transform.LookAt(hit.point);
						// The missile carries the shooter's id and ignores the shooter's own
						// collider.
						msl.transform.GetComponent<MissileScript>().id = state.id;
						Physics.IgnoreCollision(msl.collider, collider);
					}
					if (hit.transform.GetComponent<UnitStatus>()){
						hit.transform.GetComponent<UnitStatus>().ApplyDamage(gun.Damage * (difficult/2f), state.id);
					}
					if (gun.touchEffect){
						GameObject effect = (GameObject)Instantiate(gun.touchEffect, hit.point, new Quaternion (hit.normal.x, hit.normal.y, hit.normal.z, 0));
						effect.transform.Translate(hit.normal*0.1f);
					}
				}
			}
		}
	}

	void Strafe(float dist){
		if (strafeTime == 0){
			strafeVector = new Vector3(Random.Range(-1.01f, 1.01f), 0, Random.Range(-1.01f, 1.01f));
		}
		strafeTime+=Time.deltaTime;
		transform.Translate(strafeVector*speed*Time.deltaTime);
		// A direction picked at strafeTime 0 is kept for dist/200*7 seconds, for example 1.4
		// seconds at 40 units, then strafeTime resets and the next call picks a new one.
		if (strafeTime > dist/200*7){
			strafeTime = 0;
		}
	}

	void UpdatePriority(){
		// Each 10 health below 200 adds 1, so the enemy search ranks first while health is above
		// 80.
		runPriority = (200 - state.health)/10;
		killPriority = 12;
		weaponPriority = 3;
		armorPriority = 2;
	}

	void GoTo(Vector3 end){
		if (WaySystem == null){
			walkTarget = end;
			walkStep = 0;
			return;
		}
       walkPath = WaySystem.SmartMoveTo(transform.position, end);
       // Starts at the last index, the waypoint nearest the unit.
       walkStep = walkPath.Length - 1;
		goal = end;
       walkTarget = new Vector3(
            WaySystem.Waypoints[walkPath[walkStep]].mesh.position.x,
            transform.position.y,
            WaySystem.Waypoints[walkPath[walkStep]].mesh.position.z);
		if ((Vector3.Distance(walkTarget, transform.position)<debugDist & walkStep == 0)){
			walkTarget = end;
		}
		if (walkStep == 0 & WaySystem != null){
			// On the last leg, goes straight to the destination when it is nearer than the
			// waypoint and nothing in layers 0 or 1 blocks the line.
			if (Vector3.Distance(transform.position, end)<Vector3.Distance(WaySystem.Waypoints[walkPath[walkStep]].mesh.position, end)){
				if (!Physics.Raycast(new Ray(transform.position, Vector3.Normalize(end - transform.position)), Vector3.Distance(transform.position, end), 3)){
					walkTarget = end;
				}
			}
		}
	}

	void WalkingTo(){
		// Re-checks each frame on the last leg whether the goal itself can be walked to directly.
		if (walkStep == 0 & WaySystem != null){
			if (Vector3.Distance(transform.position, goal)<Vector3.Distance(WaySystem.Waypoints[walkPath[walkStep]].mesh.position, goal)){
				if (SeeVec(goal)){
					walkTarget = goal;
				}
			}
		}
		if (Distance2(transform.position, walkTarget) > debugDist){
			transform.LookAt(walkTarget);
            // Zeroes the x and z quaternion parts so only turning about the vertical axis remains.
            transform.rotation= new Quaternion(0, transform.rotation.y, 0, transform.rotation.w);
			transform.Translate(Vector3.forward*speed*Time.deltaTime);
		}else{
			// Arrival moves on to the next waypoint, one index lower.
			walkStep--;
			if (walkStep > -1){
                walkTarget = new Vector3(
                    WaySystem.Waypoints[walkPath[walkStep]].mesh.position.x,
                    transform.position.y,
                    WaySystem.Waypoints[walkPath[walkStep]].mesh.position.z);
			}
		}
		if (walkStep<0){
			walkStep = -1;
		}
	}

	/// <summary>
	/// Keeps the nearest armor pickup with an unblocked line from the unit in bonus, returning
	/// false when any is visible so Roaming stops searching.
	/// </summary>
	bool LookingForArmor (){
		List<Transform> items = new List<Transform>();
		foreach(BonusScript item in GameBrain.armor){
			if (!Physics.Raycast(transform.position, item.transform.position-transform.position, Vector3.Distance(item.transform.position, transform.position), 3)){
				items.Add(item.transform);
			}
		}
		float dist = 99999 ;
		foreach(Transform item in items){
			if (Vector3.Distance(item.position, transform.position)<dist){
				dist = Vector3.Distance(item.position, transform.position);
				bonus = item.transform.GetComponent<BonusScript>();
			}
		}
		if (items.Count != 0) {
			return false;
		}
		return true ;
	}

	/// <summary>
	/// Same search over the health pickups.
	/// </summary>
	bool LookingForHealth (){
		List<Transform> items = new List<Transform>();
		foreach(BonusScript item in GameBrain.health){
			if (!Physics.Raycast(transform.position, item.transform.position-transform.position, Vector3.Distance(item.transform.position, transform.position), 3)){
				items.Add(item.transform);
			}
		}
		float dist = 99999 ;
		foreach(Transform item in items){
			if (Vector3.Distance(item.position, transform.position)<dist){
				dist = Vector3.Distance(item.position, transform.position);
				bonus = item.transform.GetComponent<BonusScript>();
			}
		}
		if (items.Count != 0) {
			return false;
		}
		return true ;
	}

	/// <summary>
	/// Same search over the ammo pickups.
	/// </summary>
	bool LookingForAmmo (){
		List<Transform> items = new List<Transform>();
		foreach(BonusScript item in GameBrain.ammo){
			if (!Physics.Raycast(transform.position, item.transform.position-transform.position, Vector3.Distance(item.transform.position, transform.position), 3)){
				items.Add(item.transform);
			}
		}
		float dist = 99999 ;
		foreach(Transform item in items){
			if (Vector3.Distance(item.position, transform.position)<dist){
				dist = Vector3.Distance(item.position, transform.position);
				bonus = item.transform.GetComponent<BonusScript>();
			}
		}
		if (items.Count != 0) {
			return false;
		}
		return true ;
	}

	bool LookingForEnemy (){
        List<Transform> items = new List<Transform>();
        foreach(UnitStatus item in GameBrain.units){
            // Checks units under 500 away; a distance under 0.25, as for this unit itself, is left
            // out.
            if (Vector3.Distance(item.transform.position, transform.position)<500 & Vector3.Distance(item.transform.position, transform.position)>0.25f){
                // Layer 3 is outside mask 3, so the ray passes through the target and only cover
                // can block it; afterwards the layer is set to 0 whatever it was before.
                item.gameObject.layer=3;
                if (!Physics.Raycast(transform.position, item.transform.position-transform.position, Vector3.Distance(item.transform.position, transform.position), 3)){
                    items.Add(item.transform);
                }
                item.gameObject.layer=0;
            }
        }
		Debug.Log ("Count:"+items.Count);

		float dist = 99999 ;
		foreach(Transform item in items){
			if (Vector3.Distance(item.position, transform.position)<dist){
				dist = Vector3.Distance(item.position, transform.position);
				enemy = item.transform.GetComponent<UnitStatus>();
			}
		}
		if (items.Count != 0) {
			walkStep = -1;
			return false;
		}
		return true ;
	}

	/// <summary>
	/// Same layer swap: true when nothing in layers 0 or 1 lies between unit and target.
	/// </summary>
	bool See (Transform item){
		item.gameObject.layer = 3;
		RaycastHit hit;
		if (!Physics.Raycast(transform.position, item.position - transform.position, out hit, Vector3.Distance(item.position, transform.position), 3)) {
			item.gameObject.layer = 0;
			return true;
		}
		item.gameObject.layer = 0;
		return false;
	}

	bool SeeVec (Vector3 item){
		// Points within the arrival radius count as visible without a raycast.
		if (Vector3.Distance(transform.position, item)<=debugDist){
			return true;
		}
		RaycastHit hit;
		if (!Physics.Raycast(transform.position, item - transform.position, out hit, Vector3.Distance(item, transform.position), 3)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Over 20 units away uses slot 3, under 10 slot 2, otherwise slot 1, each only with ammo left;
	/// slot 0 is the fallback whatever its ammo. The weapon preview is replaced on every call, and
	/// Update calls this every frame an enemy is seen.
	/// </summary>
	int ChooseWeapon(float dist){
		if (dist > 20 && state.Ammo[3] > 0){
			Destroy(preview);
			preview = (GameObject)Instantiate(gunscontrol.guns[3].preview, transform.FindChild("launch").position, transform.FindChild("launch").transform.rotation);
			preview.transform.localScale*=0.5f;
			preview.transform.parent = transform.FindChild("launch").transform;
			return 3;
		}
		if (dist < 10 && state.Ammo[2] > 0){
			Destroy(preview);
			preview = (GameObject)Instantiate(gunscontrol.guns[2].preview, transform.FindChild("launch").position, transform.FindChild("launch").transform.rotation);
			preview.transform.localScale*=0.5f;
			preview.transform.parent = transform.FindChild("launch").transform;
			return 2;
		}
		if (state.Ammo[1] > 0){
			Destroy(preview);
			preview = (GameObject)Instantiate(gunscontrol.guns[1].preview, transform.FindChild("launch").position, transform.FindChild("launch").transform.rotation);
			preview.transform.localScale*=0.5f;
			preview.transform.parent = transform.FindChild("launch").transform;
			return 1;
		}
		Destroy(preview);
		preview = (GameObject)Instantiate(gunscontrol.guns[0].preview, transform.FindChild("launch").position, transform.FindChild("launch").transform.rotation);
		preview.transform.localScale*=0.5f;
		preview.transform.parent = transform.FindChild("launch").transform;
		return 0;
	}

	float Distance2 (Vector3 vec1, Vector3 vec2){
		// Distance on the ground plane, ignoring height.
		return Vector2.Distance(new Vector2(vec1.x, vec1.z), new Vector2(vec2.x, vec2.z));
	}
}
