using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A piece made from a straight match of four; when destroyed it clears its whole row
/// (HorizontalPiece) or column (VerticalPiece), the cells nearest it first.
/// </summary>
public abstract class LinePiece : PieceDefinition {
	protected abstract bool horizontal { get; }

	private WinningConditions wc { get { return JMFUtils.wc; } }

	protected LinePiece() {
		isSpecial = true;
	}

	public override bool matchConditions(int xPos, int yPos, List<Board> linkedCubesX, List<Board> linkedCubesY, List<Board> linkedCubesTRBL, List<Board> linkedCubesTLBR) {
		List<Board> along = horizontal ? linkedCubesX : linkedCubesY;
		List<Board> across = horizontal ? linkedCubesY : linkedCubesX;
		if (along.Count != 3 || across.Count > 1) {
			return false;
		}
		formAt(xPos, yPos);
		return true;
	}

	public override bool performPower(int[] arrayRef) {
		wc.SpecialHVNeed--;
		gm.audioScript.arrowSoundFx.play();
		gm.animScript.doAnim(horizontal ? animType.ARROWH : animType.ARROWV, arrayRef);
		// Nothing falls until the sweep has reached both ends.
		Board self = gm.iBoard(arrayRef);
		float sweep = 0.05f * Mathf.Max(gm.boardWidth, gm.boardHeight);
		foreach (BoardDirection bd in horizontal ? new[] { BoardDirection.Left, BoardDirection.Right } : new[] { BoardDirection.Top, BoardDirection.Bottom }) {
			float delay = 0;
			foreach (Board b in self.getAllBoardInDirection(bd)) {
				if (b != self) {
					gm.destroyInTimeHorizontal(b, sweep, delay, scorePerCube);
				}
				delay += 0.05f;
			}
		}
		return false;
	}

	public override void onPieceDestroyed(GamePiece gp, float waitTime) {
		gm.collectColour(gp, waitTime);
		if (wc.isCollectSpecialHV) {
			gm.countGoal(10, gp, waitTime);
		}
	}
}
