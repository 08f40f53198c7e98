using UnityEngine;

/// <summary>
/// The scripts' way to the phone's Java side (obj), which also runs the ads and the analytics.
/// </summary>
public class AdsHandler
{
	private static AdsHandler instance = null;
	public AndroidJavaObject obj;

	public static AdsHandler Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new AdsHandler();
			}
			return instance;
		}
	}

	public void loadAndroidNative()
	{
		obj = new AndroidJavaObject("com.unity3d.player.UnityPlayer");
	}

	public void LogEventGoogleAnalytic(string eventName)
	{
		obj.Call("logEvent", eventName);
	}

	public void ShowLeadboltAlert()
	{
		obj.Call("showLeadboltAlert");
	}
}
