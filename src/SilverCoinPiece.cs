using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A silver coin to collect for silver-coin goals. It matches no colour: splash damage or a blast
/// collects it. On levels that drop them, new pieces are coins by the level's chance in percent.
/// </summary>
public class SilverCoinPiece : PieceDefinition {
	private WinningConditions wc { get { return JMFUtils.wc; } }

	public SilverCoinPiece() {
		isMatchable = false;
	}

	public override bool matchConditions(int xPos, int yPos, List<Board> linkedCubesX, List<Board> linkedCubesY, List<Board> linkedCubesTRBL, List<Board> linkedCubesTLBR) {
		return false;
	}

	public override bool performPower(int[] arrayRef) {
		return false;
	}

	public override PieceDefinition chanceToSpawnThis(int x, int y) {
		if (wc.CanDropSilverCoin && gm.gameState == GameState.GameActive && Random.Range(0, 100) < wc.SilverCoinSpawn) {
			return this;
		}
		return null;
	}

	public override void splashDamage(Board board) {
		gm.destroyInTime(board, 0f, scorePerCube);
	}

	public override void onPieceDestroyed(GamePiece gp, float waitTime) {
		wc.silverCoinNeed--;
		if (wc.isCollectSilverCoin) {
			gm.PieceFlyup(13, gp.thisPiece.transform.position, gp.slotNum, waitTime);
			gm.gum.typeCurrentCount++;
		}
	}
}
