/*
 * Rotating pickup that gives its health, armor and ammo values to a unit touching it, hides for
 * reviveTime seconds, then reappears. While shown it sits in one GameBrain list so AIs can find
 * it; pickup removes it and respawn adds it back.
 */
using UnityEngine;

public class BonusScript : MonoBehaviour {
    public float rotateSpeed;

    public int health;
    public bool healthUp;
    public int armor;
    public int[] ammo;
    public float reviveTime;
	void Start () {
		Init();
		exist = true;
	}

	float time;
	public bool exist = true;
	void Update () {
        transform.Rotate(new Vector3(0,rotateSpeed*Time.deltaTime, 0));
		time-=Time.deltaTime;
		if (time<=0 & exist == false){
			exist = true;
			Render(true);
			Init();
		}
		if (time<0){
			time = 0;
		}
	}

	/// <summary>
	/// Category by value: health above 0 wins, then armor above 0, and only both at exactly 0
	/// counts as ammo.
	/// </summary>
	void Init(){
        if (health > 0){
            GameBrain.health.Add(this);
        }else
        if (armor>0){
            GameBrain.armor.Add(this);
        }else
            if (armor == 0 & health ==0){
            GameBrain.ammo.Add(this);
        }
    }

	void Delete(){
		if (health > 0){
			GameBrain.health.Remove(this);
		}else
			if (armor>0){
				GameBrain.armor.Remove(this);
			}else{
				GameBrain.ammo.Remove(this);
			}
	}

    void OnTriggerStay (Collider collide){
		// Handed over only while shown, so a unit standing on it gets it once per respawn.
		if (collide.transform.GetComponent<UnitStatus>() & exist == true){
			collide.transform.GetComponent<UnitStatus>().ApplyBonus(health, healthUp, armor, ammo);
			Render(false);
			exist = false;
			time = reviveTime;
			Delete();
        }
    }

	void Render(bool b){
		if (transform.renderer){
			transform.renderer.enabled = b;
		}
		for(int i = 0; i<transform.GetChildCount(); i++){
			if (transform.GetChild(i).renderer){
				transform.GetChild(i).renderer.enabled = b;
			}
		}
	}
}
