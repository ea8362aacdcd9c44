/*
 * Base class for sub-panel kinds: subclasses answer the rule queries and play effects, the
 * optional hooks do nothing by default, and skin holds the prefabs that SubBoardPanel picks by
 * durability.
 */
using UnityEngine;
public abstract class SubPanelDefinition : MonoBehaviour {
	public bool isInFront=false;
	public bool hasNoSkin=false;
	public int defaultStrength;

	public GameObject[] skin;




	#region abstract methods

	public abstract bool allowsGravity(SubBoardPanel sbp);
	public abstract bool isMatchable(SubBoardPanel sbp);
	public abstract bool isSwitchable(SubBoardPanel sbp);
	public abstract bool isSolid(SubBoardPanel sbp);

	public abstract void playAudioVisuals(SubBoardPanel sbp);
	
	
	//can be overridden if needed
	public virtual bool gotHit(SubBoardPanel sbp){
		// A default hit plays effects, lowers durability by one and always reports success, so
		// SubBoardPanel then reskins or removes the panel.
		this.playAudioVisuals(sbp);
		sbp.durability--;
		return true;
	}

	#region virtuals
	public virtual void onGameStart(SubBoardPanel sbp){}
	public virtual void onPanelCreate(SubBoardPanel sbp){}
	public virtual void onPanelDestroy(SubBoardPanel sbp){}
	public virtual void onPlayerMove(SubBoardPanel sbp){}
	public virtual void onBoardStabilize(SubBoardPanel sbp){}
	#endregion
	#endregion
}
