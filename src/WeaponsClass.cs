/*
 * Static minigun tuning values, equal to the defaults of Gun's fields.
 */
using UnityEngine;

[System.Serializable]
public static class WeaponsClass {
	
	public static float minigunDamage = 2;
	
	public static float minigunForce = 20;
	
	public static float minigunReload = 0.3f;
	
	public static float minigunRecoil = 10;
}
