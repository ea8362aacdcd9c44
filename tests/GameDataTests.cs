/*
 * Checks saved progress by booting the game on a temporary data folder and changing coins,
 * boosters, levels, pets, hearts and guide state through GameDataManager. Each test then asserts
 * both the in-memory statics and the stored GameDataEditor records. Tests that open a second
 * session on the same folder show that the values were written, not just held in statics.
 */
using System.Collections.Generic;
using GameDataEditor;
using Host;
using Xunit;

/// <summary>
/// Saved progress (GameDataEditor data through GameDataManager) across launches, clean all data,
/// and GameDataManager's own rules.
/// </summary>
public class GameDataTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own empty folder, and every
	/// session one test opens shares it.
	/// </summary>
	readonly string folder = Game.Folder();

	HostSession Start() => Game.Boot(folder);

	static GDEglobal_dataData SavedGlobal()
	{
		GDEglobal_dataData data;
		// Reading the stored record instead of the statics shows what was actually written. The
		// assert fails if the record is missing.
		Assert.True(GDEDataManager.DataDictionary.TryGetCustom(GDEItemKeys.global_data_global_item, out data));
		return data;
	}

	static GDEPets_DataData SavedPets()
	{
		GDEPets_DataData data;
		Assert.True(GDEDataManager.DataDictionary.TryGetCustom(GDEItemKeys.Pets_Data_PetsDatas, out data));
		return data;
	}

	[Fact]
	public void ProgressSurvivesARestart()
	{
		int coins;
		using (Start())
		{
			GameDataManager gdm = GameDataManager.Instance;
			gdm.addConin_Count(1234);
			coins = Commondata.coin_count;
			// Each character is one won level's stars, so "31" gives level 1 three stars and level
			// 2 one. SetLevelStars takes a zero-based index, so (1, 2) raises level 2 to two
			// stars, which getLevelStars(2) reads back one-based.
			gdm.SyncLevelData("31".ToCharArray());
			gdm.SetLevelStars(1, 2);
			gdm.SetCurrentPetId(4);
			// Pet levels start at 1 here, so one call should leave pet 4 at level 2.
			gdm.ChangePetLevel(4);
		}

		using (Start())
		{
			Assert.Equal(coins, Commondata.coin_count);
			Assert.Equal(2, GameData.level_infos.Count);
			Assert.Equal(3, GameDataManager.Instance.getLevelStars(1));
			Assert.Equal(2, GameDataManager.Instance.getLevelStars(2));
			Assert.Equal(4, PetGameData.current_click_pet_ID);
			Assert.Equal(2, PetGameData.AllPetsLv[4]);
			Assert.Equal(coins, SavedGlobal().coin_count);
			Assert.Equal(4, SavedPets().currentPetId);
		}
	}

	[Fact]
	public void CleanAllDataBringsTheDefaultsBack()
	{
		using (HostSession session = Game.Home(folder))
		{
			GameDataManager gdm = GameDataManager.Instance;
			gdm.addConin_Count(5000);
			gdm.addPropertyNumNine(2);
			gdm.SyncLevelData("333".ToCharArray());
			gdm.setLevelNum(3);
			gdm.SetCurrentPetId(2);
			gdm.BuyPets(2);
			gdm.ChangePetLevel(2);
			gdm.decrHeartNum();
			gdm.setHeartTime("1700000000");
			gdm.ChangeGuideLevelgameL(6);
			gdm.UnlockMission(0, 1);

			// The clean runs as a button click through the host; an empty answer means the command
			// reported nothing.
			Assert.Equal("", session.Run("call MainButton.CleanAllData"));

			Assert.Equal(0, Commondata.coin_count);
			Assert.Equal(0, PropertyData.property_num_nine);
			Assert.Empty(GameData.level_infos);
			Assert.Equal(1, gdm.getCurrentLevelNum());
			Assert.Equal(-1, PetGameData.current_click_pet_ID);
			// The defaults are eleven pets, all locked (0), each at level 1.
			Assert.Equal(new List<int>(new int[11]), PetGameData.PetUnlockOrNot);
			Assert.All(PetGameData.AllPetsLv, lv => Assert.Equal(1, lv));
			Assert.Equal(5, gdm.getHeartNum());
			Assert.Equal("0", gdm.getHeartTime());
			Assert.Equal(-1, Guidedata.guide_and_level);
			Assert.Equal(0, GameData.MissionLockOrNot[0]);
			Assert.Equal(0, gdm.getLevelNumber());
		}
		// Reopening the same folder shows the clean also reached storage.
		using (Start())
		{
			Assert.Equal(0, SavedGlobal().coin_count);
			Assert.Empty(SavedGlobal().level_infos);
			Assert.Equal(-1, SavedPets().currentPetId);
		}
	}

	[Fact]
	public void CoinsAndBoosters()
	{
		using (Start())
		{
			GameDataManager gdm = GameDataManager.Instance;
			int coins = Commondata.coin_count;
			gdm.addConin_Count(300);
			Assert.Equal(coins + 300, Commondata.coin_count);
			// Coins are not clamped: coins + 300 - coins - 350 leaves -50.
			gdm.addConin_Count(-coins - 350);
			Assert.Equal(-50, Commondata.coin_count);

			gdm.addPropertyNumOne(3);
			gdm.addPropertyNumNine(2);
			gdm.addPropertyNumH(1);
			gdm.addPropertyNumV(4);
			gdm.addPropertyNumRef(5);
			Assert.Equal(new[] { 3, 2, 1, 4, 5 }, new[] { PropertyData.property_num_one, PropertyData.property_num_nine,
				PropertyData.property_num_h, PropertyData.property_num_v, PropertyData.property_num_ref });
			gdm.addPropertyNumOne(-1);
			gdm.addPropertyNumNine(-5);
			gdm.addPropertyNumH(-2);
			gdm.addPropertyNumV(-4);
			gdm.addPropertyNumRef(-9);
			// Boosters stop at zero instead: 3-1=2, 2-5, 1-2 and 5-9 give 0, and 4-4 gives 0.
			Assert.Equal(new[] { 2, 0, 0, 0, 0 }, new[] { PropertyData.property_num_one, PropertyData.property_num_nine,
				PropertyData.property_num_h, PropertyData.property_num_v, PropertyData.property_num_ref });

			// The arguments go to coins, then ref, one, nine, h and v, so the order differs from
			// the addProperty calls above.
			gdm.SyncData(700, 1, 2, 3, 4, 5);
			GDEglobal_dataData saved = SavedGlobal();
			Assert.Equal(new[] { 700, 1, 2, 3, 4, 5 }, new[] { saved.coin_count, saved.property_ref, saved.property_num_one,
				saved.property_num_nine, saved.property_num_h, saved.property_num_v });
		}
	}

	[Fact]
	public void LevelInfos()
	{
		using (Start())
		{
			GameDataManager gdm = GameDataManager.Instance;
			Assert.Equal(0, gdm.GetLevelInfoCount());
			Assert.Equal(1, gdm.getCurrentLevelNum());

			gdm.SyncLevelData("302".ToCharArray());
			Assert.Equal(3, gdm.GetLevelInfoCount());
			// A synced level holds stars, score and play count; the test expects score 100 and one
			// play for each.
			Assert.Equal(new List<int> { 3, 100, 1 }, gdm.GetLevelInfo(0));
			Assert.Equal(2, gdm.getLevelStars(3));
			// A level past those saved reads as zero stars.
			Assert.Equal(0, gdm.getLevelStars(4));

			gdm.SetLevelStars(1, 1);
			gdm.SetLevelScores(1, 4200);
			gdm.SetLevelPlayNum(1, 7);
			// Index 3 is past the three saved levels, and the count check below expects it not to
			// add a level.
			gdm.SetLevelStars(3, 3);
			Assert.Equal(new List<int> { 1, 4200, 7 }, gdm.GetLevelInfo(1));
			Assert.Equal(3, gdm.GetLevelInfoCount());
			Assert.Equal(new List<int> { 1, 4200, 7 }, SavedGlobal().level_infos[1]);
		}
	}

	[Fact]
	public void HeartsAndTheirTime()
	{
		using (Start())
		{
			GameDataManager gdm = GameDataManager.Instance;
			Assert.Equal(5, gdm.getHeartNum());
			Assert.Equal("0", gdm.getHeartTime());

			gdm.decrHeartNum();
			gdm.decrHeartNum();
			// From the default 5, two decrements leave 3. The same value shows in Commondata and
			// the stored record, and the time string is kept as given.
			gdm.setHeartTime("1700000000");
			Assert.Equal(3, gdm.getHeartNum());
			Assert.Equal(3, Commondata.HeartNumber);
			Assert.Equal(3, SavedGlobal().heart_num);
			Assert.Equal("1700000000", SavedGlobal().heart_time);
		}
	}
}
