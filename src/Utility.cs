/*
 * Draws a texture stretched over the whole screen, skipping a null texture.
 */
using UnityEngine;

public static class Utility
{
	public static void DrawFullScreenImage(Texture2D texImage)
	{
		// Draw splash-image.
		if (texImage != null)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texImage);	
		}
	}
}
