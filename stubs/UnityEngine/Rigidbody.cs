// Stand-in for Unity (UnityEngine): Rigidbody, moved by Physics.Step (gravity and velocity, no collision response).
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public bool isKinematic = false;
		public float mass = 1f;

		Vector3 mForce, mTorque;	// accumulated ForceMode.Force, applied over the next step
		bool mSleep;

		public void AddForce( Vector3 force, ForceMode mode = 0 )
		{
			if( mode == ForceMode.Impulse ) { velocity += force / mass; } else { mForce += force; }
			mSleep = false;
		}

		public void AddTorque( Vector3 torque, ForceMode mode = 0 )
		{
			if( mode == ForceMode.Impulse ) { angularVelocity += torque / mass; } else { mTorque += torque; }
			mSleep = false;
		}

		// Pushes away from the explosion point lowered by upwardsModifier; the force falls off linearly to 0 at radius.
		public void AddExplosionForce( float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = 0 )
		{
			Collider c = GetComponent<Collider>();
			Vector3 p = c != null && c.enabled ? Collider.Closest( c.GetShape(), explosionPosition ) : transform.position;
			float d = ( p - explosionPosition ).magnitude;
			if( explosionRadius > 0f && d > explosionRadius ) { return; }
			Vector3 dir = ( transform.position - ( explosionPosition - Vector3.up * upwardsModifier ) ).normalized;
			float f = explosionRadius > 0f ? explosionForce * ( 1f - d / explosionRadius ) : explosionForce;
			AddForce( dir * f, mode );
		}

		public bool IsSleeping() { return mSleep; }

		public void WakeUp() { mSleep = false; }

		internal void Step( float dt )
		{
			if( isKinematic || mSleep || dt <= 0f ) { return; }
			velocity += mForce / mass * dt;
			angularVelocity += mTorque / mass * dt;
			mForce = mTorque = Vector3.zero;
			if( useGravity ) { velocity += Physics.gravity * dt; }
			if( angularVelocity.magnitude > 7f ) { angularVelocity = angularVelocity.normalized * 7f; }	// Unity's default maxAngularVelocity
			// a body at rest with nothing pulling it falls asleep
			if( velocity.magnitude < 1e-3f && angularVelocity.magnitude < 1e-3f && !useGravity ) { mSleep = true; return; }
			Transform t = transform;
			t.position += velocity * dt;
			t.rotation = Quaternion.Euler( angularVelocity * ( dt * Mathf.Rad2Deg ) ) * t.rotation;
		}
	}
}
