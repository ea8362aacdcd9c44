using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One component per piece kind, on a child of the GameManager object, shared by every piece of
/// that kind. The board asks it whether a match makes this kind, what its power does and what
/// happens when one of its pieces is created, moved past, clicked or destroyed.
/// </summary>
public abstract class PieceDefinition : MonoBehaviour {
	public bool isSpecial;
	/// <summary>Pieces of a kind that is not matchable never join a colour match.</summary>
	public bool isMatchable = true;
	public int scorePerCube = 10;
	/// <summary>One prefab per colour slot.</summary>
	public GameObject[] skin;

	public GameManager gm {
		get { return JMFUtils.gm; }
	}

	/// <summary>
	/// Called with the cell the match is made around and the other cells of the match in each
	/// direction; returns true when it turned that cell into this kind.
	/// </summary>
	public virtual bool matchConditions(int xPos, int yPos, List<Board> linkedCubesX, List<Board> linkedCubesY, List<Board> linkedCubesTRBL, List<Board> linkedCubesTLBR) {
		return false;
	}

	/// <summary>
	/// Fires the piece's power as it is destroyed; true asks the board to remove the piece a little
	/// later instead of at once.
	/// </summary>
	public virtual bool performPower(int[] arrayRef) {
		return false;
	}

	/// <summary>
	/// A swap of this piece with another: true when the pair fires a power instead of a plain
	/// swap; execute false only asks.
	/// </summary>
	public virtual bool powerMatched(int[] posA, int[] posB, bool execute, GamePiece thisGp, GamePiece otherGp) {
		return powerMatched(posA[0], posA[1], posB[0], posB[1], execute, thisGp.pd, otherGp.pd);
	}

	public virtual bool powerMatched(int posX1, int posY1, int posX2, int posY2, bool execute, PieceDefinition thisPd, PieceDefinition otherPd) {
		return false;
	}

	/// <summary>The match's cell (xPos, yPos) becomes a piece of this kind, which sits out of matches a moment.</summary>
	protected void formAt(int xPos, int yPos) {
		gm.board[xPos, yPos].convertToSpecial(this);
		gm.board[xPos, yPos].panelHit();
		gm.lockJustCreated(xPos, yPos, 0.3f);
	}

	public virtual void onGameStart(Board board) {
	}

	public virtual void onPieceCreated(GamePiece gp) {
	}

	public virtual void onPieceDestroyed(GamePiece gp) {
	}

	/// <summary>
	/// The board calls this one; waitTime delays the goal fly-up. Kinds that do not need the delay
	/// override the one-argument form.
	/// </summary>
	public virtual void onPieceDestroyed(GamePiece gp, float waitTime) {
		onPieceDestroyed(gp);
	}

	public virtual void onPieceClicked(GamePiece gp) {
	}

	public virtual void onPlayerMove(Board board) {
	}

	public virtual void onBoardStabilize(Board board) {
	}

	/// <summary>A match or booster next to the piece.</summary>
	public virtual void splashDamage(Board board) {
	}

	public virtual GameObject getSkin(int num) {
		if (skin == null || skin.Length == 0) {
			return null;
		}
		return skin[Mathf.Clamp(num, 0, skin.Length - 1)];
	}

	/// <summary>This kind for a new piece falling into (x, y), or null to leave it to the others.</summary>
	public virtual PieceDefinition chanceToSpawnThis(int x, int y) {
		return null;
	}

	public virtual int skinToUseDuringSpawn(int x, int y) {
		return 0;
	}

	public virtual void extraPiecePositioning(GameObject thisPiece) {
	}

	/// <summary>
	/// True when the piece at (xPos, yPos) lies in a row or column of at least checkNum matchable
	/// pieces of its colour.
	/// </summary>
	public virtual bool checkPattern(int xPos, int yPos, int checkNum) {
		Board b = gm.board[xPos, yPos];
		return gm.runLength(b, 1, 0) >= checkNum || gm.runLength(b, 0, 1) >= checkNum;
	}
}
