/*
 * Holds one sub-panel between up to two Board cells: its SubPanelDefinition, durability,
 * orientation and the spawned skin object. Rule queries such as gravity, matching, switching and
 * solidity go to the definition, with fixed defaults when none is set. setType swaps the
 * definition, calling the old one's destroy hook and the new one's create hook. createPanels
 * removes the current skin before spawning one chosen by durability. Changing the definition
 * reactivates the masters and notifies the GameManager.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;
public class SubBoardPanel {
	public int durability;
	private SubPanelDefinition spndHidden;
	public SubPanelDefinition spnd{
		get{return spndHidden;}
		set{
			spndHidden=value;
			// Assigning any value, including null when the panel breaks, reactivates each non-null
			// master and tells the GameManager the board changed.
			foreach(Board b in masters)if(b!=null)b.isActive=true;
			JMFUtils.gm.notifyBoardHasChanged();
		}
	}
	public SubPanelType spt;
	/// <summary>
	/// The constructor fills both slots with null; createSubPanel places the skin from slot 0 if
	/// set, else from slot 1, offsetting in opposite directions.
	/// </summary>
	public List<Board> masters=new List<Board>();
	public GameObject subPanel;
	private string panelPoolName{
		get{return "Panels";}
	}


	public SubBoardPanel(){
		masters.Add(null);
		masters.Add(null);
	}

	/// <summary>
	/// Changes durability only and respawns the skin; the definition and its create hook are left
	/// untouched.
	/// </summary>
	public void setStrength(int strength){
		durability=strength;
		createPanels();
	}
	
	public void setType(System.Type newDefinition,int strength){
		setType(JMFUtils.gm.subPanelManager.GetComponent(newDefinition) as SubPanelDefinition,strength);
	}
	public void setType(SubPanelDefinition newDefinition,int strength){
		// The outgoing definition gets its destroy hook before being replaced.
		if(this.spnd!=null)onPanelDestroy();
		this.spnd=newDefinition;
		this.durability=strength;
		initPanels();
	}
	public void initPanels(){
		createPanels();
		onPanelCreate();
	}
	public void destroyPanels(){
		// With pooling, the skin returns to the "Panels" pool and the field is cleared; otherwise
		// the object is destroyed.
		if(JMFUtils.isPooling){
			if(this.subPanel!=null){
				PoolManager.Pools[panelPoolName].Despawn(this.subPanel.transform);
				this.subPanel=null;
			}
		}else
			Object.Destroy(this.subPanel);
	}
	public void createPanels(){
		destroyPanels();
		createSubPanel();
	}
	private void createSubPanel(){
		// Skinless definitions spawn nothing.
		if(this.spnd.hasNoSkin)return;
		if(this.spnd.skin.Length>0){
			if(JMFUtils.isPooling){
				// The skin index is |durability-1| capped at the last entry: durability 3 with two
				// skins picks index 1, durability 1 picks 0, and durability 0 gives 1 before
				// capping.
				this.subPanel=PoolManager.Pools[panelPoolName].Spawn(this.spnd.skin[Mathf.Min(this.spnd.skin.Length-1,Mathf.Abs(this.durability-1))].transform).gameObject;
			}else{
				this.subPanel=Object.Instantiate(this.spnd.skin[Mathf.Min(this.spnd.skin.Length-1,Mathf.Abs(this.durability-1))]);
			}
		}else{
			Debug.Log("No panel skin available. Have you forgotten to skin the panel script?");
		}
		if(this.subPanel!=null){
			// Parents the skin under the GameManager object, then scales it for the board shape;
			// hexagon boards use a 0.6 ratio.
			subPanel.transform.parent=JMFUtils.gm.gameObject.transform;
			switch(JMFUtils.gm.boardType){
			case BoardType.Square:
				JMFUtils.autoScale(this.subPanel);break;
			case BoardType.Hexagon:
				JMFUtils.autoScaleRatio(this.subPanel,0.6f);break;
			}
			// The skin sits half a cell size from its master, toward +y or +x from slot 0 and the
			// opposite way from slot 1; with size 2, a Horizontal skin sits at slot 0's position
			// plus (0,1,-8).
			switch(this.spt){
			case SubPanelType.Horizontal:
				if(this.masters[0]!=null)this.subPanel.transform.position=this.masters[0].position+new Vector3(0,JMFUtils.gm.size/2,-6-JMFUtils.gm.size);
				else this.subPanel.transform.position=this.masters[1].position+new Vector3(0,-JMFUtils.gm.size/2,-6-JMFUtils.gm.size);
				this.subPanel.transform.eulerAngles=new Vector3(0,0,90);
				break;
			case SubPanelType.Vertical:
				if(this.masters[0]!=null)this.subPanel.transform.position=this.masters[0].position+new Vector3(JMFUtils.gm.size/2,0,-6-JMFUtils.gm.size);
				else if(this.masters[1]!=null)this.subPanel.transform.position=this.masters[1].position+new Vector3(-JMFUtils.gm.size/2,0,-6-JMFUtils.gm.size);
				this.subPanel.transform.eulerAngles=Vector3.zero;
				break;
			// Diagonal types offset by 0.45 and 0.25 of size and tilt 30 degrees, with depth built
			// from the skin's own local z.
			case SubPanelType.TLBR:
				if(this.masters[0]!=null)this.subPanel.transform.position=this.masters[0].position+new Vector3(JMFUtils.gm.size*.45f,-JMFUtils.gm.size*.25f,2+JMFUtils.gm.size+subPanel.transform.localPosition.z);
				else this.subPanel.transform.position=this.masters[1].position+new Vector3(-JMFUtils.gm.size*.45f,JMFUtils.gm.size*.25f,2+JMFUtils.gm.size+subPanel.transform.localPosition.z);
				this.subPanel.transform.eulerAngles=new Vector3(0,0,-30);
				break;
			case SubPanelType.TRBL:
				if(this.masters[0]!=null)this.subPanel.transform.position=this.masters[0].position+new Vector3(JMFUtils.gm.size*.45f,JMFUtils.gm.size*.25f,2+JMFUtils.gm.size+subPanel.transform.localPosition.z);
				else this.subPanel.transform.position=this.masters[1].position+new Vector3(-JMFUtils.gm.size*.45f,-JMFUtils.gm.size*.25f,2+JMFUtils.gm.size+subPanel.transform.localPosition.z);
				this.subPanel.transform.eulerAngles=new Vector3(0,0,30);
				break;
			}
		}
	}






	#region Logic
	public bool gotHit(){
		if(this.spnd==null)return false;
		bool result=this.spnd.gotHit(this);
		if(result){
			// A successful hit that leaves durability under 1 removes the skin and clears the
			// definition, which fires the setter; otherwise the skin is respawned to match the new
			// durability.
			if(this.durability<1){
				this.destroyPanels();
				this.spnd=null;
			}else{
				this.createPanels();
			}
		}
		return result;
	}
	public void onPanelDestroy(){
		if(this.spnd!=null)this.spnd.onPanelDestroy(this);
	}
	public void onPanelCreate(){
		if(this.spnd!=null)this.spnd.onPanelCreate(this);
	}
	/// <summary>
	/// With no definition, the panel allows gravity, matching and switching and is not solid.
	/// </summary>
	public bool allowsGravity(){
		if(this.spnd!=null)return this.spnd.allowsGravity(this);
		return true;
	}
	public bool isMatchable(){
		if(this.spnd!=null)return this.spnd.isMatchable(this);
		return true;
	}
	public bool isSwitchable(){
		if(this.spnd!=null)return this.spnd.isSwitchable(this);
		return true;
	}
	public bool isSolid(){
		if(this.spnd!=null)return this.spnd.isSolid(this);
		return false;
	}
	#endregion
}
