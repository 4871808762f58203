// Stand-in for the SPShareUtility sharing plugin: logs the status text and the image size it was
// given instead of opening the platform's share sheet.
using UnityEngine;

public static class SPShareUtility
{
	public static void FacebookShare(string status, Texture2D texture) { Share("Facebook", status, texture); }
	public static void TwitterShare(string status, Texture2D texture) { Share("Twitter", status, texture); }
	static void Share(string service, string status, Texture2D texture)
	{
		Debug.Log("[share] " + service + ": \"" + status + "\" with a " + texture.width + "x" + texture.height + " image");
	}
}
