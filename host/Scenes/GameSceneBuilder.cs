using System;
using System.Text;
using StandIn;
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
	/// <summary>
	/// "GameScene": the board object (GameManager, WinningConditions, GameUIManager, GEAControlr,
	/// AudioPlayer, CustomAnimations) with the piece, panel and edge kinds on its children, the NGUI
	/// screen under "UI Root" (goal groups, moves, score, stars, panels), the goal panel that slides
	/// in and starts the game (MoveMe), background, sound buttons and the board camera. Art is blank;
	/// each piece kind has one blank prefab per colour slot. Also the host's board, tap (on a cell
	/// or an object) and swap.
	/// </summary>
	public static class GameSceneBuilder
	{
		const string R = "UI Root/";
		const string GM = "GameManager";
		const int Colours = 9;
		const int GoalGroups = 6;

		public static void Build()
		{
			Camera cam = Scenes.MainCamera();
			cam.orthographicSize = 25;
			Camera uiCam = Add<Camera>(R + "Camera");
			uiCam.enabled = false;
			Add<CameraAdapt>(R + "Camera").nguiCamera = uiCam;

			// One object: GameUIManager and GEAControlr find the others with GetComponent.
			GameManager gm = Add<GameManager>(GM);
			WinningConditions wc = Add<WinningConditions>(GM);
			GameUIManager gum = Add<GameUIManager>(GM);
			Add<GEAControlr>(GM);
			AudioPlayer ap = Add<AudioPlayer>(GM);
			CustomAnimations anim = Add<CustomAnimations>(GM);
			gm.gum = gum;
			gm.audioScript = ap;
			gm.animScript = anim;
			gum.audioPlayer = ap;
			anim.effects = new GameObject[Enum.GetValues(typeof(animType)).Length];
			for (int i = 0; i < anim.effects.Length; i++)
			{
				anim.effects[i] = Prefab("Effect_" + (animType)i, typeof(ParticleSystem), typeof(Lifespan), typeof(SetRenderQueue));
			}

			// Piece kinds: 0 normal, 1 and 2 the line pieces (as PropertyControl expects), then the others.
			BombPiece bomb = Kind<BombPiece>("Kinds/BombPiece", "Bomb", Colours);
			bomb.BoomMergeEffect = Skins("BoomMergeEffect", Colours, typeof(EffectManager));
			gm.pieceTypes = new PieceDefinition[]
			{
				Kind<NormalPiece>("Kinds/NormalPiece", "Piece", Colours),
				Kind<HorizontalPiece>("Kinds/HorizontalPiece", "Horizontal", Colours),
				Kind<VerticalPiece>("Kinds/VerticalPiece", "Vertical", Colours),
				bomb,
				Kind<RainbowPiece>("Kinds/RainbowPiece", "Rainbow", 1),
				Kind<LollipopPiece>("Kinds/LollipopPiece", "Lollipop", 1),
				Kind<LollipopPiece_2>("Kinds/LollipopPiece_2", "Lollipop2", 1),
				Kind<SilverCoinPiece>("Kinds/SilverCoinPiece", "SilverCoin", 1),
				Kind<BalloonPiece>("Kinds/BalloonPiece", "Balloon", 1),
				Kind<CountDownBoom>("Kinds/CountDownBoom", "CountDownBoom", Colours),
				Kind<ConiPiece>("Kinds/ConiPiece", "Coin", Colours),
				Kind<RandomMonsterPiece>("Kinds/RandomMonsterPiece", "RandomMonster", Colours),
			};
			// Balloons match no colour; balloons and countdown bombs show their count on the piece.
			gm.pieceTypes[8].isMatchable = false;
			foreach (PieceDefinition countdown in new[] { gm.pieceTypes[8], gm.pieceTypes[9] })
			{
				foreach (GameObject p in countdown.skin)
				{
					GameObject text = new GameObject("CountDownText");
					text.transform.SetParent(p.transform);
					text.AddComponent<TextMesh>();
				}
			}
			// Panel kinds: 0 basic, 1 empty, 2 flower, 3 snow monster, 4 block (the bear's).
			gm.panelTypes = new PanelDefinition[]
			{
				PanelKind<BasicPanel>("Tiles/Basic", "Tile", 1),
				PanelKind<EmptyPanel>("Tiles/Empty", "Empty", 0),
				PanelKind<FlowerPanel>("Tiles/Flower", "Flower", 3),
				PanelKind<SnowMonsterPanel>("Tiles/SnowMonster", "Snow", 4),
				PanelKind<BlockPanel>("Tiles/Block", "Block", 3),
			};
			gm.subPanelManager = Obj(GM + "/Edges");
			Add<WallSubPanel>(GM + "/Edges").skin = Skins("Wall", 1);
			Add<BlankSubPanel>(GM + "/Edges").skin = new GameObject[0];
			gm.DianjiTishikuang = Obj(GM + "/Selected", false);

			Add<SpriteRenderer>("Background");
			Add<BgChange>("Background").bgs = new Sprite[6];
			PlayBgChoice bgChoice = Add<PlayBgChoice>("Background");
			bgChoice.Child = Obj("Background/Child", false);
			bgChoice.ChildAndPets = Obj("Background/ChildAndPets", false);

			BuildTop(gum);
			BuildPanels(gum);
			BuildSoundButtons(ap);

			gm.scorePopUp = Add<HUDPopUp>(R + "ScorePopUp");
			Add<UILabel>(R + "ScorePopUp");
			ResetBoardAnimation reset = Add<ResetBoardAnimation>(R + "ResetBoard");
			reset.title = Obj(R + "ResetBoard/Title", false);
			reset.guanzi = Obj(R + "ResetBoard/Guanzi", false);
			reset.guanzigai = Obj(R + "ResetBoard/Guanzigai", false);
			foreach (GameObject part in new[] { reset.title, reset.guanzi, reset.guanzigai })
			{
				part.AddComponent<SelfHide>();
			}
			gm.resetBoardAnimation = reset;

			// The goal panel slides in, then starts the game.
			MoveMe move = Add<MoveMe>(R + "TargetPanel");
			move.gum = gum;
			move.wc = wc;
			move.transform.position = new Vector3(0, 30, 0);
			wc.BossPanelobj = Obj(R + "BossPanel", false);
			EndPanelsBuilder.Build();
			PetGuideBuilder.Build();
			SpecialsBuilder.Build();
			Fill();
		}

		static T Kind<T>(string path, string skin, int skins) where T : PieceDefinition
		{
			T pd = Add<T>(GM + "/" + path);
			pd.skin = Skins(skin, skins);
			return pd;
		}

		static T PanelKind<T>(string path, string skin, int skins) where T : PanelDefinition
		{
			T pnd = Add<T>(GM + "/" + path);
			pnd.skin = Skins(skin, skins);
			return pnd;
		}

		static GameObject[] Skins(string name, int n, params Type[] components)
		{
			GameObject[] skins = new GameObject[n];
			for (int i = 0; i < n; i++)
			{
				skins[i] = Prefab(name + "_" + i, components);
				skins[i].AddComponent<SpriteRenderer>();
			}
			return skins;
		}

		static UISprite Sprite(string path, string spriteName)
		{
			UISprite s = Add<UISprite>(path);
			s.spriteName = spriteName;
			return s;
		}

		/// <summary>The top bar: goal groups (one to six goals), moves, time, score, stars, the goal skins.</summary>
		static void BuildTop(GameUIManager gum)
		{
			string top = R + "Top/";
			gum.topTargetGroup = new GameObject[GoalGroups];
			for (int g = 0; g < GoalGroups; g++)
			{
				string group = top + "TargetGroup" + (g + 1);
				gum.topTargetGroup[g] = Obj(group, false);
				for (int i = 0; i <= g; i++)
				{
					string slot = group + "/Slot" + i + "/", n = i == 0 ? "" : " " + i;
					Add<UISprite>(slot.TrimEnd('/'));
					Label(slot + "count" + n, "0");
					Obj(slot + "enough" + n, false);
				}
			}
			gum.ScoreLable = Label(top + "Score", "0");
			gum.moveleftLable = Label(top + "Moves", "0");
			Obj(top + "Moves/bushu", false);
			gum.timeleftLable = Label(top + "Time", "0");
			gum.FillBar = Add<UISprite>(top + "StarBar");
			gum.star_on = new UISprite[3];
			for (int i = 0; i < 3; i++)
			{
				gum.star_on[i] = Add<UISprite>(top + "StarBar/Star" + i);
			}
			gum.combotxt = Label(R + "Combo");
			gum.zuihouFive = Obj(R + "LastFiveMoves", false);
			gum.zuihouFive.AddComponent<SelfHide>();
			gum.CoinNumLabel = Label(top + "Coins", "0");
			gum.GirlAnimationPanel = Obj(R + "GirlAnimationPanel");
			gum.GirlAndPetsAnimationPanel = Obj(R + "GirlAndPetsAnimationPanel", false);
			gum.BearAnimationPanel = Obj(R + "BearAnimationPanel", false);
			gum.BearAndPetAnimationPanel = Obj(R + "BearAndPetAnimationPanel", false);
			Add<Animator>(R + "GirlAnimationPanel/Girl");
			Add<AnimationConterol>(R + "GirlAnimationPanel/Girl");
			gum.LevelLabel = Obj(R + "LevelLabel");
			gum.LevelNum = Label(R + "LevelLabel/Num");

			string skins = R + "Skins/";
			gum.normalpiece_skin = new UISprite[Colours];
			for (int i = 0; i < Colours; i++)
			{
				gum.normalpiece_skin[i] = Sprite(skins + "Piece" + i, "piece_" + i);
			}
			gum.Treasure_skin = new UISprite[Colours];
			gum.upMonster_skin = new UISprite[Colours];
			for (int i = 0; i < Colours; i++)
			{
				gum.Treasure_skin[i] = Sprite(skins + "Treasure" + i, "treasure_" + i);
				gum.upMonster_skin[i] = Sprite(skins + "UpMonster" + i, "upmonster_" + i);
			}
			gum.randomMonster_skin = Sprite(skins + "RandomMonster", "randommonster");
			gum.shade_skin = Sprite(skins + "Shade", "shade");
			gum.boss_skin = Sprite(skins + "Boss", "boss");
			gum.lollipop_skin = Sprite(skins + "Lollipop", "lollipop");
			gum.Christmastree_skin = Sprite(skins + "ChristmasTree", "christmastree");
			gum.colorJelly_skin = Sprite(skins + "ColorJelly", "colorjelly");
			gum.specialHV_skin = Sprite(skins + "SpecialHV", "special_hv");
			gum.specialBoom_skin = Sprite(skins + "SpecialBoom", "special_boom");
			gum.specialRainbow_skin = Sprite(skins + "SpecialRainbow", "special_rainbow");
			gum.silverCoin_skin = Sprite(skins + "SilverCoin", "silvercoin");
			gum.chocolate_skin = Sprite(skins + "Chocolate", "chocolate");

			// The booster bar's counts (ref, one, nine, h, v) and their coin prices.
			gum.PropertyText_num = new GameObject[5];
			gum.PropertyCoin = new GameObject[5];
			string[] names = { "property_ref", "property_one", "property_nine", "property_h", "property_v" };
			for (int i = 0; i < 5; i++)
			{
				gum.PropertyText_num[i] = Obj(R + "Boosters/" + names[i] + "/Num");
				Add<TextMesh>(R + "Boosters/" + names[i] + "/Num/Text").text = "0";
				gum.PropertyCoin[i] = Obj(R + "Boosters/" + names[i] + "/Coin", false);
			}
		}

		/// <summary>Pause, buy-more, win and lose panels (hidden), with the goal summary of the win panel.</summary>
		static void BuildPanels(GameUIManager gum)
		{
			gum.PausePanel = Obj(R + "PausePanel", false);
			gum.PanelBG = Obj(R + "PanelBG", false);
			gum.PauseButtons = new[] { Obj(R + "PauseButton"), Obj(R + "ResumeButton", false) };
			Add<ButtonAnimationPlay>(R + "PauseButton");
			Add<Animation>(R + "PauseButton");
			gum.BGMButtons = new[] { Obj(R + "PausePanel/MusicOn"), Obj(R + "PausePanel/MusicOff") };
			gum.SoundButtons = new[] { Obj(R + "PausePanel/SoundOn"), Obj(R + "PausePanel/SoundOff") };
			gum.ExitGamePanel = Obj(R + "ExitGamePanel", false);
			gum.buyMorePanel = Obj(R + "BuyMorePanel", false);
			gum.LoseTypePanelTitle = Label(R + "BuyMorePanel/Title");
			Add<I2.Loc.Localize>(R + "BuyMorePanel/Title");
			gum.VideoButton = Obj(R + "BuyMorePanel/VideoButton");
			gum.CoinButton = Obj(R + "BuyMorePanel/CoinButton");
			gum.NoMoreCoin = Obj(R + "NoMoreCoinPanel", false);
			gum.targetCompleted = Obj(R + "TargetCompleted", false);
			gum.targetCompleted.AddComponent<ScaleMe>();
			gum.MoreAppPanel = Obj(R + "MoreAppPanel", false);
			gum.PanelAds = Obj(R + "PanelAds", false);
			gum.RewardPetPanel = Obj(R + "RewardPetPanel", false);
			gum.suggest_panel = Prefab("Suggest", typeof(DestoryMe));
			// The bear's attack flies to its cell; GameUIManager removes it once it lands.
			gum.BearAttackEffect = Prefab("BearAttackEffect");

			gum.GameLosePanel = Obj(R + "GameLosePanel", false);
			gum.LosePanel_LevelNum = Label(R + "GameLosePanel/LevelNum");
			gum.GameWinPanel = Obj(R + "GameWinPanel", false);
			gum.WinPanel_LevelNum = Label(R + "GameWinPanel/LevelNum");
			gum.currentScore = Label(R + "GameWinPanel/Score");
			Add<ShareByFaceBook>(R + "GameWinPanel/Share").gm = gum;
			Add<RotateGuangQuan>(R + "GameWinPanel/GuangQuan");
			TargetGetFromGame summary = Add<TargetGetFromGame>(R + "GameWinPanel/Targets");
			summary.TargetGroup = new GameObject[GoalGroups];
			for (int g = 0; g < GoalGroups; g++)
			{
				string group = R + "GameWinPanel/Targets/Group" + (g + 1);
				summary.TargetGroup[g] = Obj(group, false);
				for (int i = 0; i <= g; i++)
				{
					string slot = group + "/Slot" + i + "/", n = i == 0 ? "" : " " + i;
					Add<UISprite>(slot + "bg");
					Label(slot + "count");
					Obj(slot + "enough" + n, false);
					Obj(slot + "noenough" + n, false);
				}
			}
			GEAControlr gea = Add<GEAControlr>(GM);
			gea.PanelBG = gum.PanelBG;
			gea.Star_on = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				gea.Star_on[i] = Obj(R + "GameWinPanel/Star" + i, false);
				Add<SpritePropertyDi>(R + "GameWinPanel/Star" + i);
			}
		}

		/// <summary>The music and sound switches of the pause panel, relayed through FXToggle.</summary>
		static void BuildSoundButtons(AudioPlayer ap)
		{
			// Off the board, so that they never catch a touch meant for a piece.
			Add<FXToggle>("Sound Buttons").audioPlayer = ap;
			foreach (soundButtonType t in Enum.GetValues(typeof(soundButtonType)))
			{
				Add<BoxCollider>("Sound Buttons/" + t).transform.position = new Vector3(100 + 3 * (int)t, 0, 0);
				Add<FXTracker>("Sound Buttons/" + t).IamA = t;
			}
		}

		// ---- the host's board commands

		static GameManager Board()
		{
			GameManager gm = JMFUtils.gm;
			return gm != null && gm.board != null && Player.ActiveScene == "GameScene" ? gm : null;
		}

		static Vector3 Screen(GameManager gm, int x, int y)
		{
			return Camera.main.WorldToScreenPoint(gm.board[x, y].position);
		}

		static string Check(GameManager gm, params int[] xy)
		{
			if (gm == null)
			{
				return "no board in this scene";
			}
			for (int i = 0; i + 1 < xy.Length; i += 2)
			{
				if (xy[i] < 0 || xy[i + 1] < 0 || xy[i] >= gm.boardWidth || xy[i + 1] >= gm.boardHeight)
				{
					return "no cell " + xy[i] + " " + xy[i + 1] + " on a " + gm.boardWidth + "x" + gm.boardHeight + " board";
				}
			}
			return null;
		}

		/// <summary>A tap on the cell's piece: press and release (or the end of a booster's drag).</summary>
		public static string Tap(int x, int y)
		{
			GameManager gm = Board();
			string error = Check(gm, x, y);
			if (error != null)
			{
				return error;
			}
			Vector3 p = Screen(gm, x, y);
			if (Input.GetMouseButton(0))
			{
				// A press held from "tap <object>" (a booster) is dragged onto the cell and let go there.
				InputFeed.MouseMove(p);
			}
			else
			{
				InputFeed.MouseDown(p);
			}
			InputFeed.MouseUp(p);
			Player.Frames(3);
			return "";
		}

		/// <summary>
		/// A press on a scene object with a collider, such as a booster button (property_one ...).
		/// The press is held, as a finger dragging the booster: the next "tap x y" lets go over that
		/// cell. A reshuffle or a purchase happens on the press itself.
		/// </summary>
		public static string Press(string name)
		{
			GameObject go = GameObject.Find(name);
			if (go == null || go.GetComponent<Collider>() == null)
			{
				return "no object " + name + " to tap";
			}
			if (Input.GetMouseButton(0))
			{
				InputFeed.MouseUp(Input.mousePosition);
			}
			InputFeed.MouseDown(Camera.main.WorldToScreenPoint(go.transform.position));
			Player.Frames(3);
			return "";
		}

		/// <summary>A drag from one cell onto another: press, move, release.</summary>
		public static string Swap(int x1, int y1, int x2, int y2)
		{
			GameManager gm = Board();
			string error = Check(gm, x1, y1, x2, y2);
			if (error != null)
			{
				return error;
			}
			InputFeed.MouseDown(Screen(gm, x1, y1));
			InputFeed.MouseMove(Screen(gm, x2, y2));
			InputFeed.MouseUp(Screen(gm, x2, y2));
			Player.Frames(4);
			return "";
		}

		/// <summary>
		/// The grid, top row first: a digit is a piece's colour slot, a letter before it its kind
		/// (H/V line, B bomb, R rainbow, L lollipop, S silver coin, O balloon, T countdown bomb, C coin, M random monster),
		/// "." an empty cell, "##" a blocker, a blank a hole.
		/// </summary>
		public static string BoardText()
		{
			GameManager gm = Board();
			if (gm == null)
			{
				return "no board in this scene";
			}
			WinningConditions wc = JMFUtils.wc;
			StringBuilder sb = new StringBuilder();
			sb.Append("board " + gm.boardWidth + "x" + gm.boardHeight + ", moves left " + (wc.allowedMoves - gm.moves) + ", score " + gm.score
				+ (gm.isBoardStable() ? "" : ", settling") + "\n");
			for (int y = gm.boardHeight - 1; y >= 0; y--)
			{
				sb.Append(y.ToString().PadLeft(2) + " |");
				for (int x = 0; x < gm.boardWidth; x++)
				{
					sb.Append(" " + Cell(gm.board[x, y]));
				}
				sb.Append("\n");
			}
			sb.Append("    ");
			for (int x = 0; x < gm.boardWidth; x++)
			{
				sb.Append(x.ToString().PadLeft(3));
			}
			return sb.ToString();
		}

		static readonly string[] Kinds = { "NormalPiece", "HorizontalPiece", "VerticalPiece", "BombPiece", "RainbowPiece", "LollipopPiece",
			"LollipopPiece_2", "SilverCoinPiece", "BalloonPiece", "CountDownBoom", "ConiPiece", "RandomMonsterPiece" };
		const string KindLetters = " HVBRLLSOTCM";

		static string Cell(Board b)
		{
			if (b.piece != null)
			{
				PieceDefinition pd = b.piece.pd;
				int k = Array.IndexOf(Kinds, pd.GetType().Name);
				return (k < 0 ? "?" : KindLetters.Substring(k, 1)) + (pd.isMatchable ? b.piece.slotNum.ToString() : " ");
			}
			return b.panel.pnd is EmptyPanel ? "  " : b.panel.isSolid() ? "##" : " .";
		}
	}
}
