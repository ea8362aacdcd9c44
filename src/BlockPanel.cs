/// <summary>
/// A blocker filling its cell: it holds no piece and stops falling pieces. Each hit on it, or
/// match beside it, takes one strength; at 0 it is cleared to a plain tile.
/// </summary>
public class BlockPanel : PanelDefinition {
	public override bool gotHit(BoardPanel bp) {
		playAudioVisuals(bp);
		bp.durability--;
		return bp.durability <= 0;
	}

	public override bool splashDamage(BoardPanel bp) {
		return gotHit(bp);
	}

	public override bool allowsGravity(BoardPanel bp) {
		return false;
	}

	public override bool isMatchable(BoardPanel bp) {
		return false;
	}

	public override bool isSwitchable(BoardPanel bp) {
		return false;
	}

	public override bool isSolid(BoardPanel bp) {
		return true;
	}

	public override bool isFillable(BoardPanel bp) {
		return false;
	}

	public override void playAudioVisuals(BoardPanel bp) {
		bp.master.gm.audioScript.rockPanelHitFx.play();
	}
}
