/*
 * Turns a tap-and-release on the ball into a launch. Update opens a swipe only when the tap's ray
 * hits a rigidbody. On release, LaunchBall stores the end point, turns gravity on, turns the ball
 * by the angle from CalculateLaunchAngle and pushes it with one of two forces from lp, chosen by
 * the sign of spin. The first contact with an object tagged "Pitch" adds a spin force scaled by
 * spin. isSwiping and swipeEnded carry the swipe state from frame to frame.
 */
using UnityEngine;

public class SwipeBall : MonoBehaviour {
	/// <summary>
	/// Holds every tuning value used here: the angle offset and compressor, the two launch forces
	/// and the spin components for each side.
	/// </summary>
	public LevelPhysics	lp;
	public bool			isSwiping;
	public bool			swipeEnded;
	/// <summary>
	/// A viewport-space origin that is taken away from both the ball and the release point before
	/// the angle between them is measured.
	/// </summary>
	public Vector2		vBallOffsetVP;

	public float		minimumFingerDisplacementVP = 0.1f;
	Vector2				vSwipeBegin;
	Vector2				vSwipeEnd;
	public int			bounceCount;
	/// <summary>
	/// A positive value picks the right-hand force and spin components, and zero or a negative
	/// value picks the left. The value also scales the spin force.
	/// </summary>
	public float		spin;
	public bool			bDrawDebug;

	// Use this for initialization
	void Start ()
	{
		isSwiping	= false;
		swipeEnded	= false;
		// The ball rests until LaunchBall turns gravity on.
		rigidbody.useGravity = false;
	}
	
	public float	CalculateLaunchAngle()
	{
		Camera	cam	= Camera.main;

		Vector3	v1	= cam.WorldToViewportPoint(transform.position);
		Vector3	v2	= cam.ScreenToViewportPoint(vSwipeEnd);
	
		Vector2	A	= new Vector2(v1.x - vBallOffsetVP.x,v1.y - vBallOffsetVP.y);
		Vector2	B	= new Vector2(v2.x - vBallOffsetVP.x,v2.y - vBallOffsetVP.y);
		// Vector2.Angle is unsigned and lies in 0 to 180, so the side of the release has to be
		// restored afterwards.
		float	AngleRaw	= Vector2.Angle(A,B); 
		float	Theta	= AngleRaw - lp.swipe_angle_subtraction_offset;
		if(B.x < 0)
			Theta	= 0.0f - Theta;

		// Example: a raw angle of 30, an offset of 10, the end on the left and a compressor of 0.5
		// give -10 degrees of yaw.
		Theta *= lp.swipe_angle_compressor;
		return Theta;
	}

	void LaunchBall() {
		swipeEnded					= true;
		isSwiping					= false;
		// This has to be stored before CalculateLaunchAngle runs, because that method reads
		// vSwipeEnd.
		vSwipeEnd					= GetTapPos();			
		rigidbody.useGravity		= true;
			
		float	Theta	= CalculateLaunchAngle();
		// The ball is rotated before the push because AddRelativeForce works in the ball's local
		// frame, so the push follows the swipe angle.
		transform.Rotate( new Vector3(0.0f,Theta,0.0f) );	//turn the ball

		if(spin > 0)
			rigidbody.AddRelativeForce( lp.vRightShootForce); 		
		else 
			rigidbody.AddRelativeForce( lp.vLeftShootForce);		
	}


	void	ApplySpin() {
		Vector3	spinForce;
		if(spin > 0) {
			spinForce.x	= lp.right_spinForce_x;
			spinForce.y	= lp.right_spinForce_y;
			spinForce.z	= lp.right_spinForce_z;
		}else {
			spinForce.x	= lp.left_spinForce_x;
			spinForce.y	= lp.left_spinForce_y;
			spinForce.z	= lp.left_spinForce_z;
		}
		// Example: a spin of 0.5 with right components (2,0,4) gives (1,0,2).
		spinForce	*= spin;
		rigidbody.AddRelativeForce( spinForce);
	}


	bool CheckTapDown() {
		// On Android and iPhone only the first touch is checked. Other platforms use the left
		// mouse button.
		if(Application.platform == RuntimePlatform.Android || Application.platform ==   RuntimePlatform.IPhonePlayer ) { 
			if(Input.touchCount  > 0 ) {
       			 if( Input.GetTouch(0).phase == TouchPhase.Began) {
         			return true;
       			}
      		}
     		return false;
		}else {
			return( Input.GetMouseButtonDown(0) );
		}
	}
	
	bool CheckTapUp() {
		if(Application.platform == RuntimePlatform.Android || Application.platform ==   RuntimePlatform.IPhonePlayer ) {  
			if(Input.touchCount  > 0 ) {
       			 if( Input.GetTouch(0).phase == TouchPhase.Ended) {
         			return true;
       			}
      		}
     		return false;
		}else {
			return( Input.GetMouseButtonUp(0) );
		}
	}
	
	Vector2 GetTapPos() {
		// Only Android reads the touch position. Every other platform, iPhone included, uses
		// Input.mousePosition.
		if(Application.platform == RuntimePlatform.Android ) {  
			return( Input.GetTouch(0).position);
		}else {
			return( Input.mousePosition);
		}
	}


	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.tag == "Pitch") {
			bounceCount++;
			// Only the first contact with the pitch applies spin. Later bounces just raise the
			// count.
			if(bounceCount == 1)
				ApplySpin();
		}
	}



	void	OnGUI() {
		if(bDrawDebug) {
				Camera	cam	= Camera.main;
				Vector3	v1	= cam.WorldToScreenPoint(transform.position);
				Vector3	v2	= cam.WorldToViewportPoint(transform.position);
				Vector3	v3	= cam.ScreenToViewportPoint(Input.mousePosition);
				GUI.Label( new Rect(10,320,200,40), "Before Offset");
				GUI.Label( new Rect(10,340,200,40), "ball SP = " + v1.ToString());
				GUI.Label( new Rect(10,360,200,40), "ball VP = " + v2.ToString());
				GUI.Label( new Rect(10,380,200,40), "MouseP = " + v3.ToString());
				
				// The same maths as CalculateLaunchAngle, but with the live mouse position in
				// place of vSwipeEnd.
				v2.x	= v2.x - vBallOffsetVP.x;
				v2.y	= v2.y - vBallOffsetVP.y;
				
				v3.x	= v3.x - vBallOffsetVP.x;
				v3.y	= v3.y - vBallOffsetVP.y;
				
				Vector2	A	= new Vector2(v2.x,v2.y);
				Vector2	B	= new Vector2(v3.x,v3.y);
				
				float	AngleRaw	= Vector2.Angle(A,B); 
				float	Theta	= AngleRaw - lp.swipe_angle_subtraction_offset;
				if(v3.x < 0)
					Theta	= 0.0f - Theta;
				
				GUI.Label( new Rect(10,420,200,40), "After offset");
				GUI.Label( new Rect(10,440,200,40), "ball Center VP =" + v2.ToString());
				GUI.Label( new Rect(10,460,200,40), "mouse Pos   VP =" + v3.ToString());
				GUI.Label( new Rect(10,490,200,40), "Angle Raw        = " + AngleRaw);
				GUI.Label( new Rect(10,510,200,40), "Angle Fixed = " + Theta);
				float	ccompressedAngle = Theta * lp.swipe_angle_compressor;
				GUI.Label( new Rect(10,530,200,40), "Angle Compressed = " + ccompressedAngle);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if(CheckTapDown() ) {
			if( isSwiping == false) {
				Camera	cam		= Camera.main;
				RaycastHit	 hit;
				// The ray reaches 300 units. A miss, or a hit with no rigidbody, returns early,
				// which also skips the tap-up check for that frame.
				if(Physics.Raycast( cam.ScreenPointToRay( GetTapPos())  , out hit, 300)) {		 	//physx rayhit
			  		if(hit.rigidbody == null) {
						return;
					}
			  	}else {
					return;
				}
				isSwiping		= true;
				vSwipeBegin	= GetTapPos();

			}
		}

		if(CheckTapUp()) {
			// A release with no swipe open does nothing. LaunchBall clears isSwiping, so a later
			// tap can open a new swipe.
			if(isSwiping == true) {
				LaunchBall();
			}
		}
	
	}
	
	Camera	FindCamera() {
	 	return Camera.main;
	}
}
