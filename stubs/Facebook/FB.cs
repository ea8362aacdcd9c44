// Stand-in for the Facebook SDK's FB: a local sign-in (user id and friends from StandIn.Settings), requests answered on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using StandIn;
using UnityEngine;

namespace Facebook.Unity
{
	public static class FB
	{
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		// Logs in the local user whose id Settings.FacebookUserId names.
		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			// Permissions are ignored and no login dialog opens, unlike the SDK; the user is
			// signed in at once.
			AccessToken.CurrentAccessToken = new AccessToken(Settings.FacebookUserId);
			Player.Write("facebook: login " + Settings.FacebookUserId);
			Reply(callback, new Result { RawResult = Raw(new Dictionary<string, object> { { "user_id", Settings.FacebookUserId } }) });
		}

		public static void LogOut() { AccessToken.CurrentAccessToken = null; }

		// Graph queries: "me/friends" lists the friends of Settings.FacebookFriends ("id" or "id:name");
		// "<id>/picture" gives a blank picture.
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
		{
			string path = query.Split('?')[0].Trim('/');
			var result = new Result();
			// The method argument is ignored and no Graph request goes out, unlike the SDK.
			if (!IsLoggedIn)
				result.Error = "Not logged in";
			else if (path == "me/friends")
				result.RawResult = Raw(new Dictionary<string, object> { { "data", Friends().Select(f => new Dictionary<string, string> { { "id", f[0] }, { "name", f[1] } }).ToList() } });
			else if (path.EndsWith("/picture"))
				result.Texture = new Texture2D(50, 50);
			else
				result.Error = "Unknown query: " + query;
			Reply(callback, result);
		}

		// With no recipients given, the request goes to every friend; the answer names the ids it went to.
		public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
		{
			var ids = (to ?? Friends().Select(f => f[0])).Where(id => excludeIds == null || !excludeIds.Contains(id));
			if (maxRecipients.HasValue)
				ids = ids.Take(maxRecipients.Value);
			Request(ids.ToList(), callback);
		}

		public static void AppRequest(string message, OGActionType actionType, string objectId, IEnumerable<string> to, string data, string title, FacebookDelegate<IAppRequestResult> callback)
		{
			// actionType and objectId are ignored here, unlike the SDK.
			Request((to ?? Friends().Select(f => f[0])).ToList(), callback);
		}

		public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
		{
			// The url is always empty here; the SDK reports the link the app was opened with.
			Reply(callback, new Result { RawResult = Raw(new Dictionary<string, object> { { "url", string.Empty } }) });
		}

		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
		{
			Player.Write("share: " + contentTitle + ": " + contentDescription + " " + contentURL);
			Reply(callback, new Result { RawResult = "{}" });
		}

		static void Request(List<string> ids, FacebookDelegate<IAppRequestResult> callback)
		{
			var result = new Result();
			if (IsLoggedIn)
				result.RawResult = Raw(new Dictionary<string, object> { { "request", DateTime.Now.Ticks.ToString() }, { "to", string.Join(",", ids) } });
			else
				result.Error = "Not logged in";
			Reply(callback, result);
		}

		static IEnumerable<string[]> Friends()
		{
			foreach (string entry in Settings.FacebookFriends ?? new string[0])
			{
				string[] parts = entry.Split(new[] { ':' }, 2);
				yield return new[] { parts[0], parts.Length > 1 ? parts[1] : parts[0] };
			}
		}

		static string Raw(object value) { return JsonSerializer.Serialize(value); }

		static void Reply<T>(FacebookDelegate<T> callback, T result) where T : IResult
		{
			if (callback != null)
				PlayerLoopQueue.Next(() => callback(result));
		}
	}
}
