// Stand-in for the Facebook SDK for Unity: the sign-in and posting service is not rebuilt. It keeps
// whether the user is logged in and answers each call on a later frame of the engine stand-in, as
// the real dialog and network do. Nothing leaves this machine.
using System;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod { GET, POST }

	public class FBResult
	{
		public string Error;
		public string Text;
	}

	public class FB
	{
		public static bool IsLoggedIn;
		/// <summary>How the user answers the login dialog: set by the host and tests.</summary>
		public static bool DeclinesLogin;
		private static int posts;

		public static void Init(Action onInitComplete, Action<bool> onHideUnity, string authResponse)
		{
			Later(onInitComplete);
		}

		public static void Login(string scope, Action<FBResult> callback)
		{
			Later(() =>
			{
				IsLoggedIn = !DeclinesLogin;
				callback(IsLoggedIn ? new FBResult { Text = "{\"granted\":\"" + scope + "\"}" } : new FBResult { Error = "login declined" });
			});
		}

		public static void Logout()
		{
			IsLoggedIn = false;
		}

		public static void API(string query, HttpMethod method, Action<FBResult> callback, WWWForm form)
		{
			Later(() => callback(IsLoggedIn ? new FBResult { Text = "{\"id\":\"" + ++posts + "\"}" } : new FBResult { Error = "not logged in" }));
		}

		private static void Later(Action then)
		{
			new GameObject("FB").AddComponent<Reply>().then = then;
		}

		private class Reply : MonoBehaviour
		{
			internal Action then;

			void Update()
			{
				Destroy(gameObject);
				then();
			}
		}
	}
}
