/*
 * Keeps the camera at the offset from the ball it had at start, while following is enabled.
 */
using UnityEngine;

public class CameraFollowBall : MonoBehaviour
{
	public GameObject ballTarget;
	public Vector3 vInitialDistance;
	public bool bEnableFollow = true;
	
	void Start()
	{
		vInitialDistance = ballTarget.transform.position - transform.position;
	}
	
	void Update()
	{
		if (bEnableFollow)
		{
			transform.position = ballTarget.transform.position - vInitialDistance;
		}
	}
}
