/// <summary>
/// Subpanel definition for an ordinary cell that allows gravity, can be matched and switched, is
/// not solid, and plays no audio or visual effects.
/// </summary>
public class BlankSubPanel : SubPanelDefinition
{
    public BlankSubPanel() : base()
    {
    }

    public override bool allowsGravity(SubBoardPanel bp)
    {
        return true;
    }

    public override bool isMatchable(SubBoardPanel bp)
    {
        return true;
    }

    public override bool isSwitchable(SubBoardPanel bp)
    {
        return true;
    }

    public override bool isSolid(SubBoardPanel bp)
    {
        return false;
    }

    public override void playAudioVisuals(SubBoardPanel bp)
    {
    }
}
