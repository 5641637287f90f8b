// Stand-in for Unity's immediate GUI, gizmos, art, audio and movie player (not Unity): drawing adds a
// line to the frame's draw list, sounds and the movie are printed; art is a blank placeholder with a name.
using System;

namespace UnityEngine
{
	public static class GUI
	{
		static void Draw(string what, Rect where, string text) { Engine.drawList.Add(what + " " + where + " " + text); }

		public static void DrawTexture(Rect position, Texture2D image) { Draw("DrawTexture", position, image ? image.name : ""); }
		public static void Box(Rect position, string text, GUIStyle style) { Draw("Box", position, style.name + " " + text); }
		public static void Label(Rect position, string text) { Draw("Label", position, text); }
		public static void Label(Rect position, string text, GUIStyle style) { Draw("Label", position, text); }

		// True on the frame the pointer goes down inside it; GUI y runs down from the top.
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Draw("Button", position, style.name + " " + text);
			return Input.GetMouseButtonDown(0) && position.Contains(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		}
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawCube(Vector3 center, Vector3 size) { Engine.drawList.Add("Cube " + center + " " + size + " " + color); }
		public static void DrawWireCube(Vector3 center, Vector3 size) { Engine.drawList.Add("WireCube " + center + " " + size + " " + color); }
	}

	public class Texture2D : Object
	{
		public Texture2D(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class GUIStyle
	{
		public string name;
		public GUIStyle(string name) { this.name = name; }
	}

	public class GUISkin : Object
	{
	}

	public class GUITexture : Component
	{
	}

	public class AudioSource : Component
	{
		public bool mute;

		public void PlayOneShot(AudioClip clip)
		{
			if (!mute)
				Console.WriteLine("sound " + clip.name);
		}
	}

	public enum iPhoneMovieControlMode { CancelOnTouch }

	public enum iPhoneMovieScalingMode { AspectFill }

	// A movie player is a device: the movie is only named.
	public static class iPhoneUtils
	{
		public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode, iPhoneMovieScalingMode scalingMode)
		{
			Console.WriteLine("movie " + path);
		}
	}
}
