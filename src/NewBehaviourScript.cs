using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// This runs every frame, so any other clip is blended back out towards run.
		animation.CrossFade("run");
	}
}
