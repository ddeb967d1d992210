using UnityEngine;

/// <summary>
/// Destroys its own GameObject on the first frame after more than time seconds have elapsed.
/// </summary>
public class DeathTimer : MonoBehaviour {
	public float time;
	private float cTime;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		cTime += Time.deltaTime;
		if (cTime > time){
			Destroy (gameObject);
		}
	}
}
