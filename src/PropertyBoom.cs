/*
 * Drives the booster bar with the mouse in three phases that share state. On press, a hit on one
 * of five named colliders either spends a stocked booster or buys one with coins. On drag, a
 * preview sprite follows the pointer and PropertyControl places target markers over the nearest
 * board cell. On release, the chosen booster fires at the first eligible cell near the sprite.
 * currnt_tag carries which booster was picked from touch_begin to the later phases, and
 * middle_canmove says whether a drag may follow. Hit tests go through BentRayCast, which follows a
 * ray bent by offset and distance instead of a straight one.
 */
using UnityEngine;
using ArabicSupport;
using LitJson;
using UnityEngine.UI;

public class PropertyBoom : MonoBehaviour {
	RaycastHit hitInfo;
	public Vector3 offset;   
	PropertyControl p_control;
	public GameObject middle_sprites;

	/// <summary>
	/// Holds a Commondata.PropertyStatus value cast to int; set in touch_begin and read by
	/// touch_move and Property_Boom.
	/// </summary>
	private int currnt_tag;
	/// <summary>
	/// Indexes 0 to 3 are the preview sprites for ONE, NINE, HORIZONTAL and VERTICAL, so the array
	/// needs at least four entries.
	/// </summary>
	public Sprite[] property;
	
	private SpriteRenderer sp_rend;
	/// <summary>
	/// True only after a press that used a stocked booster; when false, touch_move and touch_end
	/// return at once.
	/// </summary>
	private bool middle_canmove;
	/// <summary>
	/// Static flag that PropertyControl sets to true as a booster completes.
	/// </summary>
	public 	static bool PropertyUse=false;

	/// <summary>
	/// Divisor for camera-space depth in GetInverseCurvedPosition; a larger value bends the ray
	/// less.
	/// </summary>
	public float distance = 1000f;
	private static GameManager gm { get { return JMFUtils.gm; } }

	// Use this for initialization
	void Start () {
		p_control =this.gameObject.GetComponent<PropertyControl>();	
		sp_rend=this.middle_sprites.GetComponent<SpriteRenderer>();
		middle_canmove=false;
	}
	
	// Update is called once per frame
	void Update () {
		// Property_Boom sets canSwap to false, so after a booster fires, all input here is ignored
		// until other code sets it back.
		if (!gm.canSwap) { return; }

		// A quick click can report down, held and up in one frame; begin always runs first, so the
		// later phases see its state.
		if(Input.GetMouseButtonDown(0))
		{
			touch_begin();
		}

		if(Input.GetMouseButton(0))
		{
			touch_move();
		}

		if(Input.GetMouseButtonUp(0))
		{
			touch_end();
		}
	}

	void touch_begin()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if( BentRayCast(ray, out hitInfo) )
		{
			GameObject touched=hitInfo.collider.gameObject;
			// The pause check comes after the raycast, so a paused game ignores every booster
			// press.
			if(Commondata.pause)
			{return;}
			if((gm.gameState==GameState.GameActive) && (touched.name=="property_ref"))
			{
				gm.DianjiTishikuang.SetActive(false);
				Commondata.PieceX=-1;
				Commondata.PieceY=-1;
				// Refresh takes effect here at press time through ReFresh; it shows no preview
				// sprite and fires nothing on release.
				if(PropertyData.property_num_ref>0)
				{
					currnt_tag=(int)Commondata.PropertyStatus.REFRESH;
					p_control.ReFresh();
					middle_canmove=true;
				}else{
					// Out of stock: this press only tries a coin purchase, and the drag is blocked
					// so nothing fires on release.
					RefreshCanBuy();
					middle_canmove=false;
				}
			}
			if((gm.gameState==GameState.GameActive) && (touched.name=="property_one"))
			{
				gm.DianjiTishikuang.SetActive(false);
				Commondata.PieceX=-1;
				Commondata.PieceY=-1;
				if(PropertyData.property_num_one>0)
				{
					currnt_tag=(int)Commondata.PropertyStatus.ONE;
					sp_rend.sprite = property[0];
					middle_sprites.SetActive (true);
					// The cases here and in CreatePropertyBootm must stay matched (ONE, NINE,
					// HORIZONTAL, VERTICAL).
					p_control.CreatePropertyBootm((int)Commondata.PropertyStatus.ONE);
					middle_canmove=true;
				}else{
					OneCanBuy();
					middle_canmove=false;
				}
			}
			if((gm.gameState==GameState.GameActive) && (touched.name=="property_nine"))
			{
				gm.DianjiTishikuang.SetActive(false);
				Commondata.PieceX=-1;
				Commondata.PieceY=-1;
				if(PropertyData.property_num_nine>0)
				{
					currnt_tag=(int)Commondata.PropertyStatus.NINE;
					sp_rend.sprite = property[1];
					middle_sprites.SetActive (true);
					p_control.CreatePropertyBootm((int)Commondata.PropertyStatus.NINE);
					middle_canmove=true;
				}else{
					NineCanBuy();
					middle_canmove=false;
				}
			}
			if((gm.gameState==GameState.GameActive) && (touched.name=="property_h"))
			{
				gm.DianjiTishikuang.SetActive(false);
				Commondata.PieceX=-1;
				Commondata.PieceY=-1;
				if(PropertyData.property_num_h>0)
				{
					currnt_tag=(int)Commondata.PropertyStatus.HORIZONTAL;
					sp_rend.sprite = property[2];
					middle_sprites.SetActive (true);
					p_control.CreatePropertyBootm((int)Commondata.PropertyStatus.HORIZONTAL);
					middle_canmove=true;
				}else{
					HorizontalCanBuy();
					middle_canmove=false;
				}
			}

			if((gm.gameState==GameState.GameActive) && (touched.name=="property_v"))
			{
				gm.DianjiTishikuang.SetActive(false);
				Commondata.PieceX=-1;
				Commondata.PieceY=-1;
				if(PropertyData.property_num_v>0)
				{
					currnt_tag=(int)Commondata.PropertyStatus.VERTICAL;
					sp_rend.sprite = property[3];
					middle_sprites.SetActive (true);
					p_control.CreatePropertyBootm((int)Commondata.PropertyStatus.VERTICAL);
					middle_canmove=true;
				}else{
					VerticalCanBuy();
					middle_canmove=false;
				}
			}
		}
	}
	
	void touch_move()
	{
		if(!middle_canmove)
		{return;}
		if(!middle_sprites.activeSelf)
		{return;}
		
		// The sprite follows the pointer in x and y but keeps its own z, so it stays on its
		// drawing layer.
		Vector3 pos=Camera.main.ScreenToWorldPoint(Input.mousePosition);
		middle_sprites.transform.position=new Vector3(pos.x,pos.y,middle_sprites.transform.position.z);
		bool in_range=false;
		// Every cell within range calls ResetPropertyBootmPosition, so when several cells are
		// close the last one scanned decides the markers.
		for (int i = 0; i < gm.boardWidth; i++) {
			for (int j = 0; j < gm.boardHeight; j++) {
				if (IsDoubleRangeCloseEnough(gm.board[i, j].position, middle_sprites.transform.position)) {
					// A BlockPanel cell in range ends the scan of the rest of that column; the i
					// loop goes on to the next column.
					if(gm.board[i, j].panel.pnd is BlockPanel){break;}
					
					p_control.ResetPropertyBootmPosition(currnt_tag,i,j);
					in_range=true;
				}
			}
		}

		// With no cell in range, every marker is hidden, so markers show only while the sprite is
		// over the board.
		if(!in_range)
		{
			p_control. HideAllproperty();
		}
	}
	
	void touch_end()
	{
		if(!middle_canmove)
		{return;}
		if(!middle_sprites.activeSelf)
		{return;}

		// Markers are hidden before the booster fires, whether or not a cell is hit.
		p_control.HideAllproperty();

		bool fired=false;
		// fired stops the outer loop after the first hit, so a release fires at most one booster.
		for (int i = 0; i < gm.boardWidth && !fired; i++) {
			for (int j = 0; j < gm.boardHeight; j++) {
				if (IsDoubleRangeCloseEnough(gm.board[i, j].position, middle_sprites.transform.position)) {
					// A Block or Empty panel in range ends that column without firing; a later
					// column may still fire.
					if(gm.board[i, j].panel.pnd is BlockPanel || gm.board[i, j].panel.pnd is EmptyPanel){break;}
					Property_Boom(i,j);
					fired=true;
					break;
				}
			}
		}
		// The preview sprite is always hidden on release, fired or not.
		this.middle_sprites.SetActive(false);
	}

	void Property_Boom(int i,int j)
	{
		// In the guide, a booster fires only on the exchange point stored for the current level
		// and guide step; any other cell, or a guide still waiting, returns with canSwap left
		// true.
		if(Guidedata.guide_state)
		{
			if(Guidedata.guide_state_waiting)
			{return;}
			int guide_i=GuideTypeData.guidegamelnewplay_exchangepoint[Guidedata.current_level,Guidedata.current_guide_level,0,0];
			int guide_j=GuideTypeData.guidegamelnewplay_exchangepoint[Guidedata.current_level,Guidedata.current_guide_level,0,1];
			if(i!=guide_i || j!=guide_j)
			{return;}
			Guidedata.guide_state_wait=true;
		}
		gm.canSwap = false;//使游戏不能继续交换
		switch(this.currnt_tag)
		{
			case (int)Commondata.PropertyStatus.REFRESH:
			break;
			case (int)Commondata.PropertyStatus.ONE:
			p_control.BoomOne(i,j);
			break;
			case (int)Commondata.PropertyStatus.NINE:
			p_control.BoomNine(i,j);
			break;
			// The board is indexed [x, y], so a row booster takes the row index j and a column
			// booster takes the column index i.
			case (int)Commondata.PropertyStatus.HORIZONTAL:
			p_control.BoomHorizontal(j);
			break;
			case (int)Commondata.PropertyStatus.VERTICAL:
			p_control.BoomVertical(i);
			break;
		}
	}

	/// <summary>
	/// True when the squared XY distance is at most 4, that is, within 2 world units, with z
	/// ignored. Example: dx 1.5 and dy 1.2 give 2.25 + 1.44 = 3.69, which is in range.
	/// </summary>
	private bool IsDoubleRangeCloseEnough(Vector3 pos1, Vector3 pos2)
	{
		float delta_x = pos1.x - pos2.x;
		float delta_y = pos1.y - pos2.y;
		//根据XY坐标差判断范围
		if((delta_x*delta_x+delta_y*delta_y) > 4.0f)
			return false;
		else
			return true;
	}
	
	/// <summary>
	/// Walks the ray in 10 straight segments of 50 units each, 500 in all. Each segment's ends are
	/// mapped through GetInverseCurvedPosition, and the first segment that hits a collider returns
	/// true. Colliders beyond 500 units are never found.
	/// </summary>
	public bool BentRayCast (Ray r, out RaycastHit hitInfo)
	{
		int steps = 10;
		float step = 50.0f;
		float dist;
		Vector3 origin, target, dir;
		Ray segment = new Ray();
		for (int i = 0; i < steps; ++i)
		{
			// Calculate the current ray segment
			origin = GetInverseCurvedPosition(r.origin + i * (r.direction * step));
			target = GetInverseCurvedPosition(r.origin + (i + 1) * (r.direction * step));
			
			// Calculate distance and normalized direction to origin
			dir = target - origin;
			dist = dir.magnitude;
			segment.origin = origin;
			segment.direction = dir / dist;
			
			// Use regular raycast on the current segment
			if (Physics.Raycast(segment, out hitInfo, dist))
				return true;
		}
		
		// Provide a default out value
		hitInfo = new RaycastHit();
		return false;
	}
	
	/// <summary>
	/// Moves the point into camera space and shifts it by offset times (z / distance) squared, then
	/// maps it back to world space. Example: distance 1000 and camera-space z of -500 give delta
	/// -0.5 and a shift of 0.25 times offset.
	/// </summary>
	public Vector3 GetInverseCurvedPosition (Vector3 position)
	{
		position = Camera.main.worldToCameraMatrix.MultiplyPoint(position);
		float delta = position.z / distance;
		return Camera.main.cameraToWorldMatrix.MultiplyPoint
			(position - offset * delta * delta);
	}

	/// <summary>
	/// Each ...CanBuy method follows one pattern at its own price: refresh 1000, one 750, nine
	/// 1000, horizontal 1500, vertical 2500. With enough coins it deducts the price, updates the
	/// coin label, adds one to stock and refreshes the booster status. With too few coins it does
	/// nothing.
	/// </summary>
	private void RefreshCanBuy()
	{
		if(Commondata.coin_count>=1000)
		{
			GameDataManager.Instance.addConin_Count(-1000);
			gm.gum.changeCoinNumLabel();
			GameDataManager.Instance.addPropertyNumRef(1);
			p_control.gum.changePropertystatus((int)Commondata.PropertyStatus.REFRESH);
		}else{
		}
	}

	private void OneCanBuy()
	{
		if(Commondata.coin_count>=750)
		{
			GameDataManager.Instance.addConin_Count(-750);
			gm.gum.changeCoinNumLabel();
			GameDataManager.Instance.addPropertyNumOne(1);
			p_control.gum.changePropertystatus((int)Commondata.PropertyStatus.ONE);
		}else{
		}
	}
	
	private void NineCanBuy()
	{
		if(Commondata.coin_count>=1000)
		{
			GameDataManager.Instance.addConin_Count(-1000);
			gm.gum.changeCoinNumLabel();
			GameDataManager.Instance.addPropertyNumNine(1);
			p_control.gum.changePropertystatus((int)Commondata.PropertyStatus.NINE);
		}else{
		}
	}
	
	private void HorizontalCanBuy()
	{
		if(Commondata.coin_count>=1500)
		{
			GameDataManager.Instance.addConin_Count(-1500);
			gm.gum.changeCoinNumLabel();
			GameDataManager.Instance.addPropertyNumH(1);
			p_control.gum.changePropertystatus((int)Commondata.PropertyStatus.HORIZONTAL);
		}else{
		}
	}
	
	private void VerticalCanBuy()
	{
		if(Commondata.coin_count>=2500)
		{
			GameDataManager.Instance.addConin_Count(-2500);
			gm.gum.changeCoinNumLabel();
			GameDataManager.Instance.addPropertyNumV(1);
			p_control.gum.changePropertystatus((int)Commondata.PropertyStatus.VERTICAL);
		}else{
		}
	}
}
