// A small replacement for the engine's standard MouseLook script, written from the game's calls: the
// "Mouse X" axis turns the transform around the vertical axis, "Mouse Y" around its own side axis.
using UnityEngine;

public class MouseLook : MonoBehaviour {
	public float sensitivityX = 15;
	public float sensitivityY = 15;

	void Update () {
		transform.rotation = Quaternion.AngleAxis(Input.GetAxis("Mouse X") * sensitivityX, Vector3.up) * transform.rotation * Quaternion.AngleAxis(-Input.GetAxis("Mouse Y") * sensitivityY, Vector3.right);
	}
}
