// Stand-in for the Unity engine's 2D bodies and colliders: no simulation; a body moves by its velocity, contacts come from the host.
namespace UnityEngine {
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity;

		public Vector2 position => transform.position;

		// As one fixed step of the force on a unit mass.
		public void AddForce(Vector2 force) { velocity += force * Time.fixedDeltaTime; }
		public void AddTorque(float torque) { angularVelocity += torque * Time.fixedDeltaTime; }

		// No gravity or collisions (Character applies its own gravity): each fixed step only carries the body along its velocity and spin.
		void FixedUpdate() {
			transform.position += (Vector3)(velocity * Time.fixedDeltaTime);
			if (angularVelocity != 0) transform.Rotate(0, 0, angularVelocity * Time.fixedDeltaTime);
		}
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
	}

	// What the host hands to OnCollisionEnter2D / Exit2D: collider is the other object's, otherCollider the receiver's.
	public class Collision2D {
		public GameObject gameObject;
		public Collider2D collider, otherCollider;
	}
}
