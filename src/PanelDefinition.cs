using UnityEngine;

/// <summary>
/// One component per panel kind (the tile under a cell), on a child of the GameManager object.
/// The board asks it whether pieces may fall through, be swapped or matched in the cell, and
/// what a hit does. gotHit and splashDamage return true when the panel is used up.
/// </summary>
public abstract class PanelDefinition : MonoBehaviour {
	/// <summary>Front visuals; BoardPanel shows the one for the panel's strength or skin number.</summary>
	public GameObject[] skin;

	public virtual bool gotHit(BoardPanel bp) {
		return false;
	}

	public virtual bool splashDamage(BoardPanel bp) {
		return false;
	}

	/// <summary>Pieces may fall out of and through the cell.</summary>
	public virtual bool allowsGravity(BoardPanel bp) {
		return true;
	}

	public virtual bool isMatchable(BoardPanel bp) {
		return true;
	}

	public virtual bool isSwitchable(BoardPanel bp) {
		return true;
	}

	/// <summary>The panel fills the cell: it holds no piece.</summary>
	public virtual bool isSolid(BoardPanel bp) {
		return false;
	}

	/// <summary>A hit on the cell may destroy its piece; otherwise only the panel takes it.</summary>
	public virtual bool isDestructible(BoardPanel bp) {
		return true;
	}

	/// <summary>Its piece may fall away to a cell below.</summary>
	public virtual bool isStealable(BoardPanel bp) {
		return true;
	}

	/// <summary>A piece may fall or spawn into the cell.</summary>
	public virtual bool isFillable(BoardPanel bp) {
		return true;
	}

	public virtual void playAudioVisuals(BoardPanel bp) {
	}

	public virtual void onPanelCreate(BoardPanel bp) {
	}
}
