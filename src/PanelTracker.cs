/*
 * Scales a board cell to the board shape when enabled and reports clicks with its arrayRef
 * coordinates.
 */
using UnityEngine;
public class PanelTracker : MonoBehaviour {
	[HideInInspector]
	public GameManager gm{
		get{return JMFUtils.gm;}
	}
	[HideInInspector]
	public int[] arrayRef=new int[2];

	private int x{
		get{return arrayRef[0];}
	}
	private int y{
		get{return arrayRef[1];}
	}
	private void OnEnable(){
		switch(gm.boardType){
		case BoardType.Hexagon:
			JMFUtils.autoScaleHexagon(this.gameObject);
			break;
		// Unlisted board types scale like Square.
		default:
		case BoardType.Square:
			JMFUtils.autoScale(this.gameObject);
			break;
		}
	}

	private void OnMouseUpAsButton(){
		JMFRelay.onPanelClick(x,y);
	}
}
