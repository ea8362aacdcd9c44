using UnityEngine;

/// <summary>
/// A little monster for random-monster goals. It has a colour and matches like a plain piece;
/// on those levels new pieces are monsters by the level's chance in percent, while monsters are
/// still needed and fewer than maxOnScreen are on the board. Each one cleared counts for the goal.
/// </summary>
public class RandomMonsterPiece : PieceDefinition {
	private WinningConditions wc { get { return JMFUtils.wc; } }

	public override PieceDefinition chanceToSpawnThis(int x, int y) {
		if (!wc.isRandomMonsterGame || wc.randomMonsterNeed <= 0) {
			return null;
		}
		int onScreen = 0;
		foreach (Board b in gm.board) {
			if (b.piece != null && b.piece.pd == this && !b.piece.destroyed) {
				onScreen++;
			}
		}
		if (onScreen < wc.maxOnScreen && Random.Range(0, 100) < wc.chanceToSpawn) {
			return this;
		}
		return null;
	}

	/// <summary>Colours as the plain piece picks them.</summary>
	public override int skinToUseDuringSpawn(int x, int y) {
		return gm.pieceTypes[0].skinToUseDuringSpawn(x, y);
	}

	/// <summary>The board has counted its colour in gm.matchCount; here it counts for both goals.</summary>
	public override void onPieceDestroyed(GamePiece gp, float waitTime) {
		gm.collectColour(gp, waitTime);
		if (wc.isRandomMonsterGame && wc.randomMonsterNeed > 0) {
			wc.randomMonsterNeed--;
			gm.countGoal(2, gp, waitTime);
		}
	}
}
