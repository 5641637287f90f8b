/// <summary>
/// The stump triggers act only in GameState_WaitingForInput.
/// </summary>
public enum	EGameState {
	GameState_WaitingForInput,		//Intro right after we reset the level 
	GameState_ReadingInput,			//We're reading swipe input
	GameState_BallInMotion,			//Ball in motion
	GameState_HitStumps,			//game complete
	GameState_MissedStumps,			//game failure
	GameState_Paused,
	GameState_QuitLevel				//User has paused and decided to quit
}
