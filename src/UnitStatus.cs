/*
 * Tracks one combat unit's health, armor, ammo and life state, and keeps it registered in the
 * shared GameBrain unit list and CombatLog name table. Units take the next GameBrain.lastUnitID as
 * their id at startup. ApplyDamage calls Death when health reaches zero. Death hides the unit,
 * disables its control and starts the reviveTime countdown, which Update runs down until it calls
 * Revive to respawn the unit at a random revive point.
 */
using UnityEngine;

public class UnitStatus : MonoBehaviour {
	
	public string name;
	public int health;
	public int armor;
	public int[] Ammo;
	public int id;
	public float reviveTime;
	/// <summary>
	/// Seconds left before revival; Death sets it from reviveTime and Update counts it down while
	/// the unit is dead.
	/// </summary>
	private float time;
	public bool alive;
	public int spree;
	public int currentKills;
	/// <summary>
	/// Grows by the frame time on every Update, whether the unit is alive or dead.
	/// </summary>
	public float lastKill;
	void Awake(){
		
		if(!transform.GetComponent<AIscript>()){
			if(transform.GetComponent<AIscript>()){
				name =	GameBrain.names[Random.Range(0,GameBrain.names.Length-1)];
			}
			// The id is read before lastUnitID is incremented, so each registered unit gets its
			// own slot in CombatLog.name.
			id = GameBrain.lastUnitID;
			GameBrain.units.Add(this);
			GameBrain.unitCount++;
			CombatLog.name[id] = name;
			GameBrain.lastUnitID ++;
			alive = true;
			CombatLog.Init(GameBrain.units.Count);
			
		}
	}
	void Start () {
		if(transform.GetComponent<AIscript>()){
			if(transform.GetComponent<AIscript>()){
				// Random.Range with int bounds excludes the upper bound, so any index of
				// GameBrain.names can be picked.
				name =	GameBrain.names[Random.Range(0,GameBrain.names.Length)];
			}
			id = GameBrain.lastUnitID;
			GameBrain.units.Add(this);
			GameBrain.unitCount++;
			CombatLog.name[id] = name;
			GameBrain.lastUnitID ++;
			alive = true;
			CombatLog.Init(GameBrain.units.Count);
			// Once more units are registered than GameOptions.players, the extra AI unit is killed
			// with killer -1, uncounted and destroyed at once. For example, with 4 players the
			// fifth AI unit is removed.
			if(GameBrain.unitCount > GameOptions.players&&transform.GetComponent<AIscript>()){
				Death(-1);
				enabled = false;
					
				
				GameBrain.unitCount--;
				
				
				DestroyImmediate(gameObject);
			}
		}
	}
	void Update(){
		lastKill+= Time.deltaTime;
		if(!alive){
			time-= Time.deltaTime;
			if(time<0){
				time = 0;
			}
			// Clamping to zero first makes this test fire when the countdown ends, and Revive sets
			// alive so it fires only once.
			if(time==0){
				Revive();
			}
		}
	}
	
	/// <summary>
	/// Self-inflicted damage is quartered. With armor, health takes half and armor the full amount:
	/// 40 damage costs 20 health and 40 armor.
	/// </summary>
	public void ApplyDamage(float damage, int attackerId){
		if(id == attackerId){
			damage/=4;
		}
		if(armor>0){
			health-=(int)((damage/2));
			armor-=(int)(damage);
		}else{
			health-=(int)(damage);
		}
		if(health <= 0){
			Death(attackerId);
		}
		// Armor is clamped only after health was reduced, so armor damage beyond zero never
		// carries over to health.
		if(armor<0){
			armor = 0;
		}
		if(transform.GetComponent<PlayerControll>()){
			transform.GetComponent<HUD>().Auch();
		}
	}
	
	public void ApplyBonus(int hp, bool healthUp, int arm, int[] ammo){
		health += hp;
		// Unless healthUp is set, a heal that would go over 100 is undone entirely. For example, 90 + 25
		// = 115 stays at 90.
		if(health>100&&!healthUp){
			health-=hp;
		}
		armor +=arm;
		
		// ammo must have at least Ammo.Length entries.
		for(int a = 0; a<Ammo.Length;a++){
			Ammo[a]+=ammo[a];
		}
		
		// These caps apply even when healthUp lets health pass 100.
		if(health>200){
			health=200;
		}
		if(armor>200){
			armor=200;
		}
		
	}
	/// <summary>
	/// Player units hand view, mouse look and audio over to the MainCamera-tagged camera. Rendering
	/// is hidden on the root, or else on each direct child that has a renderer.
	/// </summary>
	public void Death(int killerId){
		if(transform.GetComponent<AIscript>()){
			Destroy(transform.GetComponent<AIscript>().preview);
		}
		audio.Stop();
		CombatLog.Killed(killerId, id);
		CombatLog.SpreeUpdate(killerId,id);
		GameBrain.units.Remove(this);
		transform.collider.enabled = false;
		if(transform.rigidbody){
			transform.rigidbody.useGravity = false;
		}
		alive = false;
		time = reviveTime;
		if(transform.GetComponent<AIscript>()){
			transform.GetComponent<AIscript>().walkStep = -1;
			transform.GetComponent<AIscript>().enabled = false;
		}
		if(transform.GetComponent<PlayerControll>()){
			transform.GetComponent<PlayerControll>().enabled = false;
			transform.GetComponent<HUD>().enabled = false;
			transform.FindChild("camera").gameObject.camera.enabled = false;
			transform.FindChild("camera").GetComponent<AudioListener>().enabled = false;
			GameObject.FindWithTag("MainCamera").camera.active = true;
			GameObject.FindWithTag("MainCamera").GetComponent<MouseLook>().enabled = true;
			GameObject.FindWithTag("MainCamera").GetComponent<FreeCam>().enabled = true;
			GameObject.FindWithTag("MainCamera").GetComponent<AudioListener>().enabled = true;
			
		}
		if(transform.renderer){
			transform.renderer.enabled = false;
		}else{
			for(int a = 0;a<transform.GetChildCount();a++){
				if(transform.GetChild(a).renderer){
					transform.GetChild(a).renderer.enabled = false;
				}
			}
		}
	}
	public void Revive(){
		GameBrain.units.Add(this);
		Transform t = GameObject.FindWithTag("Game").transform;
		
		// Spawn points must be children of the Game-tagged object named revivePoint_0 up to one
		// less than its child count.
		transform.position = t.FindChild("revivePoint_"+Random.Range(0,t.GetChildCount())).transform.position;
		
		transform.collider.enabled = true;
		if(transform.rigidbody){
			transform.rigidbody.useGravity = true;
		}
		if(transform.GetComponent<AIscript>()){
			transform.GetComponent<AIscript>().enabled = true;
		}
		alive = true;
		health = 100;
		armor = 0;
		for(int a = 0; a<Ammo.Length;a++){
			Ammo[a]=0;
		}
		// Every ammo slot is emptied, then only slot 0 gets 150 back.
		Ammo[0]=150;
		if(transform.GetComponent<AIscript>()){
			transform.GetComponent<AIscript>().enabled = true;
		}else	if(transform.GetComponent<PlayerControll>()){
			transform.GetComponent<PlayerControll>().SetWeapon();
			transform.GetComponent<PlayerControll>().enabled = true;
			transform.GetComponent<HUD>().enabled = true;
			transform.FindChild("camera").gameObject.camera.enabled = true;
			transform.FindChild("camera").GetComponent<AudioListener>().enabled = true;
			GameObject.FindWithTag("MainCamera").GetComponent<MouseLook>().enabled = false;
			GameObject.FindWithTag("MainCamera").GetComponent<FreeCam>().enabled = false;
			GameObject.FindWithTag("MainCamera").GetComponent<AudioListener>().enabled = false;			
		}
		if(transform.renderer){
			transform.renderer.enabled = true;
		}else{
			for(int a = 0;a<transform.GetChildCount();a++){
				if(transform.GetChild(a).renderer){
					transform.GetChild(a).renderer.enabled = true;
				}
			}
			
		}
	}
	
}

public enum DeikstraType {
	normal,
	line,
}
