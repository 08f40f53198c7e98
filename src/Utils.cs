using UnityEngine;

public class Utils
{
	/// <summary>
	/// Makes obj pulse: its scale goes to (x, y, z) and back, each way in time seconds, again and
	/// again, until iTween.Stop(obj) ends it where it stands.
	/// </summary>
	public static void ZoomInOutModifier(GameObject obj, float time, float x, float y, float z)
	{
		iTween.ScaleTo(obj, iTween.Hash("x", x, "y", y, "z", z, "time", time, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
	}
}
