/*
 * Drives the home screen and pet room through the host's text commands ("call", "wait", "key",
 * "show"), then checks game statics such as Commondata.coin_count, PetGameData and PlayerPrefs.
 * Some state is set straight through GameDataManager.Instance or SetCoins before a command, and a
 * short "wait" follows wherever a label must catch up. Tests that keep a Game.Folder() open two
 * Game.Home sessions on the same folder, so the second session sees only what the first one saved.
 * Every test calls Game.NoExceptions() as its last step inside the session.
 */
using System.Linq;
using Assets.SimpleAndroidNotifications;
using Host;
using StandIn;
using UnityEngine;
using Xunit;

// The home screen and pet room ("LevelScene"), one test a job, through the host's commands.
public class HomeTests
{
	/// <summary>
	/// Sets the coin total to an exact value by adding the difference, which is negative when
	/// lowering it; with 200 coins, SetCoins(1000) adds 800 and SetCoins(0) adds -200.
	/// </summary>
	static void SetCoins(int coins)
	{
		GameDataManager.Instance.addConin_Count(coins - Commondata.coin_count);
	}

	[Fact]
	public void FirstRunGives200CoinsOnceAndSchedulesTheDailyReminder()
	{
		// Both sessions share this folder, so the second Home starts from what the first one
		// saved.
		string dir = Game.Folder();
		using (Game.Home(dir))
		{
			Assert.Equal(200, Commondata.coin_count);
			Assert.Equal(1, PlayerPrefs.GetInt("HasDailyRewardNotifi", 0));
			// The reminder is found by the id saved in PlayerPrefs, which also checks that the
			// saved id belongs to a scheduled notification.
			int id = PlayerPrefs.GetInt("DailyRewardNotificationID", 0);
			Assert.Contains(NotificationManager.Scheduled, n => n.Id == id && n.Title == "Daily Reward");
		}
		using (Game.Home(dir))
		{
			// Reopening on the same folder must not grant the 200 coins a second time.
			Assert.Equal(200, Commondata.coin_count);
			Game.NoExceptions();
		}
	}

	[Fact]
	public void ChoosingAnOwnedPetShowsItInTheRoomAndSavesIt()
	{
		string dir = Game.Folder();
		using (HostSession s = Game.Home(dir))
		{
			// Only pet 3 is unlocked, so pet 5 stays locked for the check below.
			GameDataManager.Instance.BuyPets(3);
			s.Run("call PanelPetAds.IknowBtnClick");
			s.Run("wait 1");
			s.Run("call PetInfoManager.ShowPetInfo 5");
			// Choosing locked pet 5 leaves the selection at -1, meaning no pet.
			Assert.Equal(-1, PetGameData.current_click_pet_ID);
			s.Run("call PetInfoManager.ShowPetInfo 3");
			Assert.Equal(3, PetGameData.current_click_pet_ID);
			Assert.True(Game.On("UI Root/PetRoom/Pets/Pet3"));
		}
		using (HostSession s = Game.Home(dir))
		{
			// In the second session, the choice of pet 3 and its level label have survived the
			// reload.
			Assert.Contains("PetRoom/PetLv: Lv.1", s.Run("show"));
			Assert.Equal(3, PetGameData.current_click_pet_ID);
			Assert.True(Game.On("UI Root/PetRoom/Pets/Pet3"));
			Assert.False(Game.On("UI Root/PetRoom/Pets/Pet11"));
			Game.NoExceptions();
		}
	}

	[Fact]
	public void UpgradingAPetSpendsCoinsAndTooFewOpenTheShopCoinsTab()
	{
		using (HostSession s = Game.Home())
		{
			GameDataManager.Instance.BuyPets(0);
			s.Run("call PanelPetAds.IknowBtnClick");
			s.Run("wait 1");
			s.Run("call PetInfoManager.ShowPetInfo 0");
			SetCoins(1000);
			s.Run("call UpgradePet.UpgradeButton");
			s.Run("wait 0.2");
			// The label groups thousands, so 1000 reads "1,000".
			Assert.Equal("1,000", Game.Label("PetPanel/CoinNum"));
			s.Run("call UpgradePetCostCoin.OnclickUpgrade");
			// The first upgrade takes pet 0 from level 1 to 2 for 500 coins (1000 → 500), and the
			// panel then names level 3 as the next level.
			Assert.Equal(2, PetGameData.AllPetsLv[0]);
			Assert.Equal(500, Commondata.coin_count);
			s.Run("wait 0.2");
			Assert.Equal("500", Game.Label("PetPanel/CoinNum"));
			Assert.Contains("Info/LvAfter: Lv.3", s.Run("show"));
			// With 500 coins left, the next upgrade is refused: the level and coins stay as they
			// are and the shop's coins tab opens instead.
			s.Run("call UpgradePetCostCoin.OnclickUpgrade");
			Assert.Equal(2, PetGameData.AllPetsLv[0]);
			Assert.Equal(500, Commondata.coin_count);
			Assert.True(Game.On("UI Root/PanelShop/PanelCoins"));
			// Seven direct level-ups (i = 2..8) take pet 0 from level 2 to 9 without spending
			// coins.
			for (int i = 2; i < 9; i++)
			{
				GameDataManager.Instance.ChangePetLevel(0);
			}
			SetCoins(100000);
			s.Run("wait 0.2");
			// Two taps: the first raises the pet to 10 and the second changes nothing, so only one
			// charge is made, PetUpdateLvNeedCoin[9].
			s.Run("call UpgradePetCostCoin.OnclickUpgrade");
			s.Run("call UpgradePetCostCoin.OnclickUpgrade");
			Assert.Equal(10, PetGameData.AllPetsLv[0]);
			Assert.Equal(100000 - PetGameData.PetUpdateLvNeedCoin[9], Commondata.coin_count);
			Game.NoExceptions();
		}
	}

	[Fact]
	public void HatchingUnlocksANewPetOrLevelsUpADuplicate()
	{
		using (HostSession s = Game.Home())
		{
			SetCoins(8000);
			// One hatch costs 4000, so 8000 pays for exactly two.
			s.Run("call PanelPetAds.buyPet");
			s.Run("call BuyPets.buyPets");
			s.Run("wait 2.5");
			Assert.Equal(4000, Commondata.coin_count);
			// Exactly one pet is unlocked, and the hatched pet becomes the selected one.
			Assert.Equal(1, PetGameData.PetUnlockOrNot.Count(x => x == 1));
			Assert.Equal(PetGameData.PetUnlockOrNot.IndexOf(1), PetGameData.current_click_pet_ID);
			Assert.True(Game.On("UI Root/PanelBuyPets/PanelBuyPetOver"));

			// Unlocks all 11 pets (0..10), so the next hatch can only draw a pet already owned.
			for (int i = 0; i < 11; i++)
			{
				GameDataManager.Instance.BuyPets(i);
			}
			// Total of all pet levels before the duplicate hatch, so the rise can be checked
			// whichever pet is drawn.
			int levels = PetGameData.AllPetsLv.Sum();
			s.Run("call BuyPets.CloseBuyPet");
			s.Run("call BuyPets.buyPets");
			s.Run("wait 2.5");
			// The second hatch spends the last 4000, and the duplicate adds one level instead of
			// unlocking a pet.
			Assert.Equal(0, Commondata.coin_count);
			Assert.Equal(levels + 1, PetGameData.AllPetsLv.Sum());
			Assert.True(Game.On("UI Root/PanelBuyPets/PanelBuyPetOver/LvUpgrade"));
			Game.NoExceptions();
		}
	}

	[Fact]
	public void ShopSellsBundlesAndBoostersForCoins()
	{
		using (HostSession s = Game.Home())
		{
			// With only the first-run coins, the hatch is refused and the shop's coins tab opens.
			s.Run("call PanelPetAds.buyPet");
			s.Run("call BuyPets.buyPets");
			Assert.True(Game.On("UI Root/PanelShop/PanelCoins"));
			SetCoins(20000);
			s.Run("call LevelScneShopManager.closeMoCoinsPanel");
			// Bundle 1 costs 10000 (20000 → 10000) and adds three each of property_num_one and
			// property_num_ref.
			s.Run("call LevelScneShopManager.Button_Package_ZuHe1");
			Assert.Equal(10000, Commondata.coin_count);
			Assert.Equal(3, PropertyData.property_num_one);
			Assert.Equal(3, PropertyData.property_num_ref);
			s.Run("call LevelScneShopManager.ButtonBooster");
			Assert.True(Game.On("UI Root/PanelShop/PanelBooster"));
			// Booster V1 costs 6000 (10000 → 4000) and adds three property_num_v; V2 is then
			// refused at 4000 coins, which changes nothing and reopens the coins tab.
			s.Run("call LevelScneShopManager.Button_Booster_PropertyV1");
			Assert.Equal(4000, Commondata.coin_count);
			Assert.Equal(3, PropertyData.property_num_v);
			s.Run("call LevelScneShopManager.Button_Booster_PropertyV2");
			Assert.Equal(4000, Commondata.coin_count);
			Assert.True(Game.On("UI Root/PanelShop/PanelCoins"));
			s.Run("call LevelScneShopManager.ShopHide");
			Assert.False(Game.On("UI Root/PanelShop"));
			Game.NoExceptions();
		}
	}

	[Fact]
	public void MusicAndSoundSwitchOffAndStaySo()
	{
		string dir = Game.Folder();
		using (HostSession s = Game.Home(dir))
		{
			s.Run("call MainButton.MusicButton");
			s.Run("call MainButton.SoundButton");
			Assert.False(GameData.Music_state);
			Assert.False(GameData.Sound_state);
			// Switching sound off also turns off the active AudioPlayer's effects.
			Assert.False(HostSession.Active<AudioPlayer>().enableSoundFX);
		}
		// Same folder: both switches stayed off after the reload, and the sound button shows its
		// off sprite.
		using (HostSession s = Game.Home(dir))
		{
			Assert.False(GameData.Music_state);
			Assert.Equal("SoundOffPNG", HostSession.Active<MainButton>().soundbutton.normalSprite);
			s.Run("call MainButton.MusicButton");
			Assert.True(GameData.Music_state);
			Game.NoExceptions();
		}
	}

	[Fact]
	public void EscapeOpensTheExitPanelWithMoreGames()
	{
		using (HostSession s = Game.Home())
		{
			s.Run("key Escape");
			Assert.True(Game.On("UI Root/ExitPanel"));
			// The exit panel's banner link must point under GameData.googleShareUrl, and opening
			// it returns no output but writes the link to the log.
			s.Run("call ExitRandomAnimation.randomAnimation");
			string url = HostSession.Active<ExitRandomAnimation>().banner_url.text;
			Assert.StartsWith(GameData.googleShareUrl, url);
			Assert.Equal("", s.Run("call MainButton.OpenUrl " + url));
			Assert.Contains(Player.Log, l => l.Contains(url));
			s.Run("call MainButton.ExitNo");
			// Gives the exit panel time to close.
			s.Run("wait 1.2");
			Assert.False(Game.On("UI Root/ExitPanel"));
			Assert.Equal("", s.Run("call MainButton.MoreButton"));
			s.Run("key Escape");
			// A second Escape reopens the exit panel, and quitting reports through the command
			// output.
			Assert.Contains("the game quit", s.Run("call MainButton.QuitGame"));
			Game.NoExceptions();
		}
	}

	[Fact]
	public void ShareWritesItsTextToTheLog()
	{
		using (HostSession s = Game.Home())
		{
			// RatingButton writes a "share: " line to the log that names the current stage, stage
			// 1 on a fresh game.
			s.Run("call MainButton.RatingButton");
			Assert.Contains(Player.Log, l => l.StartsWith("share: ") && l.Contains("I was on 1 Stage"));
			Game.NoExceptions();
		}
	}

	[Fact]
	public void PlayLeadsToTheRoomAndRoomPlayToTheMap()
	{
		using (HostSession s = Game.Home())
		{
			// Play hides the main panel to show the room, and Escape brings the main panel back
			// with page 0 stored as the current page.
			s.Run("call MainButton.PlayButton");
			Assert.False(Game.On("UI Root/MainPanel"));
			s.Run("key Escape");
			Assert.True(Game.On("UI Root/MainPanel"));
			Assert.Equal(0, PetGameData.CurrentPageStay);
			s.Run("wait 0.1");
			// A short wait after returning lets banner 2 be requested and appear on screen.
			Assert.Contains(Player.Log, l => l.EndsWith("banner id:2"));
			Assert.True(GoogleMobileAd.GetBanner(2).IsOnScreen);
			// From the room, play loads the "map" scene and raises GameData.rewardPanel.
			s.Run("call MainButton.RoomPlayButton");
			s.Run("wait 0.1");
			Assert.Equal("map", Player.ActiveScene);
			Assert.True(GameData.rewardPanel);
			Game.NoExceptions();
		}
	}
}
