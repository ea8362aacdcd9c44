/// <summary>
/// The second lollipop look; it is collected the same way.
/// </summary>
public class LollipopPiece_2 : LollipopPiece {
}
