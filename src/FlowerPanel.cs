/// <summary>
/// A flower bed blocker: like a block it fills its cell and wears down with hits; a blast on a
/// column of flowers hits the one nearest the top first (BombPiece).
/// </summary>
public class FlowerPanel : BlockPanel {
}
