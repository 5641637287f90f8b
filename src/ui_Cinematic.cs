using UnityEngine;

// Cinematic sequence component.
public class ui_Cinematic : MonoBehaviour {
    private GUITexture uiTex;
	public bool touchToSkip =  true;

    void Start() 
    {
    }

	/// <summary>
	/// Assumes the next scene exists in the build order right after this one.
	/// </summary>
	void LoadNextLevel()
	{
		// Load next level.
        Application.LoadLevel(Application.loadedLevel + 1);
		
        // Kill game object to not show default text.
        GameObject.Destroy(gameObject);
	}
	
    /// <summary>
    /// Runs on the first frame, so the cinematic is skipped straight away.
    /// </summary>
    void Update() 
    {
		LoadNextLevel();
    }
}
