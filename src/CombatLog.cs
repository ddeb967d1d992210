/*
 * Keeps a static per-unit score table indexed by unit id, shared by the HUD and the game flow.
 * Killed updates score, kills and deaths and pushes the kill into the CombatHUD feed. SpreeUpdate
 * tracks streaks on GameBrain units and triggers banners, DrawTable renders the table, and Clear
 * wipes it between rounds.
 */
using UnityEngine;

public static class CombatLog {
	
	/// <summary>
	/// Each array has 32 slots, indexed by unit id.
	/// </summary>
	public static string[] name = new string[32];
	
	public static int[] score = new int[32];

	public static int[] kills = new int[32];
	
	public static int[] deaths = new int[32];
	
	
	
	public static bool initialized = false;
	
	public static void Init (int units) {
	if (!initialized) {
		
	}
	}
	
	public static void Clear () {
		System.Array.Clear(name, 0, name.Length);
		System.Array.Clear(score, 0, score.Length);
		System.Array.Clear(kills, 0, kills.Length);
		System.Array.Clear(deaths, 0, deaths.Length);
	}
	
	public static void Killed (int who, int whom) {
		// Both ids must be non-negative; a -1 on either side skips the whole update.
		if ((who > -1) & (whom > -1)) {
			if (who != whom) {
				score[who] ++;
				kills[who] ++;
			}
			else {
				// A self-kill costs one point and adds no kill, but still counts as a death below.
				score[who] --;
			}
			
			deaths[whom] ++;
			
		
			// The feed update is skipped when no object is tagged MainCamera.
			if (GameObject.FindGameObjectWithTag("MainCamera")) {
			GameObject.FindGameObjectWithTag("MainCamera").transform.GetComponent<CombatHUD>().AddCombat(GetName(who), GetName(whom));
			}
		}
	}
	

	
	public static void DrawTable () {
		float wFactor = Screen.width / 1680f;
		float hFactor = Screen.height / 1050f;
		
		// The box covers the middle 75% of the screen; columns sit 150 scaled units apart and each
		// row is 50 scaled units lower.
		Rect position = new Rect(Screen.width * 0.125f, Screen.height * 0.125f, Screen.width * 0.75f, Screen.height * 0.75f);
		GUI.Box(position, string.Empty);
		int oldSize = GUI.skin.label.fontSize;
		GUI.skin.label.fontSize = 24;
		
		position.y += 5;
		position.x = Screen.width * 0.125f + 10;
		GUI.Label(position, "Name");
		position.x += 150 * wFactor;
		GUI.Label(position, "Score");
		position.x += 150 * wFactor;
		GUI.Label(position, "Kills");
		position.x += 150 * wFactor;
		GUI.Label(position, "Deaths");
		position.x += 150 * wFactor;
		GUI.Label(position, "ID");
		position.y += 75 * hFactor;
		
		// Draws one row per id, from 0 up to GameBrain.unitCount - 1.
		for (int i=0; i<GameBrain.unitCount; i++) {
			position.y += 50 * hFactor;
			position.x = Screen.width * 0.125f + 10;
			GUI.Label(position, name[i]);
			position.x += 150 * wFactor;
			GUI.Label(position, score[i]+string.Empty);
			position.x += 150 * wFactor;
			GUI.Label(position, kills[i]+string.Empty);
			position.x += 150 * wFactor;
			GUI.Label(position, deaths[i]+string.Empty);
			position.x += 150 * wFactor;
			GUI.Label(position, i+string.Empty);
		}
		
		GUI.skin.label.fontSize = oldSize;
	}
	
	public static string GetName (int id) {
		foreach (UnitStatus unit in GameBrain.units) {
			if (unit.id == id) {
				return unit.name;
			}
		}
		
		// An unknown id gives an empty name.
		return string.Empty;
	}
	
	public static void SpreeUpdate (int who, int whom) {
		foreach (UnitStatus unit in GameBrain.units) {
			if (unit.id == who) {
				// A kill while lastKill is below 10 extends the short-burst count; otherwise that
				// count resets to 0. For example, lastKill 4 with currentKills 2 gives 3. spree
				// counts kills since the unit's last death.
				if (unit.lastKill < 10) {
					unit.currentKills ++;
				}
				else {
					unit.currentKills = 0;
				}
				unit.spree ++;
				unit.lastKill = 0;
				
			}
			// If who equals whom, the counts raised just above are reset here in the same pass.
			if (unit.id == whom) {
				unit.spree = 0;
				unit.lastKill = 0;
				unit.currentKills = 0;
			}
			// Banners are shown only when id 0 is the killer, for the killer's own counts.
			if (who == 0 && unit.id == who) {
				GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CombatHUD>().KillingSpree(unit.spree, true);
				GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CombatHUD>().KillingSpree(unit.currentKills, false);
			}
		}
	}
}
