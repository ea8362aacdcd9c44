/// <summary>
/// Subpanel definition for a fixed, solid cell: gotHit always returns false without touching
/// durability, and it disallows gravity and switching, yet still counts as matchable and plays no
/// effects.
/// </summary>
public class WallSubPanel : SubPanelDefinition
{
    public WallSubPanel(): base()
    {
    }

    public override bool gotHit(SubBoardPanel sbp)
    {
        return false;
    }

    public override bool allowsGravity(SubBoardPanel bp)
    {
        return false;
    }

    public override bool isMatchable(SubBoardPanel bp)
    {
        return true;
    }

    public override bool isSwitchable(SubBoardPanel bp)
    {
        return false;
    }

    public override bool isSolid(SubBoardPanel bp)
    {
        return true;
    }

    public override void playAudioVisuals(SubBoardPanel bp)
    {
    }
}
