/*
 * Carries out the five boosters and their target previews for PropertyBoom. CreatePropertyBootm
 * builds marker objects in property_array sized for the chosen booster, ResetPropertyBootmPosition
 * places or staggers them over the cell under the drag, and HideAllproperty hides them. These
 * share property_array, mark_fades and the row and column tracking fields, so markers must be
 * created before they are positioned. Each Boom method checks stock, spends one through
 * GameDataManager, refreshes the UI status and clears cells through the GameManager, with tweens,
 * particles and sounds alongside. The one, nine, row and column paths set PropertyBoom.PropertyUse
 * once they go ahead, either at once or after their animation delay.
 */
using UnityEngine;
using System.Collections;
using ArabicSupport;
using System;
using LitJson;
using UnityEngine.UI;
using System.Collections.Generic;
using PathologicalGames;

public class PropertyControl : MonoBehaviour {
	/// <summary>
	/// Used for changePropertystatus here; PropertyBoom reaches the same object through
	/// p_control.gum.
	/// </summary>
	public GameUIManager gum;

	public GameObject animation_lucar;
	public GameObject animation_snowman;
	
	/// <summary>
	/// Per-step times for the sweeps. A row sweep lasts move_time_lucar times (boardWidth - 1), so
	/// a width of 9 gives 1.6 s. A column sweep uses 0.3 s per row, so a height of 9 gives 2.4 s.
	/// </summary>
	private const float move_time_lucar = 0.2f;
	private const float move_time_snowman = 0.3f;
	/// <summary>
	/// Markers rebuilt by CreatePropertyBootm. In HORIZONTAL they are indexed by column and in
	/// VERTICAL by row, so the count must equal boardWidth or boardHeight.
	/// </summary>
	private List<GameObject> property_array=new List<GameObject>();
	public GameObject property_di;
	public GameObject property_di1;
	public GameObject snow_road;
	public GameObject one_moban;

	/// <summary>
	/// These tags are indices into ParticleExamples, so they must follow the order in which
	/// initEffect adds the prefabs.
	/// </summary>
	private const int effect_tag_moban=0;
	private const int effect_tag_snow1=1;
	private const int effect_tag_snow2=2;
	private const int effect_tag_snow3=3;
	private const int effect_tag_snow4=4;
	private const int effect_tag_snow5=5;
	private const int effect_tag_snow6=6;
	private const int effect_tag_nine=7;
	public GameObject effect_mobang;
	public GameObject effect_snow1;
	public GameObject effect_snow2;
	public GameObject effect_snow3;
	public GameObject effect_snow4;
	public GameObject effect_snow5;
	public GameObject effect_snow6; 
	public GameObject effect_nine; 
	private GameObject[] ParticleExamples;
	
	public AudioPlayer audioPlayer;
	/// <summary>
	/// Every effect spawned by createEffect is added here; destroyed entries are pruned every 5 s.
	/// </summary>
	List<GameObject> onScreenParticles = new List<GameObject>();
	
	/// <summary>
	/// Last column and row previewed. Start sets them to -1, so the first preview of any column or
	/// row counts as a change.
	/// </summary>
	private int height_x;
	private int ver_y;
	/// <summary>
	/// Drag time gathered since the last marker wave started; a value of 0 means the next call
	/// starts a new wave.
	/// </summary>
	private float leiji_time;
	private int rowPieceCount,columnPieceCount;
	/// <summary>
	/// Handles of the running marker fade coroutines, kept so stopMarkFades can stop exactly those.
	/// </summary>
	private List<Coroutine> mark_fades=new List<Coroutine>();
	
	private static GameManager gm { get { return JMFUtils.gm; } }
	
	void Start () {
		GameDataManager.Instance.addConin_Count(0);
		gm.gum.changeCoinNumLabel();
		
		this.height_x=-1;
		this.ver_y=-1;
		
		initEffect();
		// Started by name, and it loops for the component's lifetime.
		StartCoroutine("CheckForDeletedParticles");
	}
	
	private void initEffect()
	{
		List<GameObject> ParticleExamples_temp = new List<GameObject>();
		ParticleExamples_temp.Add(effect_mobang);
		ParticleExamples_temp.Add(effect_snow1);
		ParticleExamples_temp.Add(effect_snow2);
		ParticleExamples_temp.Add(effect_snow3);
		ParticleExamples_temp.Add(effect_snow4);
		ParticleExamples_temp.Add(effect_snow5);
		ParticleExamples_temp.Add(effect_snow6);
		ParticleExamples_temp.Add(effect_nine);
		ParticleExamples = ParticleExamples_temp.ToArray();
	}
	
	/// <summary>
	/// Stock is checked here as well as in PropertyBoom. Refresh spends one and calls
	/// gm.property_refreash, but it does not set PropertyUse.
	/// </summary>
	public void ReFresh()
	{
		if(PropertyData.property_num_ref>0)
		{
			RefreshNotBuy();
		}
	}

	private void RefreshNotBuy()
	{
		audioPlayer.game_prop1.play_withoutGM(audioPlayer);
		GameDataManager.Instance.addPropertyNumRef(-1);
		gum.changePropertystatus((int)Commondata.PropertyStatus.REFRESH);
		gm.property_refreash();
	}

	public void BoomOne(int i,int j)
	{
		if(PropertyData.property_num_one>0)
		{
			OneNotBuy(i,j);
        }
    }
    /// <summary>
    /// Stock is spent before the animation starts. The cell itself is cleared 0.25 s later in
    /// oneAnimation, after the swing tween has had time to play.
    /// </summary>
    private void OneNotBuy(int i, int j)
    {
        GameDataManager.Instance.addPropertyNumOne(-1);
        gum.changePropertystatus((int)Commondata.PropertyStatus.ONE);
        Board board = gm.board[i, j];

		// one_moban is placed at a fixed x offset from the target cell, at the cell's height and
		// keeping its own z.
		one_moban.transform.position= new Vector3(board.position.x+3.002666f,board.position.y,one_moban.transform.position.z);
		one_moban.SetActive(true);
		
		// A zero-length tween from 1 to 1 makes one_moban fully opaque at once.
		TweenAlpha ta=one_moban.AddComponent<TweenAlpha>();
		ta.duration=0.0f;
		ta.from=1.0f;
		ta.to=1.0f;
		ta.ResetToBeginning();
		ta.PlayForward();
		
		// The existing rotation tween replays after the move_time_lucar delay, just as the added
		// swing below ends.
		TweenRotation tr = one_moban.GetComponent<TweenRotation> ();
		tr.delay = move_time_lucar;
		tr.duration = 0.05f;
		tr.ResetToBeginning();
		tr.PlayForward();		
		
		TweenRotation tr1 = one_moban.AddComponent<TweenRotation>();
		tr1.duration = move_time_lucar;
		tr1.from = new Vector3(0.0f,0.0f,0.0f);
		tr1.to = new Vector3(0.0f,0.0f,-90.66522f);
		tr1.PlayForward();
		
		StartCoroutine(oneAnimation(0.25f,board));
		audioPlayer.game_prop2.play_withoutGM(audioPlayer);
	}
	
	/// <summary>
	/// Swings one_moban from 84.9238 back to -25 degrees and replays its alpha tween over 1.2 s.
	/// </summary>
	public void oneAnimationFinish(GameObject obj)
	{
		TweenRotation tr1 = one_moban.AddComponent<TweenRotation>();
		tr1.from = new Vector3(0.0f,0.0f,84.9238f);
		tr1.to = new Vector3(0.0f,0.0f,-25.0f);
		tr1.duration = move_time_lucar;
		tr1.PlayForward();
		
		TweenAlpha ta=one_moban.GetComponent<TweenAlpha>();
		ta.duration=1.2f;
		ta.ResetToBeginning();
		ta.PlayForward();
    }
	
	/// <summary>
	/// Hides whichever object is passed in.
	/// </summary>
	public void oneAnimationAlpuhFinish(GameObject obj)
	{
		obj.SetActive(false);
	}
	
	private IEnumerator oneAnimation(float delay,Board _board)
	{
		yield return new WaitForSeconds(delay);
		createEffect(effect_tag_moban,_board.position);
		// Lollipop pieces take SplashDamage instead of being destroyed directly.
		if(_board.pd is LollipopPiece_2 || _board.pd is LollipopPiece)
		{
			_board.SplashDamage();
		}else{
			gm.destroyInTime(_board,0.0f,10);
		}
		PropertyBoom.PropertyUse=true;
    }
	
	public void BoomNine(int x,int y)
	{
		if(PropertyData.property_num_nine>0)
		{
			NineNotBuy(x,y);
			// The effect and sound come after the cells are handled, both at the centre cell.
			createEffect(effect_tag_nine,gm.board[x, y].position);
			audioPlayer.game_prop3.play_withoutGM(audioPlayer);
		}
	}
	
	private void NineNotBuy(int x,int y)
	{
		GameDataManager.Instance.addPropertyNumNine(-1);
		gum.changePropertystatus((int)Commondata.PropertyStatus.NINE);
		
		// Covers the 3 by 3 block around (x, y), clipped to the board. A corner target such as (0,
		// 0) touches only 4 cells, and each cell in range is handled whatever its panel.
		for (int i = x-1; i <= x+1; i++) {
			for (int j = y-1; j <= y+1; j++) {
				if(i>=0 && j>=0 && i<gm.boardWidth && j<gm.boardHeight)
				{
					Board board = gm.board[i, j];
					if(board.pd is LollipopPiece_2 || board.pd is LollipopPiece)
					{
						board.SplashDamage();
					}else{		
						gm.destroyInTime(board,0.0f,10);
					}
				}
			}
		}
		// Set at once, with no wait for the destroy animations.
		PropertyBoom.PropertyUse=true;	
	}
	
	public void BoomHorizontal(int tag)//横行
	{
		if(PropertyData.property_num_h>0)
		{
			HorizontalNotBuy(tag);
		}
	}
	
	/// <summary>
	/// tag is a row index. Stock is spent only if at least one cell in the row is cleared, so an
	/// empty row costs nothing and leaves PropertyUse unchanged.
	/// </summary>
	private void HorizontalNotBuy(int tag)
	{
		bool anyCleared=false;
		int k=0;
		for (int i = 0; i < gm.boardWidth; i++) 
		{
			Board board = gm.board[i, tag];
			// Cells whose panel type equals gm.panelTypes[1], or that hold no piece, are skipped.
			if(board!=null && board.piece!=null && board.pnd!=gm.panelTypes[1])
			{
				k++;
				// Column i clears after move_time_lucar times i, in step with the lucar moving
				// across. With a width of 9, column 4 clears at 0.8 s. k counts only cleared cells
				// and is passed as k times 10.
				gm.destroyInTimeHorizontal(board,move_time_lucar*(gm.boardWidth-1),move_time_lucar*i,k*10);
				anyCleared=true;
			}
		}
		if(anyCleared)
		{
			GameDataManager.Instance.addPropertyNumH(-1);
			gum.changePropertystatus((int)Commondata.PropertyStatus.HORIZONTAL);
			
			Board boardleft1 = gm.board[0, tag];
			Board boardright1 = gm.board[gm.boardWidth-1, tag];
			// The lucar travels 1.5 units above the row, from the leftmost cell to the rightmost.
			Vector3 beginporition=new Vector3(boardleft1.position.x,boardleft1.position.y+1.5f,boardleft1.position.z);
			Vector3 endposition=new Vector3(boardright1.position.x,boardright1.position.y+1.5f,boardright1.position.z);	
			Animation_lucar(beginporition,endposition,move_time_lucar*(gm.boardWidth-1));
			
			audioPlayer.game_prop4.play_withoutGM(audioPlayer);
		}
	}
	
	public void BoomVertical(int tag)//纵列
	{
		if(PropertyData.property_num_v>0)
		{
			VerticalBuy(tag);
		}
	}
	
	/// <summary>
	/// The first pass only checks whether the column holds any piece. If none does, nothing is
	/// spent and nothing happens.
	/// </summary>
	private void VerticalBuy(int tag)
	{		
		bool columnHasPiece=false;
		for (int j = gm.boardHeight-1; j >=0; j--) 
		{
			Board board = gm.board[tag, j];
			if(board!=null && board.piece!=null && board.piece.thisPiece!=null)
			{
				columnHasPiece=true;
			}
		}
		
		if(columnHasPiece)
		{
			for (int j = gm.boardHeight-1; j >=0; j--) 
			{
				Board board = gm.board[tag, j];
				if(board!=null && board.piece!=null && board.piece.thisPiece!=null)
				{
					// Conversion runs from the top row (boardHeight - 1) down. With a height of 9,
					// row 8 starts at 0 s and row 0 starts at 2.4 s.
					StartCoroutine(show_snow_road(board,move_time_snowman*(gm.boardHeight-1-j)));
				}
			}
			// Destruction begins only after the whole column has been converted.
			StartCoroutine(show_snow_Allroad(move_time_snowman*(gm.boardHeight-1),tag));
			
			GameDataManager.Instance.addPropertyNumV(-1);
			gum.changePropertystatus((int)Commondata.PropertyStatus.VERTICAL);
			
			Board board1 = gm.board[tag, gm.boardHeight-1];
			Board board2 = gm.board[tag, 0];
			AniMation_snowman(board1.position,board2.position,move_time_snowman*(gm.boardHeight-1));
			
			audioPlayer.game_prop5.play_withoutGM(audioPlayer);
		}
	}
	
	private void Animation_lucar(Vector3 beginporition,Vector3 endposition,float move_time)
	{
		animation_lucar.SetActive(true);
		TweenPosition tp = animation_lucar.GetComponent<TweenPosition>();
		tp.from = new Vector3(beginporition.x,beginporition.y,0);
		tp.to = new Vector3(endposition.x,endposition.y,0);
		tp.duration = move_time;
		tp.ResetToBeginning();
		tp.PlayForward();
		StartCoroutine(lucarEnd(move_time));
	}
	
	private IEnumerator lucarEnd(float move_time)
	{
		// Waits the full row sweep time, so PropertyUse becomes true as the lucar reaches the last
		// column.
		yield return new WaitForSeconds(move_time_lucar*(gm.boardWidth-1));	
		PropertyBoom.PropertyUse=true;
	}
	
	private void AniMation_snowman(Vector3 beginporition,Vector3 endposition,float move_time)
	{
		animation_snowman.SetActive(true);
		TweenPosition tp = animation_snowman.GetComponent<TweenPosition>();
		tp.from = new Vector3(beginporition.x,beginporition.y,0);
		tp.to = new Vector3(endposition.x,endposition.y,0);
		tp.duration = move_time;
		tp.ResetToBeginning();
		tp.PlayForward();
	}
	
	private IEnumerator show_snow_Allroad(float delay,int tag)
	{
		// After the sweep, pieces are destroyed top down with the same per-row stagger.
		// PropertyUse is set after one more sweep length, for example 2.4 s plus 2.4 s at a height
		// of 9.
		yield return new WaitForSeconds(delay);	
		int tag_fraction=0;
		for (int j = gm.boardHeight-1; j >=0; j--) 
		{
			Board board = gm.board[tag, j];
			if(board!=null && board.piece!=null && board.piece.thisPiece!=null)
			{
				tag_fraction++;
				// tag_fraction counts only cells that still hold a piece and is passed as times
				// 10.
				gm.destroyInTime(board,move_time_snowman*(gm.boardHeight-1-j),tag_fraction*10);		
			}
		}
		yield return new WaitForSeconds(move_time_snowman*(gm.boardHeight-1));	
		PropertyBoom.PropertyUse=true;
	}
	
	private IEnumerator show_snow_road(Board _board,float delay)
	{
		yield return new WaitForSeconds(delay);
		
		// The integer Random.Range excludes its maximum, so lineKind is 1 or 2. The piece is reset
		// to that type and keeps its slot.
		int lineKind= UnityEngine.Random.Range(1,3);
		PieceDefinition lineType = gm.pieceTypes[lineKind];
		int slot = _board.piece.slotNum;
		_board.reset(lineType,slot);
		
		GameObject road=Instantiate(snow_road);
		JMFUtils.autoScale(road);
		TweenAlpha ta=road.GetComponent<TweenAlpha>();
		ta.from=1f;
		ta.to=0f;
		ta.duration=move_time_snowman*(gm.boardHeight-1);
		ta.ResetToBeginning();
		ta.PlayForward();
		
		road.SetActive(true);

		// Parenting the road to the piece's object makes it move with the piece. It is placed 0.5
		// above the cell at z 5.
		road.transform.parent=_board.piece.thisPiece.gameObject.transform;
		road.transform.position = new Vector3(_board.position.x,_board.position.y+0.5f,5f);
		int tag=0;
		// Slots 0 to 5 pick snow effects 1 to 6; any other slot falls back to snow5. For example,
		// slot 2 gives case 3 and snow3.
		switch(_board.piece.slotNum+1)
		{
		case 1:
			tag=effect_tag_snow1;
			break;
		case 2:
			tag=effect_tag_snow2;
			break;
		case 3:
			tag=effect_tag_snow3;
			break;
		case 4:
			tag=effect_tag_snow4;
			break;
		case 5:
			tag=effect_tag_snow5;
			break;
		case 6:
			tag=effect_tag_snow6;
			break;
		default:
			tag=effect_tag_snow5;
			break;
		}
		createEffect(tag,_board.position);
	}
	
	public void desteoryLucar()
	{
		animation_lucar.SetActive(false);
	}
	
	public void desteorySnowman()
	{
		animation_snowman.SetActive(false);
	}
	
	
	/// <summary>
	/// Destroys the previous markers first, so every booster press rebuilds the set. It makes one
	/// marker for ONE, nine for NINE, boardWidth for HORIZONTAL, boardHeight for VERTICAL, and none
	/// for REFRESH. They stay inactive until positioned.
	/// </summary>
	public void CreatePropertyBootm(int current_tag)
	{
		for (int i = 0; i < property_array.Count; i++) {
			Destroy(property_array[i]);
		}
		property_array.Clear();
		
		switch(current_tag)
		{
		case (int)Commondata.PropertyStatus.REFRESH:
			break;
		case (int)Commondata.PropertyStatus.ONE:
			GameObject marker = Instantiate(property_di);
			property_array.Add(marker);
			break;
			
		case (int)Commondata.PropertyStatus.NINE:
			for (int i = 0; i < 9; i++) {
				GameObject nineMarker = Instantiate(property_di);
				property_array.Add(nineMarker);
			}
			break;
		case (int)Commondata.PropertyStatus.HORIZONTAL:
			for (int i = 0; i < gm.boardWidth; i++) {
				GameObject rowMarker = Instantiate(property_di1);
				property_array.Add(rowMarker);
			}
			break;
		case (int)Commondata.PropertyStatus.VERTICAL:
			for (int i = 0; i < gm.boardHeight; i++) {
				GameObject columnMarker = Instantiate(property_di1);
				property_array.Add(columnMarker);
			}
			break;
		}		
	}

	public void ResetPropertyBootmPosition(int current_tag,int u,int v)
	{

		int index=0;
		switch(current_tag)
		{
		case (int)Commondata.PropertyStatus.REFRESH:
			break;
		case (int)Commondata.PropertyStatus.ONE:
			for (int i = 0; i < property_array.Count; i++) {
				// Markers go only over cells with a default panel, at z -80.
				Board board = gm.board[u, v];	
				if(board!=null && board.panel!=null && board.panel.defaultPanel!=null)
				{
					property_array[i].SetActive(true);
					property_array[i].transform.position=
					new Vector3(board.position.x,board.position.y,-80);
				}
			}
			break;
		case (int)Commondata.PropertyStatus.NINE:
			index=0;
			// Markers are filled in order over the valid neighbours of (u, v), and the leftovers
			// are hidden. At an edge cell, for example, 6 are shown and 3 are hidden.
			for (int i = u-1; i <= u+1; i++) {
				for (int j = v-1; j <= v+1; j++) {
					if(i>=0 && j>=0 && i<gm.boardWidth && j<gm.boardHeight)
					{
						Board board = gm.board[i, j];	
						if(board!=null && board.panel!=null && board.panel.defaultPanel!=null)
						{
							property_array[index].SetActive(true);
							property_array[index].transform.position=
								new Vector3(board.position.x,board.position.y,-80);
							index++;
						}						
					}
				}
			}
			for (int i = 0; i < property_array.Count; i++) {
				if(i>=index)
				{
					property_array[i].SetActive(false);
				}				
			}
			break;
		case (int)Commondata.PropertyStatus.HORIZONTAL:
			int leiji1=0;
			// Works as a small state machine, one step per drag call. A new row resets the timer,
			// counts pieces in columns 0 to boardWidth - 2, and hides the markers.
			if(this.ver_y!=v)
			{
				this.leiji_time=0.0f;
				this.ver_y=v;
				this.rowPieceCount=0;
				// Only the marker fades stop; CheckForDeletedParticles and booster coroutines run on.
				stopMarkFades();
				for (int i = 0; i < gm.boardWidth-1; i++) 
				{
					Board board = gm.board[i, v];
					if(board!=null && board.piece!=null && board.piece.thisPiece!=null)
					{
						rowPieceCount++;
					}
				}
			
				for (int i = 0; i < property_array.Count; i++) {
					property_array[i].SetActive(false);	
				}
			}else if(this.leiji_time==0.0f){		
				for (int i = 0; i < gm.boardWidth; i++) 
				{
					Board board = gm.board[i, v];	
					if(board!=null && board.panel!=null && board.panel.defaultPanel!=null)
					{
						property_array[i].SetActive(false);
						property_array[i].transform.position=new Vector3(board.position.x,board.position.y,-80);
						mark_fades.Add(StartCoroutine(destroyInTimeRoutine(property_array[i],0.1f*leiji1)));	
						leiji1++;
					}else{
						property_array[i].SetActive(false);
					}
				}
				this.leiji_time+=Time.deltaTime;
			}else if(this.leiji_time>0.5f+0.1f*rowPieceCount){
				this.leiji_time+=Time.deltaTime;
				this.leiji_time=0.0f;
			}else{
				this.leiji_time+=Time.deltaTime;
			}
			break;
		case (int)Commondata.PropertyStatus.VERTICAL:
			int leiji2=0;
			// Mirrors the row case for column u. The count covers rows boardHeight - 1 down to 1,
			// and the wave runs from the top row down.
			if(this.height_x!=u)
			{
				this.leiji_time=0.0f;
				this.height_x=u;
				this.columnPieceCount=0;
				stopMarkFades();
				for (int i = gm.boardHeight-1; i >0; i--) 
				{
					Board board = gm.board[u, i];
					if(board!=null && board.piece!=null && board.piece.thisPiece!=null)
					{
						columnPieceCount++;
					}
				}

				for (int i = 0; i < property_array.Count; i++) {
					property_array[i].SetActive(false);	
				}
			}else if(this.leiji_time==0.0f){		
				for (int i = gm.boardHeight-1; i >=0; i--) 
				{
					Board board = gm.board[u, i];	
					if(board!=null && board.panel!=null && board.panel.defaultPanel!=null)
					{
						property_array[i].SetActive(false);
						property_array[i].transform.position=new Vector3(board.position.x,board.position.y,-80);
						mark_fades.Add(StartCoroutine(destroyInTimeRoutine(property_array[i],0.1f*leiji2)));	
						leiji2++;
					}else{
						property_array[i].SetActive(false);
					}
				}
				this.leiji_time+=Time.deltaTime;
			}else if(this.leiji_time>0.5f+0.1f*columnPieceCount){
				this.leiji_time+=Time.deltaTime;
				this.leiji_time=0.0f;
			}else{
				this.leiji_time+=Time.deltaTime;
			}
			break;
		}		
	}
	
	public void HideAllproperty()
	{
		// Returns early when there are no markers, which is the case before any booster has been
		// picked or when REFRESH was picked.
		if(property_array.Count==0)
		{
			return;
		}
		
		// This stops the marker fades only, not particle cleanup or a booster sequence.
		stopMarkFades();
		StopCoroutine("destroyInTimeRoutine");
		for (int i = 0; i < property_array.Count; i++) {
			property_array[i].SetActive(false);	
		}
	}
	
	// Stops the preview markers' fades only; particle cleanup and booster coroutines run on.
	private void stopMarkFades()
	{
		foreach(Coroutine c in mark_fades){StopCoroutine(c);}
		mark_fades.Clear();
	}
	
	/// <summary>
	/// Shows the marker after the delay and fades it from 1 to 0 over 0.5 s. The marker is kept, so
	/// it can be reused.
	/// </summary>
	private IEnumerator destroyInTimeRoutine(GameObject marker,float delay)
    {
		yield return new WaitForSeconds(delay);
		marker.SetActive(true);
		TweenAlpha fade = marker.GetComponent<TweenAlpha>();
		fade.from = 1.0f;
		fade.to = 0.0f;
		fade.duration = 0.5f;
		fade.ResetToBeginning();
		fade.PlayForward();
    }
	
	/************粒子效果************/	
	public void createEffect(int effectTag, Vector3 effect_pos)
	{
		GameObject effect;
		if( gm.usingPoolManager )
		{
			effect = PoolManager.Pools["Particles"].Spawn( ParticleExamples[effectTag].transform ).gameObject;	
		}else{
			effect = Instantiate(ParticleExamples[effectTag]);
		}
		effect.SetActive( true );
		ParticleSystem thisPs = effect.GetComponent<ParticleSystem>();
		if( thisPs != null )
		{
			// Lifespan is added only to effects that carry a ParticleSystem.
			thisPs.gameObject.AddComponent<Lifespan>();
		}
		effect.transform.position=new Vector3(effect_pos.x, effect_pos.y, effect.transform.position.z);
		onScreenParticles.Add( effect );
	}
	
	private IEnumerator CheckForDeletedParticles()
	{
		WaitForSeconds time = new WaitForSeconds( 5f );		// wait this long before doing our check! Lower this is if alot of particles are lagging the game and likely to get destroyed fast. But there's a trade off of how often we're performing these checks once they go too low!
		while( true )
		{
			yield return time;
			// Walks backward so RemoveAt does not skip entries. Unity's null check is also true
			// for destroyed objects, so those entries are dropped.
			for (int i=onScreenParticles.Count-1; i>=0; --i)
			{
				if(onScreenParticles[i] == null)
					onScreenParticles.RemoveAt(i);	
			}
		}
	}
	
}
