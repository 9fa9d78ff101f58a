// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms): a sign-in
// service that is never there. Every sign-in fails, answered at once (inside the Authenticate call),
// so nobody is ever signed in and the achievements and leaderboard boards show nothing.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool, string> callback);
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		private class LocalUser : ILocalUser
		{
			public bool authenticated
			{
				get { return false; }
			}

			public void Authenticate(Action<bool, string> callback)
			{
				const string failure = "sign-in service not available";
				Debug.LogWarning("Social.localUser.Authenticate: " + failure);
				if (callback != null)
					callback(false, failure);
			}
		}

		private static readonly ILocalUser user = new LocalUser();

		public static ILocalUser localUser
		{
			get { return user; }
		}

		public static void ShowAchievementsUI()
		{
			Debug.Log("Social.ShowAchievementsUI: no user is signed in, nothing to show");
		}

		public static void ShowLeaderboardUI()
		{
			Debug.Log("Social.ShowLeaderboardUI: no user is signed in, nothing to show");
		}
	}
}
