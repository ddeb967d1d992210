// A small replacement for the engine's standard MouseLook script, written from the game's calls: the
// "Mouse X" axis turns the transform around the vertical axis, "Mouse Y" around its own side axis;
// a scene sets which of the two it follows.
using UnityEngine;

public class MouseLook : MonoBehaviour {
	public float sensitivityX = 15;
	public float sensitivityY = 15;
	public bool followMouseX = true;
	public bool followMouseY = true;

	void Update () {
		float yaw = followMouseX ? Input.GetAxis("Mouse X") * sensitivityX : 0;
		float pitch = followMouseY ? Input.GetAxis("Mouse Y") * sensitivityY : 0;
		transform.rotation = Quaternion.AngleAxis(yaw, Vector3.up) * transform.rotation * Quaternion.AngleAxis(-pitch, Vector3.right);
	}
}
