using UnityEngine;

// IntroMovie player component.
public class IntroMovie : MonoBehaviour
{
	public bool flag = false;

	public GUIStyle labelStyle;
	
	/// <summary>
	/// Only Android plays the movie and advances; other platforms stay on this scene.
	/// </summary>
	void Start()
	{
		if( Application.platform == RuntimePlatform.Android )
		{
			// Streams the intro movie.
            iPhoneUtils.PlayMovie("stumpd_320x480_rev.mp4", Color.black, iPhoneMovieControlMode.CancelOnTouch, iPhoneMovieScalingMode.AspectFill);
			// Set before the level load so the flag reflects that the movie was started.
			flag = true;	
            // Blocks until the intro movie finishes.
            Application.LoadLevel(Application.loadedLevel + 1);
		}
	}
}
