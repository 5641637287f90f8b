/*
 * Builds each scene of the build list through the engine's builder hook and drives frames from
 * one-line text commands. Start hands Engine the build list and Build, then loads the first scene;
 * every later load calls Build again, which makes the objects, wires their references and fills
 * art fields through Art. Run turns a command into input state or a contact callback and runs one
 * frame or more. The static level, miss, net and pitch fields keep the current level's objects for
 * Run, Show and the tests.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

// What the game's scene files would hold: the build list and each scene's objects, fields and
// references; and the commands that feed the frames and the input.
public static class Scenes
{
	/// <summary>
	/// The order gives each scene its index: Build makes the splash at 0, the intro at 1, a playing
	/// level at 2 to 5, and nothing at 6, so the main menu loads as an empty scene.
	/// </summary>
	public static readonly string[] buildList = { "ui_scene_Splash", "ui_scene_Intro", "level_Galli", "level_NetPractice", "level_Ranji", "level_WorldCup", "ui_scene_MainMenu" };
	public static bool debug;
	public static LevelManager level;
	public static GameObject miss;
	public static GameObject net;
	public static GameObject pitch;

	public static void Start(int first)
	{
		// Both hooks must be set before Load, which prints the scene's name from buildList and
		// then calls builder.
		Engine.buildList = buildList;
		Engine.builder = Build;
		Engine.Load(first);
	}

	static void Build(int index)
	{
		// Cleared first so that outside a level Run refuses enter and bounce and Show stops after
		// the draw list, instead of reaching the previous level's objects.
		level = null;
		if (index == 0)
		{
			GameObject splashCamera = new GameObject("Main Camera");
			splashCamera.AddComponent<Camera>();
			ui_SplashScreen splash = Art(splashCamera.AddComponent<ui_SplashScreen>());
			// Application.LoadLevel turns nextLevelName into an index by its place in buildList;
			// the tests check that without the override the splash goes to index 1 instead.
			splash.overrideNextLevel = true;
			splash.nextLevelName = "ui_scene_Intro";
		}
		else if (index == 1)
		{
			GameObject intro = new GameObject("intro");
			Art(intro.AddComponent<IntroMovie>());
			intro.AddComponent<ui_Cinematic>();
		}
		else if (index <= 5)
			BuildLevel();
	}

	static void BuildLevel()
	{
		GameObject mainCamera = new GameObject("Main Camera");
		// The camera looks along +z from here, so the ball at (0, 1, -4) is 6 units ahead and
		// lands on screen point (160, 101.44) of the 320 by 480 screen.
		mainCamera.transform.position = new Vector3(0, 3, -10);
		mainCamera.AddComponent<Camera>();
		CameraFollowBall follow = mainCamera.AddComponent<CameraFollowBall>();
		mainCamera.AddComponent<AudioSource>();

		GameObject levelObject = new GameObject("level");
		LevelPhysics lp = levelObject.AddComponent<LevelPhysics>();
		lp.swipe_angle_compressor = 0.5f;
		lp.vRightShootForce = new Vector3(-20, 0, 1000);
		lp.vLeftShootForce = new Vector3(20, 0, 1000);
		lp.right_spinForce_x = 5;
		lp.left_spinForce_x = 5;
		level = Art(levelObject.AddComponent<LevelManager>());
		level.lp = lp;
		level.sndSource = levelObject.AddComponent<AudioSource>();
		// Set by hand because Art fills only single AudioClip fields, not arrays.
		level.missSoundsList = new AudioClip[] { new AudioClip("miss_Oh"), new AudioClip("miss_Groan") };

		GameObject ball = Box("ball", new Vector3(0, 1, -4), new Vector3(0.5f, 0.5f, 0.5f));
		ball.AddComponent<Rigidbody>();
		SwipeBall swipe = ball.AddComponent<SwipeBall>();
		swipe.lp = lp;
		swipe.vBallOffsetVP = new Vector2(0.5f, 0);
		swipe.bDrawDebug = debug;
		follow.ballTarget = level.ball_1 = ball;
		// Template copies are switched off, so Frame skips their Start and Update, and Camera.main
		// and Raycast pass over them.
		level.ball_2 = Template(ball);

		GameObject stumps = Box("stumps", new Vector3(0, 0.5f, 20), new Vector3(0.3f, 0.8f, 0.1f));
		trigger_Stumps_hit hit = stumps.AddComponent<trigger_Stumps_hit>();
		hit.levelMgr = level;
		hit.drawBounds = debug;
		level.stumps_1 = stumps;
		level.stumps2 = Template(stumps);

		// Triggers fire only through Run's enter command, since the frame loop checks no overlaps.
		miss = Box("miss", new Vector3(0, 1, 22), new Vector3(10, 4, 1));
		trigger_StumpsMiss missed = miss.AddComponent<trigger_StumpsMiss>();
		missed.levelMgr = level;
		missed.drawBounds = debug;
		net = Box("net", new Vector3(0, 2, 25), new Vector3(20, 6, 1));
		net.AddComponent<NetFabricDamper>();
		pitch = Box("pitch", new Vector3(0, -0.5f, 10), new Vector3(4, 1, 30));
		pitch.tag = "Pitch";
	}

	static GameObject Box(string name, Vector3 position, Vector3 size)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		// Bounds are centred on the position, so the stumps span y 0.1 to 0.9.
		go.AddComponent<Collider>().size = size;
		return go;
	}

	static GameObject Template(GameObject original)
	{
		// Instantiate also adds the copy to Engine.objects and clones each component with started
		// cleared, so the copy runs Start once it is switched on.
		GameObject copy = (GameObject)UnityEngine.Object.Instantiate(original);
		copy.active = false;
		return copy;
	}

	// Blank art named after each texture, style and clip field.
	static T Art<T>(T script)
	{
		// Public instance fields of the static type T only; a field such as soundStumpsHit gets a
		// clip named soundStumpsHit, and fields of other types are left as they are.
		foreach (FieldInfo f in typeof(T).GetFields())
			if (f.FieldType == typeof(Texture2D) || f.FieldType == typeof(GUIStyle) || f.FieldType == typeof(AudioClip))
				f.SetValue(script, Activator.CreateInstance(f.FieldType, f.Name));
		return script;
	}

	// One command; each runs one frame of 0.02 s but wait (S seconds of frames) and show (none).
	public static void Run(string command)
	{
		string[] w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		// Slots 1 to 3 hold the arguments as invariant-culture numbers; a missing or unparsable
		// one stays 0.
		float[] n = new float[4];
		for (int i = 1; i < w.Length && i < 4; i++)
			float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i]);
		if ((w[0] == "enter" || w[0] == "bounce") && level == null)
		{
			Console.WriteLine("no ball in this scene");
			return;
		}
		Action contacts = null;
		switch (w[0])
		{
			case "wait":
				// Runs round(S / 0.02) frames in all, the last at the end of Run: wait 1 runs 49
				// here plus 1, and S of 0.02 or less runs just the one.
				for (int i = (int)Math.Round(n[1] / 0.02f); i > 1; i--)
					Engine.Frame(0.02f);
				break;
			case "down":
			case "hold":
			case "up":
				// Screen coordinates with y up; Input.NextFrame turns down into a held press after
				// one frame and clears up after one.
				Input.pointer = new Vector3(n[1], n[2], 0);
				Input.phase = w[0] == "down" ? TouchPhase.Began : w[0] == "hold" ? TouchPhase.Moved : TouchPhase.Ended;
				Input.fingers = w.Length > 3 ? (int)n[3] : 1;
				break;
			case "key":
				// A name that is not a KeyCode makes Enum.Parse throw; the key is let go after the
				// frame.
				Input.keys.Add(Enum.Parse<KeyCode>(w[1]));
				break;
			case "enter":
				// The callback runs inside the frame after Start and before Update, passing the
				// live ball's collider; any word other than stumps or miss goes to the net.
				contacts = () => (w[1] == "stumps" ? level.stumps_1 : w[1] == "miss" ? miss : net).SendMessage("OnTriggerEnter", level.ball_1.collider);
				break;
			case "bounce":
				// The word after bounce is not read; it is always the pitch.
				contacts = () => level.ball_1.SendMessage("OnCollisionEnter", new Collision(pitch));
				break;
			case "show":
				// Prints the last frame's drawing without running a frame.
				Show();
				return;
			default:
				Console.WriteLine("commands: wait S, down X Y, hold X Y [fingers], up X Y, key Escape, enter stumps|miss|net, bounce pitch, show");
				return;
		}
		Engine.Frame(0.02f, contacts);
	}

	static void Show()
	{
		Console.WriteLine("level " + Application.loadedLevel + " " + buildList[Application.loadedLevel]);
		foreach (string line in Engine.drawList)
			Console.WriteLine(line);
		if (level == null)
			return;
		GameObject ball = level.ball_1;
		Console.WriteLine("ball at " + Camera.main.WorldToScreenPoint(ball.transform.position) + " turn " + ball.transform.eulerAngles.y.ToString(CultureInfo.InvariantCulture)
			+ " velocity " + ball.rigidbody.velocity + " spin " + ((SwipeBall)ball.GetComponent("SwipeBall")).spin.ToString(CultureInfo.InvariantCulture));
	}
}
