/*
 * Drives the game's scripts end to end through Scenes.Start and Scenes.Run, then checks the loaded
 * level, script fields, printed sounds and posts, and the last frame's draw list. Each test
 * captures console output, points PlayerPrefs at a fresh temporary file and resets the static
 * platform, input and debug state that scenes share. That shared static state is also why parallel
 * runs are turned off.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a scene through the example's scenes and feeds it the example's commands.
public class GameTests : IDisposable
{
	readonly StringWriter printed = new StringWriter();
	readonly TextWriter console = Console.Out;

	public GameTests()
	{
		Console.SetOut(printed);
		// A fresh file per test keeps saved best scores from leaking between tests; the setter
		// also drops the cached values.
		PlayerPrefs.path = Path.GetTempFileName();
		Application.platform = RuntimePlatform.LinuxPlayer;
		// Clears a press left over from the previous test, which would otherwise reach the first
		// frame.
		Input.phase = null;
		Scenes.debug = false;
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(PlayerPrefs.path);
	}

	static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Scenes.Run(command);
	}

	/// <summary>
	/// The draw list holds only the most recent frame's GUI and gizmo lines, since Frame clears it
	/// before OnGUI.
	/// </summary>
	static string drawn { get { return string.Join("\n", Engine.drawList); } }
	static LevelManager level { get { return Scenes.level; } }
	static GameObject ball { get { return level.ball_1; } }

	// A level whose spin is drawn between min and max.
	static void StartLevel(int index, float min, float max)
	{
		Scenes.Start(index);
		level.lp.spinRange_Minimum = min;
		level.lp.spinRange_Maximum = max;
		// One frame so that every component runs Start, which draws the spin and fills the level's
		// fields.
		Run("wait 0.02");
	}

	[Fact]
	public void Splash_LoadsTheIntroAfterItsDurationOrWhenHeld()
	{
		Scenes.Start(0);
		// 98 frames leave the splash up; three more, 2.02 s in all, load the intro at the end of a
		// frame.
		Run("wait 1.96");
		Assert.Equal(0, Application.loadedLevel);
		Run("wait 0.06");
		Assert.Equal(1, Application.loadedLevel);

		Scenes.Start(0);
		// On LinuxPlayer a held press reads as the mouse button held; on Android it reads as one
		// touch.
		Run("hold 10 10");
		Assert.Equal(1, Application.loadedLevel);

		Application.platform = RuntimePlatform.Android;
		Scenes.Start(0);
		Run("hold 10 10");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Splash_LoadsNextLevelNameOnlyWhenOverridden()
	{
		Scenes.Start(0);
		ui_SplashScreen splash = (ui_SplashScreen)Camera.main.gameObject.GetComponent("ui_SplashScreen");
		splash.nextLevelName = "level_Ranji";
		Run("hold 10 10");
		// level_Ranji is index 4 of the build list.
		Assert.Equal(4, Application.loadedLevel);

		Scenes.Start(0);
		splash = (ui_SplashScreen)Camera.main.gameObject.GetComponent("ui_SplashScreen");
		splash.nextLevelName = "level_Ranji";
		splash.overrideNextLevel = false;
		Run("hold 10 10");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Intro_MovesOnToTheFirstLevel_PlayingTheMovieOnAndroid()
	{
		Scenes.Start(1);
		Run("wait 0.02");
		Assert.Equal(2, Application.loadedLevel);
		Assert.DoesNotContain("movie", printed.ToString());

		Application.platform = RuntimePlatform.Android;
		Scenes.Start(1);
		Run("wait 0.02");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Contains("movie stumpd_320x480_rev.mp4", printed.ToString());
	}

	[Fact]
	public void LevelStart_NamesTheLevel_ReadsTheBestScore_HidesTemplates_DrawsTheSpin()
	{
		PlayerPrefs.SetInt("HighScore_Ranji", 7);
		string[] names = { "Galli", "Net Practice", "Ranji", "World Cup" };
		string[] keys = { "HighScore_Galli", "HighScore_NetPractice", "HighScore_Ranji", "HighScore_WorldCup" };
		for (int index = 2; index <= 5; index++)
		{
			StartLevel(index, 1, 2);
			Assert.Equal(names[index - 2], level.realLevelName);
			Assert.Equal(keys[index - 2], level.highScoreKeyName);
			// Only Ranji, index 4, has the saved score of 7; the other keys read as 0.
			Assert.Equal(index == 4 ? 7 : 0, level.bestScore);
			Assert.False(level.ball_2.active);
			Assert.False(level.stumps2.active);
			Assert.InRange(level.currentSpin, 1, 2);
			Assert.Equal(level.currentSpin, ((SwipeBall)ball.GetComponent("SwipeBall")).spin);
			Assert.Contains("hud_ArrowRight", drawn);
		}
		StartLevel(2, -2, -1);
		Assert.Contains("hud_ArrowLeft", drawn);
	}

	[Fact]
	public void Swipe_StartsOnTheBall_AndLaunchesItTurnedWithTheForceOfTheSpinsSide()
	{
		StartLevel(2, 1, 2);
		// The press is away from the ball's screen point, so nothing launches.
		Run("down 300 300", "up 300 300");
		Assert.False(ball.rigidbody.useGravity);
		Assert.Equal(0, ball.rigidbody.velocity.z);

		// Pressing at (160, 101), the ball's screen point, and releasing straight up gives angle
		// 0; positive spin uses vRightShootForce (-20, 0, 1000), and AddForce's 0.02 / mass 1
		// turns it into velocity (-0.4, 0, 20).
		Run("down 160 101", "up 160 300");
		Assert.True(ball.rigidbody.useGravity);
		Assert.Equal(0, ball.transform.eulerAngles.y, 3);
		Assert.Equal(-0.4f, ball.rigidbody.velocity.x, 3);
		Assert.Equal(20, ball.rigidbody.velocity.z, 3);

		StartLevel(2, -2, -1);
		// The release point's viewport offset from vBallOffsetVP (0.5, 0) is (0.3125, 0.625),
		// which is 26.57 degrees, halved by the compressor to 13.28; negative spin uses
		// vLeftShootForce, so x becomes 0.4 cos + 20 sin of that angle, about 4.98.
		Run("down 160 101", "hold 200 200", "up 260 300");
		Assert.Equal(13.28f, ball.transform.eulerAngles.y, 2);
		Assert.True(ball.rigidbody.velocity.x > 4);
	}

	[Fact]
	public void LaunchAngle_LessTheOffset_SignedBySide_AsTheOverlayShowsIt()
	{
		Scenes.debug = true;
		foreach (string side in new[] { "260 300", "60 300" })
		{
			StartLevel(2, 1, 2);
			level.lp.swipe_angle_subtraction_offset = 10;
			Run("down 160 101", "hold " + side);
			string overlay = drawn.Substring(drawn.IndexOf("Angle Compressed = ") + 19).Split('\n')[0];
			Run("up " + side);
			Assert.Equal(float.Parse(overlay), ball.transform.eulerAngles.y, 4);
			// With the offset, (26.57 - 10) * 0.5 gives 8.28; releasing left of the ball gives the
			// same unsigned angle, signed negative.
			Assert.Equal(side == "60 300" ? -8.28f : 8.28f, ball.transform.eulerAngles.y, 2);
		}
	}

	[Fact]
	public void Camera_FollowsTheBall_AndIsHandedEachFreshBall()
	{
		StartLevel(2, 1, 2);
		Transform cameraAt = Camera.main.transform;
		Run("down 160 101", "up 160 300", "wait 1");
		// After 50 frames the ball is ahead of the camera by 6 to 6.5 units.
		Assert.InRange(ball.transform.position.z - cameraAt.position.z, 6, 6.5f);
		// After the hit and its wait, one more frame brings the fresh ball and returns the camera
		// to its start.
		Run("enter stumps", "wait 2", "wait 0.02");
		Assert.Equal(ball, ((CameraFollowBall)cameraAt.gameObject.GetComponent("CameraFollowBall")).ballTarget);
		Assert.Equal("(0.00, 3.00, -10.00)", cameraAt.position.ToString());
	}

	[Fact]
	public void Spin_IsAppliedOnTheFirstBounceOnly()
	{
		StartLevel(2, 1, 2);
		Run("bounce pitch");
		// On the frame of a bounce, x velocity is spin * right_spinForce_x 5 * 0.02, e.g. 0.15 for
		// spin 1.5; the second bounce adds nothing.
		Assert.Equal(level.currentSpin * 5 * 0.02f, ball.rigidbody.velocity.x, 4);
		Run("bounce pitch");
		Assert.Equal(level.currentSpin * 5 * 0.02f, ball.rigidbody.velocity.x, 4);
	}

	[Fact]
	public void Hit_ScoresAndSavesTheBestOncePassed_ThenAFreshBallComes()
	{
		PlayerPrefs.SetInt("HighScore_Galli", 1);
		StartLevel(2, 1, 2);
		GameObject firstBall = ball;
		// A second hit on the same ball scores no more.
		Run("enter stumps", "enter stumps");
		Assert.Contains("sound soundStumpsHit\nsound soundCrowdCheer\n", printed.ToString());
		Assert.Equal(1, level.currentScore);
		Assert.Equal(1, level.bestScore);
		Assert.False(level.bestScoreIsThisSesson);

		// 1.96 s leaves the hit state; 0.04 s more, 2 s in all, brings the next ball.
		Run("wait 1.96");
		Assert.Equal(EGameState.GameState_HitStumps, level.gameState);
		Run("wait 0.04");
		Assert.Equal(EGameState.GameState_WaitingForInput, level.gameState);
		// The destroyed first ball tests false.
		Assert.False(firstBall);
		Assert.True(ball.active);
		Assert.True(level.stumps_1.active);
		Assert.Equal(level.currentSpin, ((SwipeBall)ball.GetComponent("SwipeBall")).spin);

		Run("wait 0.02", "enter stumps");
		Assert.Equal(2, level.bestScore);
		// Setting the path drops the cached values, so the next level reads the best score back
		// from the file Save wrote.
		PlayerPrefs.path = PlayerPrefs.path;
		StartLevel(2, 1, 2);
		Assert.Equal(2, level.bestScore);
	}

	[Fact]
	public void Miss_PlaysAMissClipAndResetsTheScore()
	{
		StartLevel(3, 1, 2);
		Run("enter stumps", "wait 2", "enter miss", "enter miss");
		Assert.Equal(0, level.currentScore);
		// Two misses on one ball print one clip, chosen from either name.
		Assert.Matches("sound miss_(Oh|Groan)\n$", printed.ToString());

		level.missSoundsList = new AudioClip[0];
		Run("wait 2", "enter miss");
		Assert.EndsWith("sound soundCrowdDisappointment\n", printed.ToString());
	}

	[Fact]
	public void Hud_DrawsScoreBestSpinArrowAndButtons()
	{
		StartLevel(2, -2, -1);
		Run("enter stumps");
		string hud = drawn;
		Assert.Contains("Score = 1", hud);
		Assert.Contains("Best  = 1", hud);
		Assert.Contains(" " + Mathf.Abs(level.currentSpin).ToString("##.##") + "\n", hud);
		Assert.Contains("hud_ArrowLeft", hud);
		Assert.Contains("button_PauseGame", hud);
		Assert.Contains("button_MuteAudioOn", hud);
	}

	[Fact]
	public void PauseMenu_ResumesSharesAndQuits()
	{
		StartLevel(2, 1, 2);
		// The pointer's y of 20 is GUI y 460, since GUI y runs down from the top; the later
		// presses at y 240, 330 and 140 are GUI y 240, 150 and 340.
		Run("down 20 20", "wait 0.02");
		Assert.False(ball.active);
		Assert.Contains("button_ResumeGame", drawn);
		Run("down 100 240");
		Assert.Contains("I just scored 0 in Galli level", printed.ToString());
		Assert.Contains("galli_thumb.png", printed.ToString());
		Run("down 100 330");
		Assert.True(ball.active);
		Assert.Equal(EGameState.GameState_WaitingForInput, level.gameState);

		Run("enter stumps", "wait 2", "enter miss", "down 20 20", "down 100 240");
		Assert.Contains("I just scored 1 in Galli level", printed.ToString());
		Run("down 100 140", "wait 0.02");
		// Quitting loads the main menu, index 6, at the end of the next frame.
		Assert.Equal(6, Application.loadedLevel);

		Application.platform = RuntimePlatform.Android;
		StartLevel(2, 1, 2);
		Run("key Escape", "wait 0.02");
		Assert.Equal(6, Application.loadedLevel);
	}

	[Fact]
	public void Mute_MutesAndUnmutesTheLevelAndTheCamera()
	{
		StartLevel(2, 1, 2);
		AudioSource cameraAudio = (AudioSource)Camera.main.gameObject.GetComponent("AudioSource");
		// Pointer (290, 20) is GUI point (290, 460).
		Run("down 290 20", "wait 0.02");
		Assert.True(level.sndSource.mute && cameraAudio.mute);
		Assert.Contains("button_MuteAudioOff", drawn);
		Run("down 290 20");
		Assert.False(level.sndSource.mute || cameraAudio.mute);
	}

	[Fact]
	public void Net_PushesAgainstTheBallsMotion_UnlessDampIsOff()
	{
		StartLevel(2, 1, 2);
		Run("down 160 101", "up 160 300", "enter net");
		Assert.True(ball.rigidbody.velocity.z < 0);
		Assert.Equal(4, ball.rigidbody.drag);

		StartLevel(2, 1, 2);
		((NetFabricDamper)Scenes.net.GetComponent("NetFabricDamper")).EnableDamp = false;
		Run("down 160 101", "up 160 300", "enter net");
		Assert.True(ball.rigidbody.velocity.z > 19);
		Assert.Equal(0, ball.rigidbody.drag);
	}

	[Fact]
	public void Debug_DrawsTheTriggersBoundsAndTheSwipeOverlay()
	{
		StartLevel(2, 1, 2);
		Assert.DoesNotContain("Cube", drawn);
		Assert.DoesNotContain("Angle", drawn);

		Scenes.debug = true;
		StartLevel(2, 1, 2);
		Run("down 200 300");
		Assert.Contains("WireCube (0.00, 0.50, 20.00) (0.30, 0.80, 0.10) RGBA(0.50, 0.50, 1.00, 0.50)", drawn);
		Assert.Contains("Cube (0.00, 1.00, 22.00) (10.00, 4.00, 1.00) RGBA(0.50, 0.50, 1.00, 0.50)", drawn);
		// 101.44 is 0.5 - 2 / (2 * 6 * 0.57735) of 480; MouseP is (200 / 320, 300 / 480), and its
		// offset from (0.5, 0) is (0.125, 0.625), which is 11.3099 degrees, halved to 5.6549.
		Assert.Contains("ball SP = (160.00, 101.44, 6.00)", drawn);
		Assert.Contains("MouseP = (0.62, 0.62, 0.00)", drawn);
		Assert.Contains("Angle Raw        = 11.3099", drawn);
		Assert.Contains("Angle Fixed = 11.3099", drawn);
		Assert.Contains("Angle Compressed = 5.6549", drawn);
	}

	[Fact]
	public void DrawFullScreenImage_CoversTheScreen_NullDrawsNothing()
	{
		Engine.drawList.Clear();
		// A null texture draws nothing.
		Utility.DrawFullScreenImage(null);
		Assert.Empty(Engine.drawList);
		Utility.DrawFullScreenImage(new Texture2D("splash"));
		Assert.Equal("DrawTexture (x:0, y:0, width:320, height:480) splash", drawn);
	}
}
