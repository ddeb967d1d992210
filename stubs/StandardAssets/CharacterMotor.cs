// A small replacement for the engine's standard CharacterMotor script, written from the game's calls:
// it moves the CharacterController from the Horizontal and Vertical axes along the object's facing,
// and lets it fall under gravity until a move down is blocked.
using UnityEngine;

public class CharacterMotor : MonoBehaviour {
	[System.Serializable]
	public class CharacterMotorMovement {
		public float maxForwardSpeed = 10;
	}

	const float gravity = 9.81f;
	public CharacterMotorMovement movement = new CharacterMotorMovement();
	float fallSpeed;

	void Update () {
		Vector3 input = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
		if (input.magnitude > 1) {
			input = Vector3.Normalize(input);
		}
		Vector3 direction = transform.TransformDirection(input);
		direction.y = 0;
		fallSpeed += gravity * Time.deltaTime;
		CharacterController controller = GetComponent<CharacterController>();
		controller.Move((direction * movement.maxForwardSpeed + Vector3.down * fallSpeed) * Time.deltaTime);
		if (controller.isGrounded) {
			fallSpeed = 0;
		}
	}
}
