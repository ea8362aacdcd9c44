using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One cell of the board, gm.board[x, y] with y = 0 the bottom row: its world position, panel,
/// piece (or null) and neighbours (null at the edge).
/// </summary>
public class Board {
	public GameManager gm;
	public int[] arrayRef;
	public Vector3 position;
	public bool isActive;
	/// <summary>Set on every cell while a blast runs; gravity waits for it.</summary>
	public bool isFalling;
	public GamePiece piece;
	public BoardPanel panel;
	public Board top;
	public Board bottom;
	public Board left;
	public Board right;
	/// <summary>Game time until which the cell's piece is kept out of matches.</summary>
	public float lockedUntil;

	public Board(GameManager gm, int x, int y, Vector3 position) {
		this.gm = gm;
		arrayRef = new int[] { x, y };
		this.position = position;
		panel = new BoardPanel(this);
	}

	public bool isFilled {
		get { return piece != null; }
	}

	public PieceDefinition pd {
		get { return piece != null ? piece.pd : null; }
	}

	public PanelDefinition pnd {
		get { return panel.pnd; }
	}

	/// <summary>This cell and the cells beyond it in that direction, nearest first.</summary>
	public List<Board> getAllBoardInDirection(BoardDirection bd) {
		int dx = 0, dy = 0;
		switch (bd) {
		case BoardDirection.Top: dy = 1; break;
		case BoardDirection.Bottom: dy = -1; break;
		case BoardDirection.Left: dx = -1; break;
		case BoardDirection.Right: dx = 1; break;
		case BoardDirection.TopLeft: dx = -1; dy = 1; break;
		case BoardDirection.TopRight: dx = 1; dy = 1; break;
		case BoardDirection.BottomLeft: dx = -1; dy = -1; break;
		case BoardDirection.BottomRight: dx = 1; dy = -1; break;
		}
		List<Board> list = new List<Board>();
		for (int x = arrayRef[0], y = arrayRef[1]; x >= 0 && y >= 0 && x < gm.boardWidth && y < gm.boardHeight; x += dx, y += dy) {
			list.Add(gm.board[x, y]);
		}
		return list;
	}

	/// <summary>Turns the cell's piece into the given special kind, keeping its colour.</summary>
	public void convertToSpecial(PieceDefinition newPd) {
		if (piece != null) {
			reset(newPd, piece.slotNum);
		}
	}

	public void panelHit() {
		panel.gotHit();
	}

	/// <summary>A match or booster next to the cell: its piece and its panel take splash damage.</summary>
	public void SplashDamage() {
		if (piece != null) {
			piece.pd.splashDamage(this);
		}
		panel.splashDamage();
	}

	/// <summary>Replaces the cell's piece with a new one of that kind and colour slot.</summary>
	public void reset(PieceDefinition newPd, int slotNum) {
		Vector3 at = position;
		if (piece != null) {
			if (piece.thisPiece != null) {
				at = piece.thisPiece.transform.position;
			}
			piece.removePiece();
		}
		gm.createPiece(this, newPd, slotNum, at);
	}
}
