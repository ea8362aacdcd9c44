using UnityEngine;

/// <summary>
/// The player's input on one piece: press, drag onto a neighbour, release. Disabled while the
/// piece waits to be destroyed.
/// </summary>
public class PieceTracker : MonoBehaviour {
	[HideInInspector]
	public GamePiece gp;

	void OnMouseDown() {
		if (enabled && gp != null) {
			JMFUtils.gm.pieceDown(gp);
		}
	}

	void OnMouseEnter() {
		if (enabled && gp != null) {
			JMFUtils.gm.pieceEnter(gp);
		}
	}

	void OnMouseUp() {
		if (JMFUtils.gm != null) {
			JMFUtils.gm.pieceUp();
		}
	}
}
