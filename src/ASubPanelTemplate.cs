/*
 * Abstract subpanel base with empty lifecycle hooks and queries for a non-solid panel that allows
 * gravity, matching and switching. Subclasses override only what differs. A hit plays effects,
 * costs one durability and returns true.
 */
using UnityEngine;

public abstract class ASubPanelTemplate : SubPanelDefinition
{
    protected ASubPanelTemplate()
    {

    }

    public override bool gotHit(SubBoardPanel sbp)
    {
        // Effects run before the decrement, so an override of playAudioVisuals still sees the
        // durability value from before this hit.
        playAudioVisuals(sbp);
        // Each hit lowers durability by exactly one, with no lower bound checked here.
        sbp.durability--;
        return true;
    }

    public override void onGameStart(SubBoardPanel sbp)
    {

    }

    public override void onPanelCreate(SubBoardPanel sbp)
    {

    }

    public override void onPanelDestroy(SubBoardPanel sbp)
    {

    }

    public override void onPlayerMove(SubBoardPanel sbp)
    {

    }

    public override void onBoardStabilize(SubBoardPanel sbp)
    {

    }
    public override bool allowsGravity(SubBoardPanel sbp)
    {
        return true;
    }
    public override bool isMatchable(SubBoardPanel sbp)
    {
        return true;
    }
    public override bool isSwitchable(SubBoardPanel sbp)
    {
        return true;
    }
    public override bool isSolid(SubBoardPanel sbp)
    {
        return false;
    }

    public override void playAudioVisuals(SubBoardPanel sbp)
    {

    }
}
