using UnityEngine;

[System.Serializable]
public class GunController : MonoBehaviour {
	public Gun[] guns;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
