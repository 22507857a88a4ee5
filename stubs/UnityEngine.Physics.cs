// Stand-in for the Unity engine's physics (UnityEngine.Rigidbody, Collider, Physics): bodies move by
// their velocity each fixed step; contacts come from the host (Engine.Touch), not from shapes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public bool freezeRotation;

		/// <summary>
		/// Velocity changes at once here. Unity gathers forces and applies them to the body at its
		/// next physics step.
		/// </summary>
		public void AddForce( Vector3 force, ForceMode mode = ForceMode.Force )
		{
			float dt = Time.fixedDeltaTime;
			switch( mode ) {
			case ForceMode.Force:			velocity += force * ( dt / mass ); break;
			case ForceMode.Acceleration:	velocity += force * dt; break;
			case ForceMode.Impulse:			velocity += force / mass; break;
			default:						velocity += force; break;
			}
		}

		/// <summary>
		/// The force falls off linearly to nothing at radius; upwardsModifier lowers the centre so
		/// bodies are thrown upwards too.
		/// </summary>
		public void AddExplosionForce( float force, Vector3 position, float radius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force )
		{
			Vector3 d = transform.position - position;
			if( 0 < radius && radius < d.magnitude ) return;
			Vector3 dir = ( transform.position - ( position - Vector3.up * upwardsModifier ) ).normalized;
			AddForce( dir * ( force * ( 0 < radius ? 1f - d.magnitude / radius : 1f ) ), mode );
		}
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider { }
	public class SphereCollider : Collider { }

	public class WheelCollider : Collider
	{
		public float motorTorque;
		public float radius = 0.5f;
	}

	public class Collision
	{
		public Collision( Collider other ) { collider = other; }
		public Collider collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics
	{
		internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

		public static void IgnoreCollision( Collider a, Collider b, bool ignore = true )
		{
			if( ignore ) { ignored.Add( ( a, b ) ); ignored.Add( ( b, a ) ); }
			else { ignored.Remove( ( a, b ) ); ignored.Remove( ( b, a ) ); }
		}

		public static bool GetIgnoreCollision( Collider a, Collider b ) { return ignored.Contains( ( a, b ) ); }

		/// <summary>
		/// Colliders are taken as points at their object's position.
		/// </summary>
		public static Collider[] OverlapSphere( Vector3 position, float radius )
		{
			return Engine.Active<Collider>().Where( c => c.enabled && ( c.transform.position - position ).magnitude <= radius ).ToArray();
		}

		internal static void Step( float dt )
		{
			foreach( GameObject go in Engine.objects.Where( g => g.activeInHierarchy ).ToList() ) {
				foreach( WheelCollider wheel in go.components.OfType<WheelCollider>() ) {
					Rigidbody body = go.GetComponent<Rigidbody>() ?? go.transform.parent?.GetComponent<Rigidbody>();
					if( wheel.enabled && wheel.motorTorque != 0 && body != null ) body.AddForce( body.transform.right * ( wheel.motorTorque / wheel.radius ) );
				}
				Rigidbody rb = go.rigidbody;
				// Bodies move by velocity alone: no gravity and no collision response, though a
				// Unity Rigidbody has both by default.
				if( rb != null ) rb.transform.position += rb.velocity * dt;
			}
		}
	}
}
