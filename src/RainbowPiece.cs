using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Made from five in a line. It matches no colour; swapped with a piece it clears every piece of
/// that piece's colour (swapped with another rainbow, the whole board).
/// </summary>
public class RainbowPiece : PieceDefinition {
	private WinningConditions wc { get { return JMFUtils.wc; } }

	public RainbowPiece() {
		isSpecial = true;
		isMatchable = false;
	}

	public override bool matchConditions(int xPos, int yPos, List<Board> linkedCubesX, List<Board> linkedCubesY, List<Board> linkedCubesTRBL, List<Board> linkedCubesTLBR) {
		if (linkedCubesX.Count < 4 && linkedCubesY.Count < 4) {
			return false;
		}
		formAt(xPos, yPos);
		return true;
	}

	/// <summary>Blasted by another power, it clears its own colour.</summary>
	public override bool performPower(int[] arrayRef) {
		clearColour(arrayRef, gm.iBoard(arrayRef).piece.slotNum, false);
		return false;
	}

	public override bool powerMatched(int[] posA, int[] posB, bool execute, GamePiece thisGp, GamePiece otherGp) {
		if (execute) {
			thisGp.powerFired = true;
			gm.destroyInTime(posA, 0f, scorePerCube);
			clearColour(posA, otherGp.slotNum, otherGp.pd is RainbowPiece);
		}
		return true;
	}

	/// <summary>The pieces go one by one; nothing falls until the last has gone.</summary>
	void clearColour(int[] arrayRef, int slotNum, bool all) {
		wc.SpecialRainbowNeed--;
		gm.audioScript.arrowSoundFx.play();
		List<Board> cells = new List<Board>();
		foreach (Board b in gm.board) {
			if (b.piece != null && b.arrayRef != arrayRef && (all || (b.piece.pd.isMatchable && b.piece.slotNum == slotNum))) {
				cells.Add(b);
			}
		}
		for (int i = 0; i < cells.Count; i++) {
			gm.destroyInTimeHorizontal(cells[i], 0.1f + 0.02f * cells.Count, 0.1f + 0.02f * i, scorePerCube);
		}
	}

	public override void onPieceDestroyed(GamePiece gp, float waitTime) {
		if (wc.isCollectSpecialRainbow) {
			gm.countGoal(12, gp, waitTime);
		}
	}
}
