// A small replacement for the engine's standard CharacterMotor script, written from the game's calls:
// it moves the CharacterController from the Horizontal and Vertical axes along the object's facing.
using UnityEngine;

public class CharacterMotor : MonoBehaviour {
	[System.Serializable]
	public class CharacterMotorMovement {
		public float maxForwardSpeed = 10;
	}

	public CharacterMotorMovement movement = new CharacterMotorMovement();

	void Update () {
		Vector3 input = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
		if (input.magnitude > 1) {
			input = Vector3.Normalize(input);
		}
		Vector3 direction = transform.TransformDirection(input);
		direction.y = 0;
		GetComponent<CharacterController>().Move(direction * movement.maxForwardSpeed * Time.deltaTime);
	}
}
