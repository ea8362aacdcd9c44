using System;
using System.Linq;
using Host;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Pet skills in a level (a piece at the start, moves, a booster, coins) and the in-level
/// tutorial (the first level's pages and guided swap, the booster tutorial), through the
/// host's commands.
/// </summary>
public class PetGuideTests
{
	readonly string folder = Game.Folder();

	static GameManager gm => Game.Gm;

	/// <summary>Opens the level's board with the pet (-1 none) chosen as the pet room does; <paramref name="more"/> sets the rest.</summary>
	HostSession Play(int level, int pet = -1, Action<GameDataManager> more = null)
	{
		return Game.Open(level, d =>
		{
			d.SetCurrentPetId(pet);
			more?.Invoke(d);
		}, folder);
	}

	/// <summary>Raises a pet's level by upgrades, as the pet room does.</summary>
	static void PetLevel(GameDataManager data, int pet, int level)
	{
		while (PetGameData.AllPetsLv[pet] < level)
		{
			data.ChangePetLevel(pet);
		}
	}

	const string Pets = "Background/ChildAndPets/Pets/";

	/// <summary>Plays the best swaps (see <see cref="Game.Best"/>) until done or the level is no longer on.</summary>
	static void PlayUntil(HostSession s, Func<bool> done, params int[] wanted)
	{
		for (int n = 0; n < 40 && !done() && gm.gameState == GameState.GameActive; n++)
		{
			Game.Move(s, Game.Best(wanted));
		}
	}

	static int Cleared() => gm.matchCount.Sum();

	[Fact]
	public void TheChosenPetIsShownAndItsFirstOutingPutsALinePieceOnTheBoard()
	{
		using (HostSession s = Play(2, 0))
		{
			Assert.True(Game.On(Pets + "Pet1"));
			Assert.Equal(1, Enumerable.Range(1, 11).Count(i => Game.On(Pets + "Pet" + i)));
			// The first outing is saved at once, so the next one is left to chance.
			Assert.Equal(1, PetGameData.FirstTakePet[0]);
			Assert.DoesNotContain(gm.board.Cast<Board>(), b => b.piece != null && b.piece.pd is LinePiece);
			PetSkillProduceInGame psp = GameObject.Find("UI Root/PetSkill").GetComponent<PetSkillProduceInGame>();
			Vector3 start = psp.TuoWeiEffect.transform.position;
			// Three seconds in, a trail flies from the pet and the skill card shows, then the piece lands.
			s.Run("wait 12");
			Assert.Single(gm.board.Cast<Board>(), b => b.piece != null && b.piece.pd is LinePiece);
			Assert.IsAssignableFrom<LinePiece>(JMFUtils.wc.selected_temp.piece.pd);
			// The trail is back at its start; two trails landing 0.5 s apart leave neither card up.
			Assert.Equal(start, psp.TuoWeiEffect.transform.position);
			psp.gameObject.SendMessage("ResetEffect", 4, SendMessageOptions.DontRequireReceiver);
			s.Run("wait 0.5");
			psp.gameObject.SendMessage("ResetEffect", 5, SendMessageOptions.DontRequireReceiver);
			s.Run("wait 5");
			Assert.DoesNotContain(psp.SkillsImg, c => c.activeSelf);
		}
	}

	[Fact]
	public void AMovesPetGivesThreeMoreMovesAtTheStart()
	{
		using (HostSession s = Play(2, 7))
		{
			Assert.Equal("20", Game.Label("Top/Moves"));
			s.Run("wait 12");
			Assert.Equal(23, JMFUtils.wc.allowedMoves - gm.moves);
			Assert.Equal("23", Game.Label("Top/Moves"));
			Assert.Equal(1, PetGameData.FirstTakePet[7]);
		}
	}

	[Fact]
	public void ABoosterPetGivesAHammerOnceEnoughPiecesOfItsColourAreCleared()
	{
		using (HostSession s = Play(9, 1, d => PetLevel(d, 1, 10)))
		{
			s.Run("wait 3");
			// Pet 2 at level 10 wants 30 pieces of colour 0; its counter shows what is left.
			UILabel counter = GameObject.Find(Pets + "Pet2/SkillLabel").GetComponent<UILabel>();
			Assert.Equal("30", counter.text);
			Assert.Equal(0, PropertyData.property_num_one);
			PlayUntil(s, () => gm.matchCount[0] >= 30, 0);
			Assert.True(gm.matchCount[0] >= 30);
			s.Run("wait 16");
			Assert.Equal("0", counter.text);
			Assert.Equal(1, PropertyData.property_num_one);
		}
	}

	[Fact]
	public void ACoinPetAddsCoinsOnceEnoughPiecesAreCleared()
	{
		using (HostSession s = Play(12, 5, d => PetLevel(d, 5, 5)))
		{
			s.Run("wait 3");
			int coins = Commondata.coin_count;
			// Pet 6 counts 150 pieces of any colour. Level 12 (26 of colour 3 and four random
			// monsters) lasts long enough when the swaps favour the other colours.
			UILabel counter = GameObject.Find(Pets + "Pet6/SkillLabel").GetComponent<UILabel>();
			Assert.Equal("150", counter.text);
			PlayUntil(s, () => Cleared() >= 150, 0, 1, 2, 4);
			Assert.True(Cleared() >= 150);
			s.Run("wait 1.5");
			Assert.Equal("0", counter.text);
			// Pet 6 at level 5 brings 54 coins.
			Assert.Equal(coins + 54, Commondata.coin_count);
		}
	}

	[Fact]
	public void ABonusPetAddsItsCoinsToTheWinReward()
	{
		using (HostSession s = Play(2, 3))
		{
			s.Run("wait 3");
			WinningConditions wc = JMFUtils.wc;
			for (int i = 0; i < wc.numToGet.Length; i++) gm.matchCount[i] = wc.numToGet[i];
			Game.Move(s, Game.Best());
			Assert.True(wc.isPlayerWon());
			int coins = Commondata.coin_count;
			for (int w = 0; w < 20 && !Game.On("UI Root/GameWinPanel"); w++) s.Run("wait 0.5");
			s.Run("wait 5");
			// A first win gives 200, and pet 4 at level 1 adds 200, counted up on the label.
			Assert.Equal("400", Game.Label("GameWinPanel/Coins/Num"));
			Assert.Equal(coins + 400, Commondata.coin_count);
		}
	}

	[Fact]
	public void TheFirstLevelTutorialTakesOnlyItsSwapAndIsNotShownAgain()
	{
		using (HostSession s = Play(1))
		{
			s.Run("wait 2");
			Assert.True(Guidedata.guide_state);
			Assert.True(Game.On("UI Root/Guide/bg/bg_mormal"));
			Assert.True(Game.On("UI Root/Guide/thumb"));
			Assert.False(Game.On("UI Root/Guide/NextButton"));
			Assert.Equal(GuideTypeData.guidegamelnewplay_label[0, 0, 0], Game.Label("Guide/LabelSprite/Label"));

			// Any other swap is refused while the page is up.
			int[,] before = Game.Colours();
			s.Run(Game.Swaps().First(m => m.Matches && m.ToString() != "swap 3 2 3 3").ToString());
			s.Run("wait 1");
			Assert.Equal(0, gm.moves);
			Assert.Equal(before, Game.Colours());

			s.Run("swap 3 2 3 3");
			s.Run("wait 2");
			Assert.Equal(1, gm.moves);
			Assert.True(gm.matchCount[0] >= 3);
			Assert.Equal(GuideTypeData.guidegamelnewplay_label[0, 1, 0], Game.Label("Guide/LabelSprite/Label"));
			Assert.True(Game.On("UI Root/Guide/NextButton"));
			Assert.False(Game.On("UI Root/Guide/thumb"));

			s.Run("call GuideManager.ShowNextGuide");
			s.Run("wait 1.5");
			Assert.False(Guidedata.guide_state);
			Assert.False(Game.On("UI Root/Guide/bg"));
			Assert.False(Game.On("UI Root/Guide/LabelSprite"));
			Assert.Equal(0, Guidedata.guide_and_level);
			Game.Settle(s);
			s.Run(Game.Best().ToString());
			s.Run("wait 1");
			Assert.Equal(2, gm.moves);
		}
		using (HostSession s = Play(1))
		{
			s.Run("wait 2");
			Assert.Equal(0, Guidedata.guide_and_level);
			Assert.False(Guidedata.guide_state);
			Assert.False(Game.On("UI Root/Guide/bg"));
			Assert.False(Game.On("UI Root/Guide/LabelSprite"));
		}
	}

	/// <summary>Drags a booster from its button on the bar onto a cell and lets go.</summary>
	static void Drag(string booster, int x, int y)
	{
		GameObject button = Player.Objects.First(o => o.name == booster && o.activeInHierarchy && o.GetComponent<BoxCollider>() != null);
		Vector3 cell = Camera.main.WorldToScreenPoint(gm.board[x, y].position);
		InputFeed.MouseDown(Camera.main.WorldToScreenPoint(button.transform.position));
		InputFeed.MouseMove(cell);
		InputFeed.MouseUp(cell);
		Player.Frames(4);
	}

	[Fact]
	public void TheBoosterTutorialGivesAFreeHammerAndGuidesItOntoItsCell()
	{
		using (HostSession s = Play(6))
		{
			Assert.Equal(0, PropertyData.property_num_one);
			s.Run("wait 2");
			Assert.True(Guidedata.guide_state);
			Assert.Equal(1, PropertyData.property_num_one);
			Assert.True(Game.On("UI Root/Guide/bg/bg_one"));
			Assert.True(Game.On("UI Root/Guide/thumb/propertySprite"));
			Assert.Equal(GuideTypeData.guidegamelnewplay_label[5, 0, 0], Game.Label("Guide/LabelSprite/Label"));
			// The thumb drags to the cell the page names.
			TweenPosition thumb = GameObject.Find("UI Root/Guide/thumb").GetComponent<TweenPosition>();
			Assert.Equal(gm.board[3, 3].position, thumb.to);

			// The board waits for the hammer.
			s.Run(Game.Best().ToString());
			s.Run("wait 1");
			Assert.Equal(0, gm.moves);

			// A drop on another cell is refused and leaves the board as it was.
			GamePiece other = gm.board[0, 0].piece;
			Drag("property_one", 0, 0);
			s.Run("wait 1");
			Assert.False(other.destroyed);
			Assert.Equal(1, PropertyData.property_num_one);
			GamePiece hit = gm.board[3, 3].piece;
			Drag("property_one", 3, 3);
			s.Run("wait 2");
			Assert.True(hit.destroyed);
			Assert.Equal(0, PropertyData.property_num_one);
			Assert.False(Guidedata.guide_state);
			Assert.False(Game.On("UI Root/Guide/bg"));
			Assert.Equal(5, Guidedata.guide_and_level);
		}
	}
}
