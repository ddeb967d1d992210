using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class EnemySystemScript : MonoBehaviour {

	/// <summary>
	/// Filled in the Inspector. This class only holds the list.
	/// </summary>
	public List<GameObject> EnemyList = new List<GameObject>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
