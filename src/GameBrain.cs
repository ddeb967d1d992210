/*
 * Static registry of pickups and units shared by every script; BonusScript adds and removes
 * pickups, AIscript reads the lists, and being static they keep their contents across scene loads
 * until Clear.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GameBrain {
    public static int unitCount = 0;
    public static List<BonusScript> health = new List<BonusScript>();
    public static List<BonusScript> armor = new List<BonusScript>();
    public static List<BonusScript> ammo = new List<BonusScript>();
    public static List<UnitStatus> units = new List<UnitStatus>();
	public static int lastUnitID = 0;
    public static string[] names = { "Grimbolt", "Vexar", "Tundra", "Randomize", "Quartz",
                                      "Nimbus_7", "Rook", "Zephyr", "Glint", "Morrow",
                                      "Flint", "Cobalt", "Hexley", "Orbit", "Drummer", 
                                      "Krait", "Lumen", "Spindle", "Halcyon", "Bramble", "Pixelwolf", "NOTCH",
                                      "Sokrat", "Adolf", "Unity", "Error 404"};

    /// <summary>
    /// Deactivates every registered unit's object (both branches do the same), then empties all
    /// lists and resets both counters; with no units registered nothing is cleared.
    /// </summary>
    public static void Clear()
    {
        bool hadUnits = false;
		foreach(UnitStatus item in units){
			if (item.transform.GetComponent<AIscript>()){
				item.gameObject.active = false;
			}else{
				item.gameObject.active = false;
			}
            hadUnits = true;
		}
        if (hadUnits)
        {
            health.Clear();
            armor.Clear();
            ammo.Clear();
            units.Clear();
			lastUnitID = 0;
            unitCount = 0;
        }
    }

	public static void Info(){
		Debug.Log ("health: " + health.Count + "armor: " + armor.Count + "ammo: " + ammo.Count + "units: " + units.Count);
	}
}
