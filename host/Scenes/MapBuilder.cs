/*
 * Builds the "map" scene: a scrolling level map with one button per level, grouped into thirteen
 * sections, plus the NGUI bars and panels, each wired to its manager script. Build runs the
 * helpers in an order that lets later ones take what earlier ones return. The shield layer, shop,
 * top bar and bottom bar are made first and passed to the heart, lucky, snow mission and cookie
 * panels, and the mission panel is then passed to the snow list. PanelManager is given the panels
 * afterwards, the social panels are added, and Fill runs last. Sprites are blank 1x1 textures told
 * apart only by name.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using static Host.SceneKit;

namespace Host
{
	/// <summary>
	/// The "map" scene: the UGUI level map (270 level buttons, map sections, marker) under "Canvas"
	/// and the NGUI top bar, bottom bar and side panels under "UI Root". Art is blank.
	/// </summary>
	public static class MapBuilder
	{
		/// <summary>Last level of each map section (LevelSceneMap/Map1..13).</summary>
		static readonly int[] SectionEnds = { 23, 46, 76, 96, 104, 115, 130, 145, 167, 186, 195, 232, 270 };

		/// <summary>
		/// Path of the map's scroll content; the level holders and the sections are built under it.
		/// </summary>
		const string Content = "Canvas/Map/Content";
		const string Root = "UI Root";

		public static void Build()
		{
			// If bgm already holds clips it is left as is; otherwise it gets one slot, which stays
			// null.
			AudioPlayer ap = Add<AudioPlayer>(Root);
			if (ap.bgm == null || ap.bgm.Length == 0)
			{
				ap.bgm = new AudioClip[1];
			}
			// The Facebook wrapper keeps the first copy alive across scenes; a later copy removes itself.
			Add<FacebookProfile>("FacebookProfile");
			BuildMap();
			// The shield layer is made inactive here, once. The same object is handed to the play,
			// heart, snow and mission panels and to PanelManager.
			GameObject shield = Obj(Root + "/ShieldLayer", false);
			// The shop and the bars come before the panels that take them. The heart panel takes
			// the shop, the shield and the top bar's heart label; lucky and cookie take the shop
			// and the bottom bar; the snow list takes the mission panel.
			GameObject shop = BuildShop();
			PanelPlay play = BuildPlayPanel(shield);
			HeartUIManager top = BuildTopBar();
			DownPanelManager down = BuildDownBar();
			BuildHeartPanel(shop, shield, top.heart_num);
			BuildDailyReward();
			BuildLucky(shop, down);
			PanelSnowMission mission = BuildSnowMission(shield, down);
			BuildSnowList(shield, mission.gameObject);
			BuildCookie(shop, down);
			BuildGift();
			BuildGuide();

			PanelManager pm = Add<PanelManager>(Root);
			pm.panelShow = Obj(Root + "/PanelShow", false);
			pm.heartPanel = Obj(Root + "/PanelHeart");
			pm.shieldLayer = shield;
			pm.ratePanel = Obj(Root + "/PanelRate", false);
			pm.panelDailyReward = Obj(Root + "/PanelDailyReward");
			pm.shopPanel = shop;
			pm.topSnowNumber = Obj(Root + "/TopPanel/Snow/Label").GetComponent<UILabel>();
			pm.adsPanel = Obj(Root + "/PanelAds", false);
			pm.adsPanel1 = Obj(Root + "/PanelAdsThanks", false);
			pm.unityAdsButton = new[] { Obj(Root + "/DownPanel/ButtonVideo") };
			// Thirteen panels in this order, ending with the shield layer. The lucky, snow, cookie
			// and gift entries are looked up by path here rather than passed from their builders.
			pm.panel = new[] { play.gameObject, pm.heartPanel, pm.panelDailyReward, Obj(Root + "/PanelLucky"),
				mission.gameObject, Obj(Root + "/PanelSnow"), Obj(Root + "/PanelCookie"), Obj(Root + "/PanelGift"),
				shop, pm.ratePanel, pm.adsPanel, pm.panelShow, shield };
			// Added after PanelManager and before Fill. It builds under the same root, including
			// the Facebook strip inside PanelPlay.
			SocialPanels.Build();
			Fill();
		}

		/// <summary>
		/// Creates a blank 1x1 texture with a centred pivot; only the name tells these sprites
		/// apart.
		/// </summary>
		static Sprite Spr(string name)
		{
			Sprite s = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
			s.name = name;
			return s;
		}

		/// <summary>
		/// Names are numbered from 1, so Sprites("Lucky", 8) gives Lucky1 to Lucky8.
		/// </summary>
		static Sprite[] Sprites(string prefix, int n)
		{
			Sprite[] s = new Sprite[n];
			for (int i = 0; i < n; i++)
			{
				s[i] = Spr(prefix + (i + 1));
			}
			return s;
		}

		/// <summary>
		/// Makes a child of parent with the given name and active state, and returns the component
		/// added to it.
		/// </summary>
		static T Comp<T>(GameObject parent, string name, bool active = true) where T : Component
		{
			return Child(parent, name, active).AddComponent<T>();
		}

		/// <summary>Level buttons "1".."270" (each inside a holder of the same name, for ScoreStarFromMemory), sections and marker.</summary>
		static void BuildMap()
		{
			Obj("EventSystem");
			MapMoveEvent move = Add<MapMoveEvent>("Canvas/Map");
			move.map = Obj("Canvas/Map");
			move.uiEventSys = Obj("EventSystem");
			GameObject content = Obj(Content);
			move.ScrollViewContent = content.transform;
			move.ImageSet = new System.Collections.Generic.List<buttonImageSet>();
			move.listButtonNum = new System.Collections.Generic.List<int>();
			move.buttonLocalPosY = new System.Collections.Generic.List<float>();
			GameObject levels = Obj(Content + "/Levels");
			Sprite full = Spr("LevelFull"), empty = Spr("LevelEmpty"), current = Spr("LevelCurrent");
			Sprite starFull = Spr("StarFull"), starEmpty = Spr("StarEmpty");
			// Keeps each level's holder at index n - 1, for the Dog marker below.
			Transform[] path = new Transform[Commondata.GameTotalLevelNumber];
			for (int n = 1; n <= Commondata.GameTotalLevelNumber; n++)
			{
				GameObject holder = Child(levels, n.ToString());
				// Holders climb 120 units per level from y = -2914, so level 1 sits at -2914 and
				// level 270 at 29366. Odd levels sit at x = -100 and even levels at x = 100.
				float y = -2914 + (n - 1) * 120;
				holder.transform.localPosition = new Vector3(n % 2 == 0 ? 100 : -100, y, 0);
				path[n - 1] = holder.transform;
				// Filled in level order, so entry n - 1 is level n's height.
				move.buttonLocalPosY.Add(y);
				GameObject button = Child(holder, n.ToString());
				ButtonSprite bs = button.AddComponent<ButtonSprite>();
				bs.bg = button.AddComponent<Image>();
				bs.BtnAnim = button.AddComponent<Animator>();
				bs.label = Comp<Text>(button, "Text");
				bs.label.text = n.ToString();
				bs.star1 = Child(button, "Star1");
				bs.star2 = Child(button, "Star2");
				bs.star3 = Child(button, "Star3");
				bs.currentShine = Child(button, "Shine", false);
				bs.fullbg = full;
				bs.emptybg = empty;
				bs.currentBg = current;
				bs.thisLevelNum = n;
				// The star Images are added here, so ButtonSprite's star objects and this script's
				// images sit on the same three children.
				ScoreStarFromMemory ss = button.AddComponent<ScoreStarFromMemory>();
				ss.fullStar = starFull;
				ss.emptyStar = starEmpty;
				ss.stars_1 = bs.star1.AddComponent<Image>();
				ss.stars_2 = bs.star2.AddComponent<Image>();
				ss.stars_3 = bs.star3.AddComponent<Image>();
			}
			// The Dog marker is given the holders, not the buttons, in level order.
			Add<TitlePath>(Content + "/Dog").path = path;

			GameObject sections = Obj(Content + "/Sections");
			// before holds the previous section. Each new section links down to it, and it links
			// up to the new one, so Map1 has no panelDown and Map13 gets no panelUp.
			buttonImageSet before = null;
			for (int i = 0; i < SectionEnds.Length; i++)
			{
				string res = "LevelSceneMap/Map" + (i + 1);
				// Each section's prefab is registered under the same resource path the section
				// stores in prefabName.
				Player.RegisterResource(res, Prefab("Map" + (i + 1)));
				buttonImageSet set = Comp<buttonImageSet>(sections, "Map" + (i + 1), false);
				// Each section starts one past the previous end: Map1 covers levels 1 to 23, Map2
				// covers 24 to 46, and Map13 covers 233 to 270.
				set.startLevel = i == 0 ? 1 : SectionEnds[i - 1] + 1;
				set.endLevel = SectionEnds[i];
				set.prefabName = res;
				set.prefabNameButtons = "";
				set.buttonParent = levels.transform;
				set.panelDown = before;
				if (before != null)
				{
					before.panelUp = set;
				}
				Comp<SpriteControl>(set.gameObject, "Sprite").PanelParent = set;
				move.ImageSet.Add(set);
				// Runs in step with ImageSet, holding each section's last level.
				move.listButtonNum.Add(SectionEnds[i]);
				before = set;
			}
		}

		static HeartUIManager BuildTopBar()
		{
			Label(Root + "/TopPanel/Coin/Label");
			Add<CoinNumber>(Root + "/TopPanel/Coin/Label");
			Label(Root + "/TopPanel/Snow/Label");
			Add<SnowNumber>(Root + "/TopPanel/Snow/Label");
			HeartUIManager hearts = Add<HeartUIManager>(Root + "/TopPanel/Heart");
			hearts.heart_num = Label(Root + "/TopPanel/Heart/Num");
			hearts.heart_cd = Label(Root + "/TopPanel/Heart/Time");
			// Five heart objects, named 1 to 5.
			hearts.hearts = new GameObject[5];
			for (int i = 0; i < 5; i++)
			{
				hearts.hearts[i] = Obj(Root + "/TopPanel/Heart/Hearts/" + (i + 1));
			}
			return hearts;
		}

		static DownPanelManager BuildDownBar()
		{
			string p = Root + "/DownPanel";
			DownPanelManager down = Add<DownPanelManager>(p);
			down.LuckySpinLbl = Obj(p + "/LuckySpinLbl");
			down.SnowLbl = Obj(p + "/SnowLbl");
			Label(p + "/SnowLbl/Label");
			down.CookieLbl = Obj(p + "/CookieLbl");
			Label(p + "/CookieLbl/Label");
			Obj(p + "/ButtonVideo");
			return down;
		}

		static PanelPlay BuildPlayPanel(GameObject shield)
		{
			string p = Root + "/PanelPlay";
			Obj(p, false);
			PanelPlay play = Add<PanelPlay>(p);
			play.shieldLayer = shield;
			play.bg = Obj(p + "/bg");
			play.bg2 = Obj(p + "/bg2");
			Add<Animation>(p + "/bg2");
			play.LevelNumber = Label(p + "/bg2/Level");
			play.stars_1 = Obj(p + "/bg2/Stars/1");
			play.stars_2 = Obj(p + "/bg2/Stars/2");
			play.stars_3 = Obj(p + "/bg2/Stars/3");

			string t = p + "/bg2/Target";
			TargetManager target = Add<TargetManager>(t);
			target.TargetName = Label(t + "/Name");
			target.TargetGroup = new UISprite[6];
			target.TargetTypeUILable = new UILabel[6];
			for (int i = 0; i < 6; i++)
			{
				string g = t + "/Goal" + i;
				target.TargetGroup[i] = Add<UISprite>(g);
				// The six goals are spaced 120 apart, from x = -300 to x = 300. Goal 0's
				// background child is "bg"; the others are "bg 1" to "bg 5".
				target.TargetGroup[i].transform.localPosition = new Vector3(-300 + i * 120, 0, 0);
				Add<UISprite>(g + (i == 0 ? "/bg" : "/bg " + i));
				target.TargetTypeUILable[i] = Label(g + "/Num");
			}
			// 28 skins with sprite names target_1 to target_28; their parent is hidden once all of
			// them are built.
			target.skin = new UISprite[28];
			for (int k = 0; k < 28; k++)
			{
				target.skin[k] = Add<UISprite>(t + "/Skins/" + (k + 1));
				target.skin[k].spriteName = "target_" + (k + 1);
			}
			Obj(t + "/Skins").SetActive(false);
			return play;
		}

		static void BuildHeartPanel(GameObject shop, GameObject shield, UILabel topHeart)
		{
			string p = Root + "/PanelHeart";
			Obj(p, false);
			HeartPanelManager hp = Add<HeartPanelManager>(p);
			hp.heart_num = Label(p + "/Num");
			hp.addLives = Label(p + "/AddLives");
			hp.shopCoinPanel = shop;
			hp.heartPanel = Obj(p);
			hp.shildPanel = shield;
			hp.topHeartLbl = topHeart;
			hp.hearts = new UISprite[5];
			for (int i = 0; i < 5; i++)
			{
				hp.hearts[i] = Add<UISprite>(p + "/Hearts/" + (i + 1));
			}
		}

		static GameObject BuildShop()
		{
			string p = Root + "/PanelShop";
			Obj(p, false);
			LevelScneShopManager shop = Add<LevelScneShopManager>(p);
			shop.panel_package = Obj(p + "/Package");
			shop.panel_booster = Obj(p + "/Booster", false);
			shop.panel_coins1 = Obj(p + "/Coins", false);
			// Here the shop's heartPanel uses the same path that BuildHeartPanel builds.
			shop.heartPanel = Obj(Root + "/PanelHeart", false);
			shop.button_package = Obj(p + "/ButtonPackage");
			Add<UIButton>(p + "/ButtonPackage");
			shop.button_booster = Obj(p + "/ButtonBooster");
			Add<UIButton>(p + "/ButtonBooster");
			shop.jian_tou = Obj(p + "/Arrow");
			Add<TweenPosition>(p + "/Arrow");
			// This button-effect prefab is requested with a ParticleSystem, unlike the level
			// scene's.
			shop.effect_button = Prefab("ButtonEffect", typeof(ParticleSystem));
			shop.coinNum = Label(p + "/Coin");
			return shop.gameObject;
		}

		static void BuildDailyReward()
		{
			string p = Root + "/PanelDailyReward";
			Obj(p, false);
			PanelDailyReward daily = Add<PanelDailyReward>(p);
			daily.rewardBtn = Obj(p + "/ButtonReward");
			daily.rewardSprite = Obj(p + "/Days");
			// Seven day slots, 1 to 7, each with an Animation, two backgrounds, a sprite and its
			// RewardSpriteChange.
			for (int d = 1; d <= 7; d++)
			{
				string day = p + "/Days/" + d;
				Add<Animation>(day);
				Obj(day + "/Background 1");
				Obj(day + "/Background 2");
				Obj(day + "/Sprite");
				Add<RewardSpriteChange>(day);
			}
			daily.checkBox = Obj(p + "/CheckBox");
			Add<UIButtonExtended>(p + "/CheckBox");
			daily.CkbSprite = Obj(p + "/CheckBox/Tick");
			daily.Notifi = Obj(p + "/Notifi");
			daily.particleDailyReward = Add<ParticleSystem>(p + "/Particle");
			daily.GameMap = Obj("Canvas/Map");
		}

		static void BuildLucky(GameObject shop, DownPanelManager down)
		{
			string p = Root + "/PanelLucky";
			Obj(p, false);
			PanelLucky lucky = Add<PanelLucky>(p);
			lucky.PanelShop = shop;
			lucky.GameMap = Obj("Canvas/Map");
			// Two music slots, left empty.
			lucky.BgMusics = new AudioClip[2];
			lucky.downManage = down;
			lucky.coinLbl = Label(p + "/Coin");
			LuckySpin spin = Add<LuckySpin>(p);
			spin.ArrowIcon = Obj(p + "/Wheel/Arrow").transform;
			spin.LuckySprite = Obj(p + "/Result", false);
			Add<UISprite>(p + "/Result/Sprite");
			Label(p + "/Result/Label");
			spin.shieldLayer = Obj(p + "/Shield", false);
			spin.Lucky = Sprites("Lucky", 8);
			spin.particleLucky = Add<ParticleSystem>(p + "/Particle");
			// The particle object is switched off only after its ParticleSystem has been added and
			// stored.
			Obj(p + "/Particle").SetActive(false);
			spin.spinCoin = Obj(p + "/SpinCoin");
			Label(p + "/SpinCoin/num");
			spin.spinLabel = Label(p + "/SpinFree", "Free");
		}

		static PanelSnowMission BuildSnowMission(GameObject shield, DownPanelManager down)
		{
			string p = Root + "/PanelSnowMission";
			Obj(p, false);
			PanelSnowMission m = Add<PanelSnowMission>(p);
			m.GameMap = Obj("Canvas/Map");
			m.SnowPanel = Obj(Root + "/PanelSnow", false);
			m.CollectBtn = Obj(p + "/ButtonCollect");
			m.RewardBtn = Obj(p + "/ButtonReward", false);
			m.sprites = Sprites("SnowReward", 6);
			m.SnowSprite = Obj(p + "/Reward");
			Add<UISprite>(p + "/Reward/Sprite");
			Label(p + "/Reward/Label");
			m.textlbl = Label(p + "/Text");
			m.num = Label(p + "/Goal");
			m.particleSnow = Add<ParticleSystem>(p + "/Particle");
			m.particleSnow1 = Add<ParticleSystem>(p + "/Particle1");
			// Both snow particle objects are turned off after their systems are stored.
			Obj(p + "/Particle").SetActive(false);
			Obj(p + "/Particle1").SetActive(false);
			m.shieldLayer = shield;
			m.downManage = down;
			m.snowBarNumber = Label(p + "/SnowNum");
			return m;
		}

		static void BuildSnowList(GameObject shield, GameObject mission)
		{
			string p = Root + "/PanelSnow";
			Obj(p, false);
			PanelSnow snow = Add<PanelSnow>(p);
			snow.GameMap = Obj("Canvas/Map");
			snow.snowLevel = Obj(p + "/SnowLevel", false);
			// The snow-level template starts hidden, and its button script shares the shield
			// layer.
			Add<SnowLevelButtonSprite>(p + "/SnowLevel").shieldLayer = shield;
			Label(p + "/SnowLevel/Label");
			Add<UISprite>(p + "/SnowLevel/snow1");
			Add<UISprite>(p + "/SnowLevel/snow2");
			snow.snowNum = Label(p + "/SnowNum");
			snow.shieldLayer = shield;
			snow.btnPanel = Obj(p + "/Buttons");
			// The "di" prefab is requested with a UISprite.
			snow.di = Prefab("di", typeof(UISprite));
			snow.snowMission = mission;
		}

		static void BuildCookie(GameObject shop, DownPanelManager down)
		{
			string p = Root + "/PanelCookie";
			Obj(p, false);
			PanelCookie cookie = Add<PanelCookie>(p);
			Add<Animation>(p);
			Add<UIPanel>(p + "/ScrollView");
			cookie.scrollView = Add<UIScrollView>(p + "/ScrollView");
			cookie.downManage = down;
			MissisonManager missions = Add<MissisonManager>(p);
			missions.ShopPanel = shop;
			missions.MissionList = new GameObject[7];
			missions.CookieList = new GameObject[7];
			// Seven missions, 0 to 6. The timer and reward scripts of mission i both get i, and
			// the reward button and tick start hidden while the lock and cookie are built shown.
			for (int i = 0; i < 7; i++)
			{
				string m = p + "/ScrollView/Mission" + i;
				missions.MissionList[i] = Obj(m + "/Lock");
				Obj(m + "/Lock/daoju 1");
				Obj(m + "/Lock/daoju 2");
				missions.CookieList[i] = Obj(m + "/Cookie");
				Label(m + "/Cookie/time");
				Add<TimeDaoJiShi>(m + "/Cookie/time").missionNum = i;
				Obj(m + "/Cookie/level");
				Obj(m + "/Cookie/ButtonReward", false);
				MissionGet get = Add<MissionGet>(m + "/Cookie/ButtonReward");
				get.MissionNum = i;
				get.DuiGou = Obj(m + "/Cookie/DuiGou", false);
			}
		}

		static void BuildGift()
		{
			string p = Root + "/PanelGift";
			Obj(p, false);
			PanelGift gift = Add<PanelGift>(p);
			gift.GameMap = Obj("Canvas/Map");
			// Three gift pages, Gift0 to Gift2, all hidden.
			gift.giftPanels = new[] { Obj(p + "/Gift0", false), Obj(p + "/Gift1", false), Obj(p + "/Gift2", false) };
		}

		/// <summary>The hint layer stays active (its coroutine polls); its visible parts start hidden.</summary>
		static void BuildGuide()
		{
			string p = Root + "/GuideLayer";
			LevelScenGuideManager guide = Add<LevelScenGuideManager>(p);
			// The label background starts hidden, while the man sprite and the label are built
			// inside it.
			Obj(p + "/Panel/SpriteLabelBg", false);
			Obj(p + "/Panel/SpriteLabelBg/SpriteMan");
			guide.label = Obj(p + "/Panel/SpriteLabelBg/Label");
			Label(p + "/Panel/SpriteLabelBg/Label");
			Obj(p + "/bgspin", false);
			Obj(p + "/bgsnow", false);
			Obj(p + "/bgcookie", false);
		}
	}
}
