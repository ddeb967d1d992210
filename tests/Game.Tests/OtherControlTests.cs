/*
 * Builds a player rig by hand in the loaded arena and checks PlayerControl and PlayerControl2, not
 * the arena's PlayerControll: jumping, walking, the motor boost and firing. Rig gives a body with
 * a child camera, which holds a child named launch. Each test then adds the parts its control
 * needs.
 */
using UnityEngine;
using Xunit;

public class OtherControlTests {
	static GameObject Rig (Vector3 at) {
		GameObject body = new GameObject("Rig");
		body.transform.position = at;
		// The four ammo slots start empty, and slot 0 must be filled before the shot, since it
		// reads 149 after one round.
		body.AddComponent<UnitStatus>().Ammo = new int[4];
		body.AddComponent<MouseLook>();
		body.AddComponent<AudioSource>();
		GameObject view = new GameObject("camera");
		view.transform.position = at + new Vector3(0, 0.6f, 0);
		// The camera is placed before parenting, and the stub's parent setter keeps world
		// position, so it sits 0.6 above the body.
		view.transform.parent = body.transform;
		view.AddComponent<Camera>();
		view.AddComponent<MouseLook>();
		new GameObject("launch").transform.parent = view.transform;
		return body;
	}

	[Fact]
	public void PlayerControlJumpsFromGroundMovesAndFires () {
		World.Load(1, 1);
		GameObject body = Rig(new Vector3(5, 1, -10));
		body.AddComponent<Collider>().size = new Vector3(1, 2, 1);
		body.AddComponent<Rigidbody>();
		GameObject foot = new GameObject("foot");
		// The body's box of height 2 around y 1 reaches down to y 0, so the foot sits 0.05 above
		// the body's bottom.
		foot.transform.position = new Vector3(5, 0.05f, -10);
		foot.transform.parent = body.transform;
		PlayerControl control = body.AddComponent<PlayerControl>();
		control.minSpeed = 8;
		control.jumpHeight = 5;
		control.crossfire = new Texture2D(8, 8);
		Engine.Frame();
		World.Press("space");
		Assert.True(body.GetComponent<Rigidbody>().velocity.y > 4);
		Engine.Run(0.3f);
		World.Press("space");
		Assert.True(body.GetComponent<Rigidbody>().velocity.y < 5);
		Engine.Run(2);
		body.transform.position = new Vector3(5, 1, -10);
		Engine.SetAxis("Vertical", 1);
		Engine.SetAxis("Horizontal", 1);
		Engine.Run(0.5f);
		// Half a second moves the body 4 units forward, from -10 to -6 on z, and 2 units sideways,
		// from 5 to 7 on x.
		Assert.Equal(-6, body.transform.position.z, 1);
		Assert.Equal(7, body.transform.position.x, 1);
		Engine.SetAxis("Fire1", 1);
		Engine.Run(0.2f);
		Assert.Equal(149, body.GetComponent<UnitStatus>().Ammo[0]);
	}

	[Fact]
	public void PlayerControl2BoostsTheMotorAndFires () {
		World.Load(1, 1);
		GameObject body = Rig(new Vector3(5, 1, -10));
		CharacterMotor motor = body.AddComponent<CharacterMotor>();
		body.AddComponent<CharacterController>();
		PlayerControl2 control = body.AddComponent<PlayerControl2>();
		control.minSpeed = 8;
		control.maxSpeed = 12;
		control.jumpAccel = 3;
		control.crossfire = new Texture2D(8, 8);
		Engine.Run(0.1f);
		World.Press("space");
		World.Press("space");
		// Two presses reach 12, the maxSpeed set above.
		Assert.Equal(12, motor.movement.maxForwardSpeed);
		Engine.SetAxis("Fire1", 1);
		Engine.Run(0.2f);
		Assert.Equal(149, body.GetComponent<UnitStatus>().Ammo[0]);
	}
}
