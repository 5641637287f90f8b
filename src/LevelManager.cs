/*
 * Runs one level's shot loop: it draws a random spin for the ball, counts consecutive stump hits
 * as the score, keeps a per-level best score in PlayerPrefs, and draws the HUD and pause menu with
 * immediate-mode GUI. OnHit and OnMiss, called from outside, set the state and reset a timer.
 * Update then waits timeToResetBall seconds and calls ResetObjects, which swaps in fresh clones of
 * inactive templates and draws a new spin. SetHighScoreKeyFromIndex must run before the best score
 * is loaded or saved, since it picks the key.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
	/// <summary>
	/// ball_1 and stumps_1 are the live objects, destroyed and replaced on each reset; ball_2 and
	/// stumps2 are kept inactive as templates to clone from.
	/// </summary>
	public GameObject ball_1;
    public GameObject ball_2;
	
    public GameObject stumps_1;
    public GameObject stumps2;
	
	public LevelPhysics lp;
	
	public float currentSpin;
	public float spinMinimum = -9.99f;
	public float spinMaximum =  9.99f;
	
	/// <summary>
	/// Only advanced while the state is HitStumps or MissedStumps.
	/// </summary>
	private float timeSinceHitMiss = 0.0f;
	public float timeToResetBall = 2.0f;
	
	public int currentScore;
	public int bestScore;
	
	/// <summary>
	/// Set once the best score is beaten in this scene; the share dialog then reports bestScore
	/// instead of currentScore.
	/// </summary>
	public bool bestScoreIsThisSesson;
	
	public EGameState gameState;
	/// <summary>
	/// State saved by the pause button and restored by the Resume button.
	/// </summary>
	public EGameState stateDuringPause;
	
	public GUIStyle box_Tweakers;
	public bool enableTweakers  = false;
	
	public GUISkin skin_Hud;
	
	public GUIStyle styleHudFontScore;
	public GUIStyle styleHudFontSpinText;
	
	public Texture2D hud_ArrowLeft;
	public Texture2D hud_ArrowRight;
	
	private Texture2D hud_CurrentArrow;
	
	
	public GUISkin skin_Pausemenu;
	
	
	public GUIStyle box_HUD_ScorePanel;
	public GUIStyle box_TweakerPanel;
	
	public GUIStyle button_PauseGame;
	public GUIStyle button_MuteAudioOn;
	public GUIStyle button_MuteAudioOff;
	
	public Texture2D texLoading;
	public Texture2D texPauseMenuBG;
	
	public GUIStyle button_ResumeGame;
	public GUIStyle button_RestartGame;
	public GUIStyle button_SubmitScore;
	public GUIStyle button_QuitLevel;

	public AudioSource sndSource;
	public AudioClip soundStumpsHit;
	public AudioClip soundCrowdCheer;
	
	public AudioClip soundCrowdDisappointment;
	public AudioClip[] missSoundsList;
	
	private bool isAudioOn = true;
	
	public float spinDisplayMultiplier = 1.0f;
	
	public int hudButtonSize = 60;
	
	public string realLevelName;
	public string highScoreKeyName;
	
	// Sets the high  score save value
	void SetHighScoreKeyFromIndex()
	{
		// The scene's build index picks the level; indexes other than 2 to 5 leave both names as
		// set in the inspector.
		int index = Application.loadedLevel;
		
		switch(index)
		{
			case 2:
				realLevelName = "Galli";
				highScoreKeyName = "HighScore_Galli";
				break;
			
			case 3:
				realLevelName = "Net Practice";
				highScoreKeyName = "HighScore_NetPractice";
				break;
			
			case 4:
				realLevelName = "Ranji";
				highScoreKeyName = "HighScore_Ranji";
				break;
			
			case 5:
				realLevelName = "World Cup";
				highScoreKeyName = "HighScore_WorldCup";
				break;
			
			default:
				break;
		}
		
	}
	
	void LoadHighScoreFromFile()
	{
		// A missing key gives 0, so a level never played starts with no best.
		if(PlayerPrefs.HasKey(highScoreKeyName))
		{
			bestScore = PlayerPrefs.GetInt(highScoreKeyName);
		}
		else
		{
			bestScore = 0;
		}
	}
	
	void SaveHighScoreToFile()
	{	
		PlayerPrefs.SetInt(highScoreKeyName,bestScore);
		PlayerPrefs.Save();
	}
	
	void LoadAudioEnabledFromFile()
	{
	}
	
	void Start()
	{
		gameState = EGameState.GameState_WaitingForInput;
		currentScore = 0;
		
        isAudioOn = true;
		
        bestScore = 0;
		
		SetHighScoreKeyFromIndex();
		LoadHighScoreFromFile();

		timeSinceHitMiss = 0.0f;
		
        // Templates are hidden so only the live ball and stumps are in play between resets.
        ball_2.active = false;
        stumps2.active = false;
		
        ComputeSpin();
	}

	void ComputeSpin()
	{
		// The range comes from LevelPhysics, not from spinMinimum and spinMaximum; with its
		// defaults the spin lies between -8 and 8.
		currentSpin = Random.Range(lp.spinRange_Minimum,lp.spinRange_Maximum);
			
		// The spin is pushed into the live ball's SwipeBall component when it has one.
		SwipeBall scriptSwipeBall =(SwipeBall)ball_1.GetComponent("SwipeBall");
		
        if (scriptSwipeBall)
        {
            scriptSwipeBall.spin = currentSpin;
        }
		
		// Zero spin shows the left arrow.
		if(currentSpin > 0)
		{
			hud_CurrentArrow = hud_ArrowRight;
		}
		else
		{
			hud_CurrentArrow = hud_ArrowLeft;
		}
	}
	
	public void OnHit()
	{
		// Play sounds
		if(soundStumpsHit)
		{
			sndSource.PlayOneShot(soundStumpsHit);			
		}
		
		if(soundCrowdCheer)
		{
			sndSource.PlayOneShot(soundCrowdCheer);			
		}
		
		// Increment score.
		currentScore++;
		
		// currentScore climbs by one per hit from 0, so it first exceeds bestScore when it equals
		// bestScore + 1, and incrementing bestScore keeps the two equal: best 4, fifth hit gives 5
		// and 5. Every hit that sets a new best is saved at once.
		if(currentScore > bestScore)
		{
			bestScore++;
			bestScoreIsThisSesson = true;
			
			SaveHighScoreToFile();
		}
	
		gameState = EGameState.GameState_HitStumps;
		timeSinceHitMiss = 0.0f;
	}
	
	public AudioClip GetRandomClip() 
	{
    	int size = missSoundsList.Length;
		
		// An empty list returns null, so OnMiss falls back to soundCrowdDisappointment.
		if(size == 0)
		{
			return null;
		}
		
    	// Random.Range with ints excludes the upper bound, so with 3 clips index is 0 to 2.
    	int index = Random.Range(0,size);
		
    	return missSoundsList[index];
	}
	
	public void OnMiss()
	{
		gameState = EGameState.GameState_MissedStumps;
		// A miss ends the streak.
		currentScore = 0;
		
        AudioClip randomAudioClip = GetRandomClip();
		if(randomAudioClip != null)
		{
			sndSource.PlayOneShot(randomAudioClip);
		}
		else
		{
			sndSource.PlayOneShot(soundCrowdDisappointment);	
		}
	
		timeSinceHitMiss = 0.0f;
	}
	
	public void ResetObjects()
	{
		// The old ball and stumps are removed and replaced by clones of the templates.
		Destroy(ball_1);
		Destroy(stumps_1);
		
		// Templates are activated while cloned so the clones start active, then hidden again.
		ball_2.active = true;
        stumps2.active = true;
		
		// The main camera's CameraFollowBall is pointed at the new clone, or it would keep
		// following the destroyed ball.
		ball_1  = (GameObject)Instantiate(ball_2);
		stumps_1  = (GameObject)Instantiate(stumps2);
		((CameraFollowBall)Camera.main.gameObject.GetComponent("CameraFollowBall")).ballTarget = ball_1;
		
		ball_2.active = false;
        stumps2.active = false;
		
        gameState = EGameState.GameState_WaitingForInput;
		
		// Each new shot gets a new spin.
		ComputeSpin();
	}
	
	void Update()
	{
		// Check for 'Back button', on Android
		if(  ( Application.platform == RuntimePlatform.Android)&& Input.GetKey(KeyCode.Escape) )
		{
			// The quit state is handled in OnGUI, which loads the main menu.
			gameState  =  EGameState.GameState_QuitLevel;
		}
		
		if (gameState == EGameState.GameState_HitStumps ||
            gameState == EGameState.GameState_MissedStumps)
        {
			timeSinceHitMiss = timeSinceHitMiss + Time.deltaTime;
			
			// With the default 2 seconds at about 60 frames a second, the reset comes near the
			// 120th frame after the hit or miss.
			if(timeSinceHitMiss >= timeToResetBall)
			{
				ResetObjects();
			}
		}

	}
	
	public void OnGUI()
	{
		if(gameState  == EGameState.GameState_QuitLevel)
		{
			// The quit state draws the loading screen for this pass, then requests the main menu
			// scene.
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texPauseMenuBG);
			GUI.DrawTexture(AutoRect(20,45,60,10),texLoading);
			Application.LoadLevel("ui_scene_MainMenu");
			return;
		}
		
		if(gameState == EGameState.GameState_Paused)
		{
			HUD_Pause_Menu();
		}
		else
		{
			DrawHUD();     
		}
	}
	
	void DrawHUD()
	{
		GUI.Box(AutoRect(15,0,70,12), string.Empty, box_HUD_ScorePanel);
		
		GUI.Label(AutoRect(0,2.5f,100,10),"Score = " + currentScore, styleHudFontScore);
		GUI.Label(AutoRect(0,6,100,10),"Best  = " + bestScore, styleHudFontScore);
		
		HUD_Button_PauseGame();
		HUD_Button_MuteSound();
		
		// The arrow shows the direction, so the label shows the size only: spin -3.456 with
		// multiplier 1 shows 3.46 beside the left arrow.
		float spinToShow = Mathf.Abs(currentSpin) * spinDisplayMultiplier;
		
		GUI.Label(AutoRect(40,62,20,10),string.Empty + spinToShow.ToString("##.##"), styleHudFontSpinText);
		GUI.DrawTexture(AutoRect(40,67,20,5),hud_CurrentArrow);
	}
	
	public Rect AutoRect(float x, float y, float width,float height)
	{
		// Arguments are percentages of the screen: on a 320x480 screen, AutoRect(20,45,60,10)
		// gives x 64, y 216, width 192, height 48.
		float pos_x		= x * (Screen.width * 0.01f);
		float pos_y		= y * (Screen.height * 0.01f);
		float pos_width = width  * (Screen.width * 0.01f);
		float pos_height= height * (Screen.height * 0.01f);
		
		return new Rect( pos_x, pos_y, pos_width, pos_height );
	}
	
	
	private void HUD_Pause_Menu()
	{
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texPauseMenuBG);
		if(GUI.Button(AutoRect(20,25,60,12),string.Empty,button_ResumeGame))
		{
			// Resume restores the state from before the pause and reactivates the ball that the
			// pause button hid.
			gameState = stateDuringPause;
			ball_1.active = true;
		}
		
		if(GUI.Button(AutoRect(20,45,60,12),string.Empty,button_SubmitScore))
		{
	    	int finalScore;
			
			// Shares the best score if it was set this session, else the current streak.
			if(bestScoreIsThisSesson)
			{
				finalScore = bestScore;
			}
			else
			{
				finalScore = currentScore;
			}
			
			string description = "Yaaayy.. I just scored " + finalScore + " in " + realLevelName + " level of Stumpd game on my Android";
			string link = "http://www.downloads.example/stumpd/android/download.php";
			string photoUrl;
			
			// Game play screenshots for the shared feed post
			if(Application.loadedLevel == 2)
			{
				photoUrl = "https://images.example/stumpd/galli_thumb.png";
				
			}
			else if(Application.loadedLevel == 3)
			{
				photoUrl = "https://images.example/stumpd/netPractice_thumb.png";
			}
			else 
			{
				photoUrl = "https://images.example/stumpd/ranji_thumb.png";
			}
			// The share dialog is built from the link, the level's thumbnail and the score
			// description.
			FacebookAndroid.init("YOUR_FACEBOOK_APP_ID");
			FacebookAndroid.showPostMessageDialogWithOptions(link, "stumpd Android market", photoUrl, description);
	    }
		if(GUI.Button(AutoRect(20,65,60,12),string.Empty,button_QuitLevel))
		{
			gameState  =  EGameState.GameState_QuitLevel;
		}
	}
	
	void HUD_Button_PauseGame()
	{
		if(GUI.Button(AutoRect(1,90,15,9),string.Empty,button_PauseGame))
		{
			// The current state is saved for Resume, and the ball is deactivated so it stops while
			// the menu shows.
			stateDuringPause = gameState;
			gameState = EGameState.GameState_Paused;
			ball_1.active = false;
		}		
	}
	
	void HUD_Button_MuteSound()
	{
		// Only one of the two buttons is drawn per frame, its style following isAudioOn; each
		// press toggles both this level's sound source and any AudioSource on the main camera.
		if (isAudioOn)
		{
			if (GUI.Button(AutoRect(84,90,15,9),string.Empty, button_MuteAudioOn))
			{
				isAudioOn=false;
				sndSource.mute = true;
				
				Camera cam = Camera.main;
				
				AudioSource camAudio = (AudioSource)cam.gameObject.GetComponent("AudioSource");
				
				if (camAudio!=null)
				{
					camAudio.mute  = true;
				}
				
			}
		}
		else
		{
			if (GUI.Button(AutoRect(84,90,15,9),string.Empty ,button_MuteAudioOff))
			{
				isAudioOn=true;
				sndSource.mute = false;
				
				Camera cam = Camera.main;
				
				AudioSource camAudio = (AudioSource)cam.gameObject.GetComponent("AudioSource");
				
				if (camAudio!=null)
				{
					camAudio.mute = false;
				}
				
			}
		}		
	}
	
}
