using UnityEngine;

/// <summary>
/// Free spectator camera: flies along its facing and side from the Vertical and Horizontal axes.
/// </summary>
public class FreeCam : MonoBehaviour {
	public float speed = 10;

	// Update is called once per frame
	void Update () {
		transform.position += transform.TransformDirection(Vector3.forward) * Input.GetAxis("Vertical") * speed * Time.deltaTime;
		transform.position += transform.TransformDirection(Vector3.right) * Input.GetAxis("Horizontal") * speed * Time.deltaTime;
	}
}
