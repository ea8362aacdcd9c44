using UnityEngine;
using System;
using System.Collections.Generic;
using Facebook.Unity;
using Facebook.MiniJSON;

/// <summary>
/// The game's wrapper around the Facebook SDK: login (which names the user for the remote save),
/// the friends list with their pictures, logout and share. One instance lives across scenes.
/// </summary>
public class FacebookProfile : MonoBehaviour
{
	public class FriendInfo
	{
		public string Id;
		public string Name;
		public Dictionary<FacebookProfileImageSize, Texture> profileImages = new Dictionary<FacebookProfileImageSize, Texture>();
	}

	public static FacebookProfile main;
	public static event Action OnFriendsLoaded = delegate { };
	public static event Action OnLoginFinished = delegate { };
	public static event Action OnLogOut = delegate { };

	public List<FriendInfo> friendsList = new List<FriendInfo>();
	public bool IsFrindsInfoLoaded = false;
	private int picturesToLoad;

	void Awake()
	{
		if (main != null)
		{
			Destroy(gameObject);
			return;
		}
		main = this;
		DontDestroyOnLoad(gameObject);
	}

	public bool IsLogin()
	{
		return FB.IsLoggedIn;
	}

	public void Login()
	{
		FB.LogInWithReadPermissions(new List<string> { "public_profile", "user_friends" }, OnLogin);
	}

	void OnLogin(ILoginResult result)
	{
		if (!FB.IsLoggedIn)
		{
			Debug.Log("Facebook login failed: " + result.Error);
			return;
		}
		// The remote save names its record after the Facebook user.
		Singleton<UserSaveController>.Instance.UserID = AccessToken.CurrentAccessToken.UserId;
		OnLoginFinished();
	}

	public void Logout()
	{
		FB.LogOut();
		friendsList.Clear();
		IsFrindsInfoLoaded = false;
		OnLogOut();
	}

	/// <summary>
	/// Loads the friends, then each one's square picture; OnFriendsLoaded fires when all are in.
	/// </summary>
	public void LoadFriends()
	{
		FB.API("/me/friends?fields=id,name", HttpMethod.GET, OnFriendsResult);
	}

	void OnFriendsResult(IGraphResult result)
	{
		if (!string.IsNullOrEmpty(result.Error))
		{
			Debug.Log("Facebook friends failed: " + result.Error);
			return;
		}
		friendsList.Clear();
		var dict = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
		foreach (object item in (List<object>)dict["data"])
		{
			var friend = (Dictionary<string, object>)item;
			friendsList.Add(new FriendInfo { Id = (string)friend["id"], Name = (string)friend["name"] });
		}

		picturesToLoad = friendsList.Count;
		if (picturesToLoad == 0)
		{
			FriendsLoaded();
		}
		foreach (FriendInfo friend in friendsList)
		{
			FB.API("/" + friend.Id + "/picture?type=square", HttpMethod.GET, delegate(IGraphResult picture) {
				friend.profileImages[FacebookProfileImageSize.square] = picture.Texture;
				picturesToLoad--;
				if (picturesToLoad == 0)
				{
					FriendsLoaded();
				}
			});
		}
	}

	void FriendsLoaded()
	{
		IsFrindsInfoLoaded = true;
		OnFriendsLoaded();
	}

	public void Share()
	{
		FB.ShareLink(new Uri(GameData.googleShareUrl + Application.identifier), "Share to Friends", "I found a Cool Match Game. Wish play with you.Come join me!", null, null);
	}
}
