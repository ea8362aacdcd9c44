using UnityEngine;

/// <summary>
/// A piece on the board: its kind, colour slot, the cell holding it (master) and its GameObject.
/// </summary>
public class GamePiece {
	public GameObject thisPiece;
	public PieceDefinition pd;
	public int slotNum;
	public Board master;
	/// <summary>Its power has fired; it does not fire again as it goes.</summary>
	public bool powerFired;
	/// <summary>A delayed destroy is pending (destroyInTimeMarked): other hits leave it alone.</summary>
	public bool marked;
	public bool destroyed;
	/// <summary>Where the piece is moving to, and how fast, while it moves.</summary>
	public Vector3 target;
	public float speed;

	/// <summary>Takes the piece off the board without collecting it.</summary>
	public void removePiece() {
		destroyed = true;
		if (master != null && master.piece == this) {
			master.piece = null;
		}
		if (thisPiece != null) {
			Object.Destroy(thisPiece);
		}
		JMFUtils.gm.pieceRemoved(this);
	}
}
