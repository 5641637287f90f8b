/*
 * Attaches to a game object but runs no code of its own.
 */
using UnityEngine;

public class RandomSoundClip : MonoBehaviour
{
	void Start()
	{
		
	}

	void Update()
	{
		
	}
}
