using UnityEngine;

/// <summary>
/// A lollipop to collect for lollipop goals. It matches no colour: a match or a booster next to
/// it (splash damage) or a blast collects it.
/// </summary>
public class LollipopPiece : PieceDefinition {
	private WinningConditions wc { get { return JMFUtils.wc; } }

	public LollipopPiece() {
		isMatchable = false;
	}

	public override void splashDamage(Board board) {
		gm.destroyInTime(board, 0f, scorePerCube);
	}

	public override void onPieceDestroyed(GamePiece gp, float waitTime) {
		wc.lollipopNeed--;
		if (wc.isLollipopGame) {
			gm.countGoal(7, gp, waitTime);
		}
	}
}
