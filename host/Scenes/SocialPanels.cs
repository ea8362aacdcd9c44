using UnityEngine;
using static Host.SceneKit;

namespace Host
{
	/// <summary>
	/// The map's Facebook and Google Play panels: the Facebook button's handler with its login,
	/// friend list, loading and reward panels, the friend strip on the play panel, and the
	/// Google Play panel. Called by MapBuilder before it fills the scene.
	/// </summary>
	public static class SocialPanels
	{
		const string Root = "UI Root";

		public static void Build()
		{
			// The Facebook button's handler reacts to clicks only; the friend list panel carries
			// its own copy of the script, which loads the friends each time the panel opens.
			string p = Root + "/PanelFacebook";
			FacebookFriendList buttons = Add<FacebookFriendList>(p);
			buttons.type = FacebookFriendList.listType.endLevelPanel;
			Label(p + "/LoginFullPanel/Label", "Log in to Facebook to save your progress and play with friends!");
			Obj(p + "/LoginFullPanel").SetActive(false);
			FacebookFriendList full = Add<FacebookFriendList>(p + "/FriendListFullPanel");
			full.type = FacebookFriendList.listType.fullPanel;
			Obj(p + "/FriendListFullPanel").SetActive(false);
			Label(p + "/FBRewardPanel/Label", "Thanks for logging in!");
			Obj(p + "/FBRewardPanel").SetActive(false);
			Label(p + "/FBLoadingPanel/Loading", "Loading...");
			Label(p + "/FBLoadingPanel/Sync", "Syncing your progress...");
			Obj(p + "/FBLoadingPanel").SetActive(false);

			// The play panel's strip: the login button while logged out, the friends after.
			string s = Root + "/PanelPlay/Facebook";
			FacebookFriendList strip = Add<FacebookFriendList>(s);
			strip.type = FacebookFriendList.listType.startLevelPanel;
			Label(s + "/LoginPanel/Label", "Log in");
			Obj(s + "/FriendListPanel", false);
			Obj(s + "/BG", false);
			foreach (FacebookFriendList f in new[] { buttons, full, strip })
			{
				f.LoginFullPanel = Obj(p + "/LoginFullPanel");
				f.FriendListFullPanel = Obj(p + "/FriendListFullPanel");
				f.FBRewardPanel = Obj(p + "/FBRewardPanel");
				f.FBLoadingPanel = Obj(p + "/FBLoadingPanel");
				f.loadinglbl = Obj(p + "/FBLoadingPanel/Loading");
				f.synclbl = Obj(p + "/FBLoadingPanel/Sync");
				f.FacebookLoginPanel = Obj(s + "/LoginPanel");
				f.FacebookFriendListPanel = Obj(s + "/FriendListPanel");
				f.BG = Obj(s + "/BG");
				FriendList(f, f == strip ? s + "/FriendListPanel" : p + "/FriendListFullPanel");
			}

			string g = Root + "/GooglePlay";
			GoogleLogin google = Add<GoogleLogin>(g);
			google.GameCenterPanel = Obj(g + "/PanelGameCenter", false);
			google.AchievementPanel = Obj(g + "/PanelGameCenter/PanelAchievement", false);
		}

		/// <summary>A grid whose inactive row (name label, picture) is the template of each friend, and the tip shown when there is none.</summary>
		static void FriendList(FacebookFriendList f, string p)
		{
			f.grid = Add<UIGrid>(p + "/Grid");
			f.friendInfo = Obj(p + "/Grid/FriendInfo", false);
			Label(p + "/Grid/FriendInfo/Name");
			Add<UI2DSprite>(p + "/Grid/FriendInfo/Icon");
			f.NoFriendTips = Obj(p + "/NoFriendTips", false);
			Label(p + "/NoFriendTips/Label", "Invite your friends!");
		}
	}
}
