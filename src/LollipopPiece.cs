using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A lollipop to collect for lollipop goals. It matches no colour: a match or a booster next to
/// it (splash damage) or a blast collects it.
/// </summary>
public class LollipopPiece : PieceDefinition {
	private WinningConditions wc { get { return JMFUtils.wc; } }

	public LollipopPiece() {
		isMatchable = false;
	}

	public override bool matchConditions(int xPos, int yPos, List<Board> linkedCubesX, List<Board> linkedCubesY, List<Board> linkedCubesTRBL, List<Board> linkedCubesTLBR) {
		return false;
	}

	public override bool performPower(int[] arrayRef) {
		return false;
	}

	public override void splashDamage(Board board) {
		gm.destroyInTime(board, 0f, scorePerCube);
	}

	public override void onPieceDestroyed(GamePiece gp, float waitTime) {
		wc.lollipopNeed--;
		if (wc.isLollipopGame) {
			gm.PieceFlyup(7, gp.thisPiece.transform.position, gp.slotNum, waitTime);
			gm.gum.typeCurrentCount++;
		}
	}
}
