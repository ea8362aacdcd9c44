using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The level's goals and limits, read from the level file by LevelMapManager, and the watch that
/// decides when the level is won or lost. It sits on the GameManager object beside GameUIManager.
/// The board lowers the "...Need" counts and gm.matchCount as pieces are collected; routineCheck
/// looks at them whenever the board is still.
/// </summary>
public class WinningConditions : MonoBehaviour {

	// level file: <LevelTarget> (LevelMapManager reads and writes these by name)
	public bool startGameImmediately;
	public bool isMultiCollectGame;
	public bool isTimerGame;
	public float TimeGiven;
	public bool isMaxMovesGame;
	public int allowedMoves;

	public bool isScoreGame;
	public bool scoreRequiredWin;
	public bool scoreEndsGame;
	public int scoreToReach;
	public int scoreMilestone2;
	public int scoreMilestone3;

	public bool isClearShadedGame;
	public bool shadesRequiredWin;
	public int shadesRequiredNeed;
	public bool shadesEndsGame;

	public bool isGetTypesGame;
	public bool typesRequiredWin;
	public bool typeEndsGame;
	public int[] numToGet = new int[0];

	public bool isAttackBearGame;
	public bool isHaveAttackCount;
	public int AttackCount;

	public bool isTreasureGame;
	public bool treasureRequiredWin;
	public bool treasureEndsGame;
	public int[] spawnTreasuerType = new int[0];
	public int numOfTreasures;
	// Level files set these for treasure levels only; random monsters spawn by these defaults.
	public int maxOnScreen = 2;
	public int chanceToSpawn = 20;
	public List<Vector2> treasureGoal = new List<Vector2>();

	public bool isChristmasTreeGame;
	public bool christmasTreeRequiredWin;
	public int christmasTreeRequiredNeed;
	public bool christmasTreeEndsGame;

	public bool isUpMonsterGame;
	public bool upMonsterRequiredWin;
	public bool upMonsterEndsGame;
	public bool[] numOfupMonster = new bool[0];
	public int upMonsterMaxOnScreen;
	public int upMonsterChanceToSpawn;
	public List<Vector2> upMonsterGoal = new List<Vector2>();
	public int[] upMonsterCollected = new int[0];

	public bool isHaveCountDownBoom;
	public int countDownBoomSpawn;
	public int BoomMoves;

	public bool isBossGame;
	public bool isBossRequiredWin;
	public bool bossEndGame;
	public int totalbloodcount;

	public bool isColorJellyGame;
	public bool isColorJellyRequiredWin;
	public bool isColorJellyEnd;
	public int needColorJelly;

	public bool isJellyGame;
	public bool isJellyRequiredWin;
	public bool isJellyEnd;
	public int needJelly;

	public bool isHavePopPiece;
	public int PopPieceSpawn;
	public int CoinSpawn;

	public bool isCollectSpecialHV;
	public bool SpecialHVRequiredWin;
	public int SpecialHVNeed;
	public bool isCollectSpecialBoom;
	public bool SpecialBoomRequiredWin;
	public int SpecialBoomNeed;
	public bool isCollectSpecialRainbow;
	public bool SpecialRainbowRequiredWin;
	public int SpecialRainbowNeed;

	public bool isRandomMonsterGame;
	public bool randomMonsterRequiredWin;
	public int randomMonsterNeed;

	public bool isLollipopGame;
	public bool LollipopRequiredWin;
	public int lollipopNeed;

	public bool CanDropCoin;
	public bool CanPopLeftSteps;

	public bool isSilverCoinGame;
	public bool isCollectSilverCoin;
	public bool SilverCoinRequiredWin;
	public int silverCoinNeed;
	public bool CanDropSilverCoin;
	public int SilverCoinSpawn;

	public bool isSnowMonsterGame;
	// Stored in the level file as "isOctopusGame".
	public bool isOctopusPanelGame;
	public bool isCollectChocolate;
	public bool ChocolateRequiredWin;
	public int chocolateNeed;

	// play state
	public GameObject BossPanelobj;
	public GameObject[] snowMonsterObjectList = new GameObject[0];
	[HideInInspector]
	public bool GameOverWithOutSpecial;
	[HideInInspector]
	public bool isBossDead;
	/// <summary>0 while the continue panel waits, 1 when a continue was taken, 2 when it was refused.</summary>
	[HideInInspector]
	public int isBuy;
	/// <summary>Why play stopped: 0 no moves left, 1 time up, 2 the monster won, 3 the time bomb went off.</summary>
	[HideInInspector]
	public int noMoreType;
	[HideInInspector]
	public Board selected_temp;
	[HideInInspector]
	public List<BoardPanel> SnowPanelList = new List<BoardPanel>();
	[HideInInspector]
	public int[] snowMonsterBlood = new int[0];
	[HideInInspector]
	public List<BoardPanel>[] snowNoActiveList = new List<BoardPanel>[0];

	private GameManager gm;
	private GameUIManager gum;
	private bool started;
	private bool checking;
	private bool playerWon;
	private bool isGameOver;
	private bool boomTriggered;
	private bool monsterWon;
	private float timeUsed;
	private int shownTime = -1;
	private int lastMoves;
	private int bearLife = -1;
	private int shownBlood = -1;
	private int goalsDone;

	void Awake () {
		gm = GetComponent<GameManager>();
		gum = GetComponent<GameUIManager>();
	}

	void Update () {
		// The clock runs on game time, so the pause panel (timeScale 0) stops it.
		if (isTimerGame && started && !isGameOver && gm.gameState == GameState.GameActive) {
			timeUsed = Mathf.Min(timeUsed + Time.deltaTime, TimeGiven);
		}
	}

	/// <summary>
	/// Starts play, and starts it again after a continue: input on, clock running, routineCheck
	/// watching. GameUIManager starts routineCheck by name after a continue as well; only one runs.
	/// </summary>
	public void startThisGame () {
		gm.gameState = GameState.GameActive;
		gm.canMove = true;
		isGameOver = false;
		boomTriggered = false;
		monsterWon = false;
		if (!started) {
			started = true;
			lastMoves = gm.moves;
			initSnowMonsters();
			if (isAttackBearGame) {
				gum.makeBearAnimationIdle();
			} else {
				gum.makeAinmationIdle();
			}
		}
		if (isTimerGame) {
			shownTime = -1;
		}
		StartCoroutine("routineCheck");
	}

	public IEnumerator routineCheck () {
		if (checking) {
			yield break;
		}
		checking = true;
		while (gm.gameState == GameState.GameActive && !isGameOver) {
			watchMovesAndGoals();
			bool outOfMoves = isMaxMovesGame && allowedMoves - gm.moves <= 0;
			bool outOfTime = isTimerGame && TimeGiven - timeUsed <= 0;
			bool playStops = outOfMoves || outOfTime || boomTriggered || monsterWon;
			if (playStops) {
				// No more swaps; the last cascade still counts toward the goals.
				gm.canMove = false;
			}
			if (gm.isBoardStable()) {
				if (goalsMet() && (goalEndsGame() || outOfMoves || outOfTime)) {
					checking = false;
					StartCoroutine(playerWins());
					yield break;
				}
				if (playStops) {
					noMoreType = monsterWon ? 2 : boomTriggered ? 3 : outOfMoves ? 0 : 1;
					isBuy = 0;
					setIsGameOver(true);
					gum.showBuyMorePanel(noMoreType);
					break;
				}
			}
			yield return new WaitForSeconds(0.2f);
		}
		checking = false;
	}

	IEnumerator playerWins () {
		playerWon = true;
		isGameOver = true;
		GameOverWithOutSpecial = true;
		gm.canMove = false;
		gm.gameState = GameState.GameFinalizing;
		gum.showTargetComplete();
		if (isAttackBearGame) {
			gum.makeBearAnimationHit();
		} else {
			gum.makeAinmationWin();
		}
		float shown = Time.time + 1.5f;
		// The finale of a level that drops coins: each move left turns a piece into a line piece,
		// they go off together, and coins may drop into the cleared cells meanwhile.
		if (CanDropCoin && isMaxMovesGame && allowedMoves > gm.moves) {
			GameOverWithOutSpecial = false;
			for (int left = allowedMoves - gm.moves; left > 0; left--) {
				randomSpecial(gm.pieceTypes[Random.Range(1, 3)]);
				gm.destroyInTime(selected_temp, 0.1f, 10);
			}
			gum.updateMovedLable(0);
			do {
				yield return new WaitForSeconds(0.1f);
			} while (!gm.isBoardStable());
			GameOverWithOutSpecial = true;
		}
		yield return new WaitForSeconds(Mathf.Max(0f, shown - Time.time));
		if (isAttackBearGame) {
			gum.hideBearAndUI();
		}
		gm.gameState = GameState.GameOver;
		gum.showWinOrLose(true, gm.score);
	}

	/// <summary>
	/// Per move: the bear's attack countdown. Whenever the goals move: the boss's blood bar, the
	/// bear's life bar and the girl's cheer for each goal finished, and the clock label each second.
	/// </summary>
	void watchMovesAndGoals () {
		if (gm.moves > lastMoves && isAttackBearGame && isHaveAttackCount) {
			for (int i = lastMoves; i < gm.moves; i++) {
				gum.countdonwAttack();
			}
		}
		lastMoves = gm.moves;

		int total = 0, left = 0, done = 0;
		foreach (List<int> row in gum.typeList) {
			int rowLeft = goalLeft(row);
			total += row[2];
			left += Mathf.Clamp(rowLeft, 0, row[2]);
			if (rowLeft <= 0) {
				done++;
			}
		}
		if (done > goalsDone && done < gum.typeList.Count) {
			gum.makeAinmationWinOnce();
		}
		goalsDone = done;
		if (isBossGame) {
			// The bear of a boss level has the boss's blood for its life.
			int blood = bossBlood();
			if (blood <= 0 && !isBossDead) {
				// The boss's death counts toward the star bar.
				gum.typeCurrentCount++;
				gum.updateScoreLable(gm.score);
			}
			isBossDead = blood <= 0;
			total = totalbloodcount;
			left = blood;
			if (blood != shownBlood) {
				shownBlood = blood;
				showBloodBar();
			}
		}
		if (isAttackBearGame && left != bearLife) {
			if (bearLife >= 0) {
				gum.makeBearAnimationHit();
			}
			bearLife = left;
			gum.updateBearLife(total, left);
		}
		if (isTimerGame) {
			int secondsLeft = Mathf.CeilToInt(TimeGiven - timeUsed);
			if (secondsLeft != shownTime) {
				shownTime = secondsLeft;
				gum.updateTimeLable(secondsLeft);
			}
		}
	}

	/// <summary>What is still to collect for one goal row of GameUIManager.typeList ([kind, index, required]).</summary>
	public int goalLeft (List<int> row) {
		switch (row[0]) {
		case 1: return numToGet[row[1]] - gm.matchCount[row[1]];
		case 2: return randomMonsterNeed;
		case 3: return spawnTreasuerType[row[1]];
		case 4: return shadesRequiredNeed;
		case 5: return isBossDead ? 0 : 1;
		case 6: return upMonsterCollected[row[1]];
		case 7: return lollipopNeed;
		case 8: return christmasTreeRequiredNeed;
		case 9: return needColorJelly;
		case 10: return SpecialHVNeed;
		case 11: return SpecialBoomNeed;
		case 12: return SpecialRainbowNeed;
		case 13: return silverCoinNeed;
		default: return chocolateNeed;
		}
	}

	bool typesDone () {
		for (int i = 0; i < numToGet.Length; i++) {
			if (gm.matchCount[i] < numToGet[i]) {
				return false;
			}
		}
		return true;
	}

	static bool allZero (int[] left) {
		foreach (int n in left) {
			if (n > 0) {
				return false;
			}
		}
		return true;
	}

	/// <summary>Every goal the level requires to win is reached.</summary>
	bool goalsMet () {
		return (!isScoreGame || !scoreRequiredWin || gm.score >= scoreToReach)
			&& (!isClearShadedGame || !shadesRequiredWin || shadesRequiredNeed <= 0)
			&& (!isGetTypesGame || !typesRequiredWin || typesDone())
			&& (!isTreasureGame || !treasureRequiredWin || allZero(spawnTreasuerType))
			&& (!isChristmasTreeGame || !christmasTreeRequiredWin || christmasTreeRequiredNeed <= 0)
			&& (!isUpMonsterGame || !upMonsterRequiredWin || allZero(upMonsterCollected))
			&& (!isBossGame || !isBossRequiredWin || isBossDead)
			&& (!isColorJellyGame || !isColorJellyRequiredWin || needColorJelly <= 0)
			&& (!isJellyGame || !isJellyRequiredWin || needJelly <= 0)
			&& (!isCollectSpecialHV || !SpecialHVRequiredWin || SpecialHVNeed <= 0)
			&& (!isCollectSpecialBoom || !SpecialBoomRequiredWin || SpecialBoomNeed <= 0)
			&& (!isCollectSpecialRainbow || !SpecialRainbowRequiredWin || SpecialRainbowNeed <= 0)
			&& (!isRandomMonsterGame || !randomMonsterRequiredWin || randomMonsterNeed <= 0)
			&& (!isLollipopGame || !LollipopRequiredWin || lollipopNeed <= 0)
			&& (!isCollectSilverCoin || !SilverCoinRequiredWin || silverCoinNeed <= 0)
			&& (!isCollectChocolate || !ChocolateRequiredWin || chocolateNeed <= 0);
	}

	/// <summary>
	/// A reached goal ends the level at once when its "ends game" flag is set; the goal kinds that
	/// have no such flag always do. Otherwise play goes on until the moves or the time run out.
	/// </summary>
	bool goalEndsGame () {
		return (isScoreGame && scoreEndsGame) || (isClearShadedGame && shadesEndsGame)
			|| (isGetTypesGame && typeEndsGame) || (isTreasureGame && treasureEndsGame)
			|| (isChristmasTreeGame && christmasTreeEndsGame) || (isUpMonsterGame && upMonsterEndsGame)
			|| (isBossGame && bossEndGame) || (isColorJellyGame && isColorJellyEnd) || (isJellyGame && isJellyEnd)
			|| isCollectSpecialHV || isCollectSpecialBoom || isCollectSpecialRainbow || isRandomMonsterGame
			|| isLollipopGame || isCollectSilverCoin || isCollectChocolate || isAttackBearGame;
	}

	public void setIsGameOver (bool b) {
		isGameOver = b;
	}

	public bool isPlayerWon () {
		return playerWon;
	}

	/// <summary>The continue was refused: the level is lost.</summary>
	public void noBuyMoves () {
		isBuy = 2;
		isGameOver = true;
		gm.canMove = false;
		gm.gameState = GameState.GameOver;
		gum.showWinOrLose(false, gm.score);
	}

	/// <summary>A countdown bomb reached 0: play stops with loss type 3 once the board is still.</summary>
	public void CountDownBoomTriger () {
		boomTriggered = true;
	}

	/// <summary>Countdown bombs spawn during play with the level's chance in percent.</summary>
	public bool canSpawnCountdownBoom () {
		return isHaveCountDownBoom && gm.gameState == GameState.GameActive && Random.Range(0, 100) < countDownBoomSpawn;
	}

	/// <summary>Coins drop in the level's finale with the level's chance in percent.</summary>
	public bool canSpawCoin () {
		return Random.Range(0, 100) < CoinSpawn;
	}

	public void showBloodBar () {
		if (!isBossGame || BossPanelobj == null) {
			return;
		}
		BloodBar1 bar = BossPanelobj.GetComponentInChildren<BloodBar1>();
		if (bar != null && bar.silder != null && bar.blood_label != null) {
			bar.total_count = totalbloodcount.ToString();
			bar.current_count = bossBlood().ToString();
			bar.setBoolBarStatus();
		}
	}

	/// <summary>The boss's blood left: every piece cleared takes one.</summary>
	int bossBlood () {
		int cleared = 0;
		foreach (int n in gm.matchCount) {
			cleared += n;
		}
		return Mathf.Max(0, totalbloodcount - cleared);
	}

	// snow monsters: each layer (panel durability) is one monster shut in by its snow panels

	void initSnowMonsters () {
		int layers = 1;
		foreach (BoardPanel bp in SnowPanelList) {
			layers = Mathf.Max(layers, bp.durability + 1);
		}
		snowMonsterBlood = new int[layers];
		snowNoActiveList = new List<BoardPanel>[layers];
		for (int i = 0; i < layers; i++) {
			snowNoActiveList[i] = new List<BoardPanel>();
		}
		foreach (BoardPanel bp in SnowPanelList) {
			snowMonsterBlood[bp.durability]++;
		}
	}

	/// <summary>The snow of that monster was hit: it cheers.</summary>
	public void SnowMonsterApplaud (int layer) {
		if (layer < snowMonsterObjectList.Length && snowMonsterObjectList[layer] != null) {
			iTween.ShakePosition(snowMonsterObjectList[layer], iTween.Hash("amount", new Vector3(0.2f, 0.2f, 0), "time", 0.5f));
		}
	}

	/// <summary>All the snow of that monster is gone: the monster is free and wins (loss type 2).</summary>
	public void SnowMonsterFreedom (int layer) {
		monsterWon = true;
	}

	// pet skills: a random plain piece becomes a special one

	public void PetrandomSpecialABoard () {
		randomSpecial(gm.pieceTypes[Random.Range(1, 3)]);
	}

	public void PetrandomSpecialABoard_Bomb () {
		randomSpecial(findPieceType<BombPiece>());
	}

	public void PetrandomSpecialABoard_Wipe () {
		randomSpecial(findPieceType<RainbowPiece>());
	}

	PieceDefinition findPieceType<T> () where T : PieceDefinition {
		foreach (PieceDefinition pd in gm.pieceTypes) {
			if (pd is T) {
				return pd;
			}
		}
		return null;
	}

	void randomSpecial (PieceDefinition special) {
		List<Board> plain = new List<Board>();
		foreach (Board b in gm.board) {
			if (b.pd is NormalPiece) {
				plain.Add(b);
			}
		}
		if (plain.Count == 0 || special == null) {
			// The pet's trail still flies somewhere: the middle of the board.
			selected_temp = gm.board[gm.boardWidth / 2, gm.boardHeight / 2];
			return;
		}
		selected_temp = plain[Random.Range(0, plain.Count)];
		selected_temp.convertToSpecial(special);
	}
}
