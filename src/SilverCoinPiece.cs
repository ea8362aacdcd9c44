using UnityEngine;

/// <summary>
/// A silver coin to collect for silver-coin goals. It matches no colour: splash damage or a blast
/// collects it. On levels that drop them, new pieces are coins by the level's chance in percent.
/// </summary>
public class SilverCoinPiece : PieceDefinition {
	private WinningConditions wc { get { return JMFUtils.wc; } }

	public SilverCoinPiece() {
		isMatchable = false;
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
			gm.countGoal(13, gp, waitTime);
		}
	}
}
