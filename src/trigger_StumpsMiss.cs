/*
 * Calls levelMgr.OnMiss when an object carrying SwipeBall enters this trigger while the level is
 * in GameState_WaitingForInput. In the editor it can draw its collider bounds as a filled cube in
 * boundsColor.
 */
using UnityEngine;

public class trigger_StumpsMiss : MonoBehaviour {
	public bool		drawBounds;
	public Color	boundsColor;
	public LevelManager	levelMgr;

	void	OnDrawGizmos() {
		if(drawBounds == true) {
			Gizmos.color	= boundsColor;
			Bounds cBounds	= collider.bounds;
			Gizmos.DrawCube( cBounds.center, cBounds.size);		
		}
	}	
	
	void OnTriggerEnter ( Collider other ) {
		if(other.gameObject.GetComponent("SwipeBall")  != null) {
			if(levelMgr.gameState == EGameState.GameState_WaitingForInput) {
				levelMgr.OnMiss();
			}
		}
		
	}

	// Use this for initialization
	void	Start ()
	{
		boundsColor	= new Color ( 0.5f,0.5f,1.0f,0.5f );
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
