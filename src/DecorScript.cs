using UnityEngine;

public class DecorScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Push scales with distance from the shooter: the push vector is the offset from shooter to
	/// this object, not a unit direction.
	/// </summary>
	public void Shoot (Vector3 shooter, Vector3 point, float force) {
		transform.rigidbody.AddForceAtPosition((transform.position - shooter) * force, point);
	}
}
