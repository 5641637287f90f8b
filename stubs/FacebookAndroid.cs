// Stand-in for the Android Facebook plug-in's sharing calls (not the plug-in): prints the post it would show.
using System;

public static class FacebookAndroid
{
	static string appId;

	public static void init(string appId) { FacebookAndroid.appId = appId; }

	public static void showPostMessageDialogWithOptions(string link, string linkName, string picture, string caption)
	{
		Console.WriteLine("post to " + appId + ": " + caption + " | " + linkName + " " + link + " | " + picture);
	}
}
