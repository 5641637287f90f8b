/*
 * Holds per-level tuning values set in the inspector; LevelManager.ComputeSpin draws each shot's
 * spin between spinRange_Minimum and spinRange_Maximum.
 */
using UnityEngine;

public class LevelPhysics : MonoBehaviour
{
	public float spin_display_multiplier;
	
    public float swipe_angle_subtraction_offset;
    public float swipe_angle_compressor;
	
    public Vector3 vLeftShootForce;
    public Vector3 vRightShootForce;
	
	public float left_spinForce_x;
    public float left_spinForce_y;
    public float left_spinForce_z;
	
	public float right_spinForce_x;
    public float right_spinForce_y;
    public float right_spinForce_z;
	
	public float spinRange_Minimum = -8;
	public float spinRange_Maximum =  8;
	
	void Start()
	{
		
	}
	
	void Update()
	{
		
	}
}
