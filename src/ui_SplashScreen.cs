using UnityEngine;

// Prerequisities:
// 	Add ui_SplashScreen to a game object. It should probably be the main camera.

public class ui_SplashScreen : MonoBehaviour 
{

	public Texture2D texSplashImage;
	
	public bool enableSplashImage = true;
	public bool enableCinematic = true;
	public float splashDurationSeconds = 2.0f;
	public bool touchToSkip =  true;
	
	// Keeps track of time since launch.
	float timeSinceLaunch;
	
	// Screen size defaults; replaced by the actual screen size on start.
	float screenWidth = 320;
	float screenHeight = 480;
	
	public bool exitWhenDone;
	
	public bool overrideNextLevel;
	public string nextLevelName;

	/// <summary>
	/// Captures screen size once; a later resolution change will not resize the splash.
	/// </summary>
	void Start()
	{
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		timeSinceLaunch = 0.0f;		
	}
	
	void OnGUI()
	{
		// Show Splash image.
		if(texSplashImage != null && enableSplashImage)
		{
			GUI.DrawTexture(new Rect(0, 0, screenWidth, screenHeight), texSplashImage);			
		}
	}
	
	/// <summary>
	/// Loads nextLevelName when overrideNextLevel is set, else the scene after this one in build order.
	/// </summary>
	void OnSplashEnd() 
	{
        // Load next level.
        if (overrideNextLevel)
            Application.LoadLevel(nextLevelName);
        else
            Application.LoadLevel(Application.loadedLevel + 1);
		
        // Kill game object to not show default text.
        GameObject.Destroy(gameObject);
    }
	
	/// <summary>
	/// Time and touch checks can both fire in one frame, calling OnSplashEnd twice.
	/// </summary>
	void Update()
	{
		timeSinceLaunch += Time.deltaTime;
		
		if(timeSinceLaunch >= splashDurationSeconds)
		{
			OnSplashEnd();
		}
		
		if(touchToSkip)
		{
			if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{						
			    // One finger or more skips.
			    if (Input.touchCount > 0)
			    {
					OnSplashEnd();
			    }
			}
			else
			{
				// On desktop, holding the left mouse button skips.
				if (Input.GetMouseButton(0))
				{
					OnSplashEnd();
				}			
			}
		}
		
	}
}
