/*
 * A singleton that gives Unity code a static way to call an Android helper class. Its constructor
 * grabs the current Unity activity and the helper class, and LaunchOrInstallPackage passes both,
 * with a package name, to the Java side.
 */
using UnityEngine;
using Utility;

/// <summary>
/// Unity wrapper for com.alrelia.utility.devicesupport.DeviceSupport
/// </summary>
public class PackageLauncher : AbstractSingleton<PackageLauncher>
{
	private readonly AndroidJavaObject plugin;
	private readonly AndroidJavaObject activity;

	public PackageLauncher()
	{
		AndroidJavaClass unityActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		// The activity is read once, at singleton creation, and reused for every later call.
		activity = unityActivity.GetStatic<AndroidJavaObject>("currentActivity");
		plugin = new AndroidJavaClass("com.alrelia.utility.devicesupport.DeviceSupport");
	}

	public static void LaunchOrInstallPackage(string packageName)
	{
		// Calls a static Java method, passing the activity first, then the package name string.
		Instance.plugin.CallStatic("launchOrInstall", Instance.activity, packageName);
	}
}
