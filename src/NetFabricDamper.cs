using UnityEngine;

public class NetFabricDamper : MonoBehaviour
{
	public bool EnableDamp = true;
	
	void Start()
	{
		
	}

	void Update()
	{
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		// If impact damping is not required? exit.
		if(EnableDamp == false)
		{
			return;
		}
		
		GameObject go = other.gameObject;

		// Assumes every collider that enters carries a rigidbody.
		Vector3 incomingVelocity = go.rigidbody.velocity;
		float incomingVelocityMagnitute = incomingVelocity.magnitude;
		Vector3 directionNormalized = incomingVelocity.normalized;
		
		// Pushes against the motion with force 60 times the speed; e.g. speed 10 gives 600 against
		// travel.
		Vector3 negativeForce = directionNormalized * -incomingVelocityMagnitute * 60;
		
		go.rigidbody.AddForce(negativeForce);
		// The high drag stays on the ball after it leaves the net.
		go.rigidbody.drag = 4.0f;
		
		// This should zero the forward velocity drastically, with is virtually similar to hitting a fabric. The ball should continue downward thereafter.
	}
}
