/*
 * Builds the "LevelScene" hierarchy path by path through SceneKit, adding each script and setting
 * its fields to the objects and labels it uses, then calls SceneKit.Fill last. Build makes the
 * camera, the home panels and the pet room first, because the room and its play panel are later
 * handed to the pet-ad popup and the pet panel. The helpers then build the pet panel, the egg
 * panel, the shop and the animals, and the first two return the root object their caller stores.
 * Every per-pet array is sized by PetCount, and objects named with a pet index run from 0 to
 * PetCount - 1.
 */
using UnityEngine;

namespace Host
{
	/// <summary>
	/// "LevelScene": the home screen (main panel, more and exit panels) over the pet room, with the
	/// pet-ad popup, the pet panel (pet infos, skills, upgrade panels), the egg hatching panel and
	/// the shop. Hidden panels are built inactive; the tap animals stand in front of the camera.
	/// </summary>
	public static class LevelSceneBuilder
	{
		/// <summary>
		/// Prefix for every UI path under the NGUI root. For example, R + "MainPanel" gives "UI
		/// Root/MainPanel".
		/// </summary>
		const string R = "UI Root/";
		/// <summary>
		/// Sizes every per-pet array below, so pets are indexed 0 to 10.
		/// </summary>
		const int PetCount = 11;

		public static void Build()
		{
			Scenes.MainCamera();
			SceneKit.Add<AudioPlayer>("UI Root");
			SceneKit.Add<Area730.CrossPromo.CrossPromoController>("CrossPromo");

			// Main panel, more panel and exit panel.
			MainButton main = SceneKit.Add<MainButton>("UI Root");
			main.MainPanel = SceneKit.Obj(R + "MainPanel");
			main.musicbutton = SceneKit.Add<UIButton>(R + "MainPanel/MusicButton");
			main.soundbutton = SceneKit.Add<UIButton>(R + "MainPanel/SoundButton");
			main.moreButton = SceneKit.Obj(R + "MainPanel/MoreButton");
			SceneKit.Obj(R + "MainPanel/PlayButton");
			main.MorePanel = SceneKit.Obj(R + "MorePanel");
			SceneKit.Add<Animation>(R + "MorePanel");
			main.ExitPanel = SceneKit.Obj(R + "ExitPanel", false);
			SceneKit.Add<Animation>(R + "ExitPanel");
			ExitRandomAnimation exit = SceneKit.Add<ExitRandomAnimation>(R + "ExitPanel");
			exit.app_urls = new string[3];
			exit.banners = new GameObject[3];
			// Builds three more-games entries. Index i pairs Banner i with a URL ending in i + 1,
			// so i = 0 pairs Banner0 with the URL ending "moregames1".
			for (int i = 0; i < 3; i++)
			{
				exit.app_urls[i] = GameData.googleShareUrl + "com.example.moregames" + (i + 1);
				exit.banners[i] = SceneKit.Obj(R + "ExitPanel/Banner" + i);
			}
			exit.banner_url = SceneKit.Label(R + "ExitPanel/BannerUrl");

			// The pet room: the equipped pet (slot 11 when there is none), its level, the play button.
			PetRoomScript room = SceneKit.Add<PetRoomScript>(R + "PetRoom");
			// The array has twelve slots, one more than PetCount, so index 11 exists beside pets 0
			// to 10.
			room.PetKinds = new GameObject[12];
			for (int i = 0; i < 12; i++)
			{
				room.PetKinds[i] = SceneKit.Obj(R + "PetRoom/Pets/Pet" + i);
			}
			room.PetLv = SceneKit.Label(R + "PetRoom/PetLv").gameObject;
			// Kept in a local because the pet-ad popup below takes this same object as its
			// playPanel.
			GameObject playPanel = SceneKit.Obj(R + "PetRoom/PlayPanel");
			SceneKit.Obj(R + "PetRoom/PlayPanel/RoomPlayButton");

			// The pet-ad popup waits off-screen; its "I know" button leads to the pet panel.
			PanelPetAds ads = SceneKit.Add<PanelPetAds>(R + "PanelPetAds");
			ads.transform.localPosition = new Vector3(0, 836, 0);
			ads.petBg = SceneKit.Add<UI2DSprite>(R + "PanelPetAds/PetBg");
			ads.name = SceneKit.Label(R + "PanelPetAds/Name");
			ads.discriable = SceneKit.Label(R + "PanelPetAds/Description");
			ads.playPanel = playPanel;
			// The pet panel is built only after the room exists, since its info manager keeps the
			// room; the returned panel root is what the popup stores.
			ads.PetPanel = BuildPetPanel(room);
			ads.BuyPetsPanel = BuildBuyPetsPanel();

			BuildShop();
			BuildAnimals();
			// Called once, after every builder in this file has added its objects and components.
			SceneKit.Fill();
		}

		// The pet list with its locks, one info page per pet, the skill popup and the upgrade panels.
		static GameObject BuildPetPanel(PetRoomScript room)
		{
			string p = R + "PetPanel/";
			// The info, lock and upgrade managers all sit on this one object, and their arrays are
			// sized together to PetCount.
			GameObject panel = SceneKit.Obj(R + "PetPanel", false);
			PetInfoManager info = SceneKit.Add<PetInfoManager>(R + "PetPanel");
			PetDataManager locks = SceneKit.Add<PetDataManager>(R + "PetPanel");
			UpgradePet upgrade = SceneKit.Add<UpgradePet>(R + "PetPanel");
			info.petRoom = room;
			// Index 0 is the locked bar and index 1 the owned bar.
			info.downBars = new[] { SceneKit.Obj(p + "DownBarLocked"), SceneKit.Obj(p + "DownBarOwned") };
			info.pets = new GameObject[PetCount];
			locks.PetLocks = new GameObject[PetCount];
			upgrade.upgradePanels = new GameObject[PetCount];
			SceneKit.Label(p + "CoinNum");
			SceneKit.Add<PetPanelCoinNum>(p + "CoinNum");
			// A single skill popup is shared: every SkillInfo of every pet points at it.
			GameObject skillPanel = SceneKit.Obj(p + "PanelSkillInfo", false);
			SceneKit.Label(p + "PanelSkillInfo/Num");
			SceneKit.Add<UpdateSkillNum>(p + "PanelSkillInfo/Num");
			for (int i = 0; i < PetCount; i++)
			{
				string pet = p + "Infos/Pet" + i + "/";
				locks.PetLocks[i] = SceneKit.Obj(p + "PetButtons/Pet" + i + "/Lock");
				info.pets[i] = SceneKit.Obj(p + "Infos/Pet" + i);
				SceneKit.Label(pet + "Name", GameData.PetName[i]);
				SceneKit.Label(pet + "Lv");
				SceneKit.Add<PetInfoLevel>(pet + "Lv");
				// Only pets 4, 5, 6, 9 and 10 get a coin-skill label; the others have none.
				if (i == 4 || i == 5 || i == 6 || i == 9 || i == 10)
				{
					SceneKit.Label(pet + "CoinSkill");
					SceneKit.Add<UpdateSkillCoinSingle>(pet + "CoinSkill");
				}
				// Skill count by pet index: pets 0 to 3 have one skill, 4 to 8 have two, and 9 and
				// 10 have three. For i = 6 this gives 2, so Skill1 and Skill2 are built, numbered
				// from 1.
				int skills = i < 4 ? 1 : i < 9 ? 2 : 3;
				for (int k = 1; k <= skills; k++)
				{
					SkillInfo skill = SceneKit.Add<SkillInfo>(pet + "Skill" + k);
					skill.PetSkillNum = k;
					skill.skill_info = skillPanel;
				}
				// Each pet's upgrade panel sits beside Infos as PanelUpgrade i and gets one row
				// per skill, matching the count above.
				upgrade.upgradePanels[i] = BuildUpgradePanel(p + "PanelUpgrade" + i, skills);
			}
			return panel;
		}

		static GameObject BuildUpgradePanel(string p, int skills)
		{
			// The effect and the MAX label are built hidden, unlike the upgrade button.
			GameObject panel = SceneKit.Obj(p, false);
			SceneKit.Label(p + "/Cost");
			UpgradePetCostCoin cost = SceneKit.Add<UpgradePetCostCoin>(p + "/Cost");
			cost.UpgradeEffect = SceneKit.Obj(p + "/UpgradeEffect", false);
			cost.UpgradeButton = SceneKit.Obj(p + "/UpgradeButton");
			SceneKit.Label(p + "/Max", "MAX");
			cost.MaxLabel = SceneKit.Obj(p + "/Max", false);
			// k runs from 1 to skills, so each row's skill_num matches its Skill k path. The
			// stored slider object is the one the UISlider was added to.
			for (int k = 1; k <= skills; k++)
			{
				string s = p + "/Skill" + k;
				UpgradePetPanelUiChange row = SceneKit.Add<UpgradePetPanelUiChange>(s);
				row.skill_num = k;
				row.BeforeUpgradeLabel = SceneKit.Label(s + "/Before").gameObject;
				row.AfterUpgradeLabel = SceneKit.Label(s + "/After").gameObject;
				row.Silder = SceneKit.Add<UISlider>(s + "/Slider").gameObject;
				SceneKit.Obj(s + "/Slider/SilderThumb");
			}
			UpgradePetInfoPanelUiChange lv = SceneKit.Add<UpgradePetInfoPanelUiChange>(p + "/Info");
			// The level info row always gets skill_num 1, whatever the pet's skill count.
			lv.skill_num = 1;
			lv.lv_before = SceneKit.Label(p + "/Info/LvBefore").gameObject;
			lv.lv_after = SceneKit.Label(p + "/Info/LvAfter").gameObject;
			lv.lv_before_num = SceneKit.Label(p + "/Info/NumBefore").gameObject;
			lv.lv_after_num = SceneKit.Label(p + "/Info/NumAfter").gameObject;
			UnlockUpgradeSilder unlock = SceneKit.Add<UnlockUpgradeSilder>(p + "/Unlock");
			// The lock markers for 5 and 8 start shown, while their unlock counterparts start
			// hidden.
			unlock.LockSilder_5 = SceneKit.Obj(p + "/Unlock/Lock5");
			unlock.LockSilder_8 = SceneKit.Obj(p + "/Unlock/Lock8");
			unlock.UnlockSilder_5 = SceneKit.Obj(p + "/Unlock/Unlock5", false);
			unlock.UnlockSilder_8 = SceneKit.Obj(p + "/Unlock/Unlock8", false);
			return panel;
		}

		// The egg: hatching plays the effect, then reveals the pet with its grade.
		static GameObject BuildBuyPetsPanel()
		{
			string p = R + "PanelBuyPets/";
			GameObject panel = SceneKit.Obj(R + "PanelBuyPets", false);
			BuyPets buy = SceneKit.Add<BuyPets>(R + "PanelBuyPets");
			// Uses the same path as BuildShop later, so the egg panel's ShopPanel and the shop
			// builder both name "UI Root/PanelShop".
			buy.ShopPanel = SceneKit.Obj(R + "PanelShop", false);
			buy.PanelBuyPet = SceneKit.Obj(p + "PanelBuyPet");
			SceneKit.Add<Animation>(p + "PanelBuyPet/Egg");
			SceneKit.Add<EggSound>(p + "PanelBuyPet/Egg");
			buy.Effect = SceneKit.Obj(p + "Effect", false);
			SceneKit.Add<ParticleSystem>(p + "Effect");
			// The result page and all eleven result pets start hidden; the pets are indexed 0 to
			// 10, like the pet panel's infos.
			buy.PanelBuyPetOver = SceneKit.Obj(p + "PanelBuyPetOver", false);
			buy.pets = new GameObject[PetCount];
			for (int i = 0; i < PetCount; i++)
			{
				buy.pets[i] = SceneKit.Obj(p + "PanelBuyPetOver/Pet" + i, false);
			}
			buy.PetGrade = SceneKit.Label(p + "PanelBuyPetOver/Grade");
			// The label is created with its text and then switched off.
			buy.label_oldpet = SceneKit.Label(p + "PanelBuyPetOver/OldPet", "You already have this pet").gameObject;
			buy.label_oldpet.SetActive(false);
			buy.lvUpgrade = SceneKit.Obj(p + "PanelBuyPetOver/LvUpgrade", false);
			buy.lv_before = SceneKit.Label(p + "PanelBuyPetOver/LvUpgrade/Before");
			buy.lv_after = SceneKit.Label(p + "PanelBuyPetOver/LvUpgrade/After");
			return panel;
		}

		// The shop: bundles, boosters and coin packs, a tab arrow and the coin count.
		static void BuildShop()
		{
			string p = R + "PanelShop/";
			// Of the three shop pages, only the package page is built shown; the booster and coin
			// pages start hidden.
			SceneKit.Obj(R + "PanelShop", false);
			LevelScneShopManager shop = SceneKit.Add<LevelScneShopManager>(R + "PanelShop");
			shop.PM = SceneKit.Add<PurchasesManager>(R + "PanelShop");
			shop.PM.panel_loading = SceneKit.Obj(p + "Loading", false);
			shop.panel_package = SceneKit.Obj(p + "PanelPackage");
			shop.panel_booster = SceneKit.Obj(p + "PanelBooster", false);
			shop.panel_coins1 = SceneKit.Obj(p + "PanelCoins", false);
			PurchasesShowControl packs = SceneKit.Add<PurchasesShowControl>(p + "PanelCoins");
			// Eight coin-pack images, Pack0 to Pack7.
			packs.image_list = new UISprite[8];
			for (int i = 0; i < 8; i++)
			{
				packs.image_list[i] = SceneKit.Add<UISprite>(p + "PanelCoins/Pack" + i);
			}
			shop.button_package = SceneKit.Add<UIButton>(p + "ButtonPackage").gameObject;
			shop.button_booster = SceneKit.Add<UIButton>(p + "ButtonBooster").gameObject;
			shop.jian_tou = SceneKit.Add<TweenPosition>(p + "Arrow").gameObject;
			shop.effect_button = SceneKit.Prefab("ButtonEffect");
			shop.coinNum = SceneKit.Label(p + "CoinNum");
			// Home has no lives panel; the shop's return to it finds a hidden blank.
			shop.heartPanel = SceneKit.Obj(R + "HeartPanel", false);
		}

		// The tap animals play "click" when tapped; the lion holds its pose.
		static void BuildAnimals()
		{
			string[] names = { "Goat", "Skunk", "Squirrel", "Daxiang", "Raccoon" };
			for (int i = 0; i < names.Length; i++)
			{
				string path = "Animals/" + names[i];
				// x = -4 + 2i spaces the five animals 2 units apart on y = -3: Goat at -4, Skunk
				// at -2, Squirrel at 0, Daxiang at 2 and Raccoon at 4.
				SceneKit.Obj(path).transform.position = new Vector3(-4 + 2 * i, -3, 0);
				SceneKit.Add<BoxCollider>(path);
				SceneKit.Add<Animation>(path);
			}
			SceneKit.Add<GoatAnimation>("Animals/Goat");
			SceneKit.Add<SkunkAnimation>("Animals/Skunk");
			SceneKit.Add<SquirrelAnimation>("Animals/Squirrel");
			SceneKit.Add<DaxiangAnimation>("Animals/Daxiang");
			SceneKit.Add<RaccoonAnimation>("Animals/Raccoon");
			// The lion is not in the list above, so it gets no collider, Animation or position. It
			// gets only an Animator and its state script, set to 1.
			SceneKit.Add<Animator>("Animals/Lion");
			SceneKit.Add<ChangeLionState>("Animals/Lion").Lion_state = 1;
		}
	}
}
