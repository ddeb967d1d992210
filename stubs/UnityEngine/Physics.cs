// A plain stand-in for the Unity engine, so that the game's scripts build and run here; it is not the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum ForceMode {
		Force,
		Impulse,
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = Vector3.Normalize(direction);
		}
	}

	public struct RaycastHit {
		public Vector3 point, normal;
		public float distance;
		public Collider collider;

		public Transform transform {
			get { return collider ? collider.transform : null; }
		}

		public Rigidbody rigidbody {
			get { return collider ? collider.rigidbody : null; }
		}
	}

	public class Collision {
	}

	public class ControllerColliderHit {
		public Vector3 normal;
	}

	/// <summary>
	/// An axis-aligned box of the given size around its object's position.
	/// </summary>
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 size = Vector3.one;
	}

	public class CharacterController : Collider {
		public bool isGrounded { get; private set; }

		/// <summary>
		/// Moves as far as the move is free and slides along what blocks it, which sends
		/// OnControllerColliderHit to the mover for each face that blocked it.
		/// </summary>
		public void Move (Vector3 motion) {
			var hits = Physics.MoveBox(this, motion);
			isGrounded = hits.Any(h => h.normal.y > 0);
			foreach (var hit in hits) {
				Engine.SendAll(gameObject, "OnControllerColliderHit", new ControllerColliderHit { normal = hit.normal });
			}
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true;

		public void AddForce (Vector3 force, ForceMode mode = ForceMode.Force) {
			velocity += force / mass * (mode == ForceMode.Force ? Time.fixedDeltaTime : 1);
		}

		public void AddForceAtPosition (Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) {
			AddForce(force, mode);
		}

		/// <summary>
		/// Pushes away from the explosion, less with distance and not at all past the radius; the
		/// centre is lowered by upwardsModifier, which lifts the push.
		/// </summary>
		public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode = ForceMode.Force) {
			float dist = Vector3.Distance(transform.position, explosionPosition);
			if (dist <= explosionRadius) {
				Vector3 centre = explosionPosition - Vector3.up * upwardsModifier;
				AddForce(Vector3.Normalize(transform.position - centre) * explosionForce * (1 - dist / explosionRadius), mode);
			}
		}
	}

	public static class Physics {
		const int DefaultRaycastLayers = ~(1 << 2);
		const float gravity = 9.81f;
		const float skin = 0.001f;
		internal static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		public static void IgnoreCollision (Collider a, Collider b) {
			ignored.Add((a, b));
			ignored.Add((b, a));
		}

		static IEnumerable<Collider> Colliders () {
			return Object.FindObjectsOfType<Collider>().Where(c => c.enabled);
		}

		static bool Overlap (Collider a, Vector3 at, Collider b, float margin = 0) {
			Vector3 d = at - b.transform.position;
			Vector3 reach = (a.size + b.size) / 2;
			return Math.Abs(d.x) < reach.x + margin && Math.Abs(d.y) < reach.y + margin && Math.Abs(d.z) < reach.z + margin;
		}

		static IEnumerable<Collider> Solids (Collider mover) {
			return Colliders().Where(o => o != mover && !o.isTrigger && !ignored.Contains((mover, o)));
		}

		static float[] Axes (Vector3 v) {
			return new float[] { v.x, v.y, v.z };
		}

		static Vector3 Axis (int i, float length) {
			return new Vector3(i == 0 ? length : 0, i == 1 ? length : 0, i == 2 ? length : 0);
		}

		/// <summary>
		/// Moves a collider's object along x, then y, then z, each as far as it is free of the solid
		/// colliders that it does not already overlap, and stops a skin short of the nearest one;
		/// returns each blocker with the normal of the face that stopped the move.
		/// </summary>
		internal static List<(Collider blocker, Vector3 normal)> MoveBox (Collider mover, Vector3 motion) {
			Vector3 start = mover.transform.position;
			var others = Solids(mover).Where(o => !Overlap(mover, start, o)).Select(o => (o, Axes(o.transform.position), Axes((mover.size + o.size) / 2))).ToList();
			var hits = new List<(Collider, Vector3)>();
			float[] at = Axes(start), move = Axes(motion);
			for (int i = 0; i < 3; i++) {
				float end = at[i] + move[i];
				Collider blocker = null;
				foreach (var (o, p, reach) in others) {
					bool meets = move[i] * (p[i] - at[i]) > 0 && Math.Min(at[i], end) < p[i] + reach[i] && Math.Max(at[i], end) > p[i] - reach[i];
					for (int j = 0; j < 3; j++) {
						meets &= j == i || Math.Abs(at[j] - p[j]) < reach[j];
					}
					if (meets) {
						end = p[i] - Math.Sign(move[i]) * (reach[i] + skin);
						blocker = o;
					}
				}
				at[i] = end;
				if (blocker) {
					hits.Add((blocker, Axis(i, -Math.Sign(move[i]))));
				}
			}
			mover.transform.position = new Vector3(at[0], at[1], at[2]);
			return hits;
		}

		/// <summary>
		/// Pushes a body out of each solid collider that it overlaps, the shortest way.
		/// </summary>
		static void PushOut (Collider own) {
			foreach (Collider o in Solids(own).Where(c => Overlap(own, own.transform.position, c))) {
				float[] d = Axes(own.transform.position - o.transform.position), reach = Axes((own.size + o.size) / 2);
				float[] depth = { reach[0] - Math.Abs(d[0]), reach[1] - Math.Abs(d[1]), reach[2] - Math.Abs(d[2]) };
				int i = Array.IndexOf(depth, depth.Min());
				own.transform.position += Axis(i, Mathf.Sign(d[i]) * (depth[i] + skin));
			}
		}

		/// <summary>
		/// One physics step: rigidbodies move by their velocity and send OnCollisionEnter on first
		/// contact; triggers send OnTriggerStay while they overlap a body or a character.
		/// </summary>
		internal static void Step () {
			float dt = Time.deltaTime;
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) {
				if (!body) {
					continue;
				}
				if (body.useGravity) {
					body.velocity.y -= gravity * dt;
				}
				Collider own = body.collider;
				if (!own || !own.enabled) {
					body.transform.position += body.velocity * dt;
					continue;
				}
				PushOut(own);
				foreach (var (blocker, normal) in MoveBox(own, body.velocity * dt)) {
					body.velocity -= normal * Vector3.Dot(body.velocity, normal);
					if (contacts.Add((own, blocker))) {
						Engine.SendAll(own.gameObject, "OnCollisionEnter", new Collision());
						Engine.SendAll(blocker.gameObject, "OnCollisionEnter", new Collision());
					}
				}
			}
			contacts.RemoveWhere(c => !c.Item1 || !c.Item2 || !Overlap(c.Item1, c.Item1.transform.position, c.Item2, 0.05f));
			List<Collider> all = Colliders().ToList();
			foreach (Collider trigger in all.Where(c => c.isTrigger)) {
				foreach (Collider other in all) {
					if (other != trigger && (other.rigidbody || other is CharacterController) && trigger && other && Overlap(trigger, trigger.transform.position, other)) {
						Engine.SendAll(trigger.gameObject, "OnTriggerStay", other);
						Engine.SendAll(other.gameObject, "OnTriggerStay", trigger);
					}
				}
			}
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius) {
			return Colliders().Where(c => {
				Vector3 p = c.transform.position, half = c.size / 2;
				Vector3 nearest = new Vector3(Math.Clamp(position.x, p.x - half.x, p.x + half.x), Math.Clamp(position.y, p.y - half.y, p.y + half.y), Math.Clamp(position.z, p.z - half.z, p.z + half.z));
				return Vector3.Distance(nearest, position) <= radius;
			}).ToArray();
		}

		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in Colliders()) {
				if (c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0) {
					continue;
				}
				if (Hit(ray, c, out float t, out Vector3 normal) && t <= distance && (!found || t < hitInfo.distance)) {
					found = true;
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, normal = normal, distance = t, collider = c };
				}
			}
			return found;
		}

		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance) {
			return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers);
		}

		public static bool Raycast (Ray ray, float distance, int layerMask) {
			return Raycast(ray, out RaycastHit hitInfo, distance, layerMask);
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, float distance, int layerMask) {
			return Raycast(new Ray(origin, direction), out RaycastHit hitInfo, distance, layerMask);
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) {
			return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask);
		}

		/// <summary>
		/// Where a ray enters a box, by the slab method; a box that holds the ray's start is not hit.
		/// </summary>
		static bool Hit (Ray ray, Collider c, out float enter, out Vector3 normal) {
			float[] o = Axes(ray.origin), d = Axes(ray.direction), centre = Axes(c.transform.position), half = Axes(c.size / 2);
			enter = float.NegativeInfinity;
			float exit = float.PositiveInfinity;
			int axis = -1;
			normal = Vector3.zero;
			for (int i = 0; i < 3; i++) {
				float low = centre[i] - half[i] - o[i], high = centre[i] + half[i] - o[i];
				if (d[i] == 0) {
					if (low > 0 || high < 0) {
						return false;
					}
					continue;
				}
				float t1 = Math.Min(low / d[i], high / d[i]), t2 = Math.Max(low / d[i], high / d[i]);
				if (t1 > enter) {
					enter = t1;
					axis = i;
				}
				exit = Math.Min(exit, t2);
			}
			if (axis < 0 || enter < 0 || enter > exit) {
				return false;
			}
			normal = Axis(axis, -Math.Sign(d[axis]));
			return true;
		}
	}
}
