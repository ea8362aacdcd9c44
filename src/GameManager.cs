using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The match-3 board. It sits on one object with WinningConditions and GameUIManager, loads the
/// level chosen on the map (LevelMapManager), builds the cells, takes the player's swaps through
/// the pieces' PieceTracker, clears matches of three or more, lets pieces fall and new ones fill
/// in, and counts what is collected for the goals. The flags DotCheckGravity and DotCheckBoard
/// are false while gravity or matches still need a look; anything that changes the board clears them.
/// </summary>
public class GameManager : MonoBehaviour {
	public BoardType boardType = BoardType.Square;
	public bool usingPoolManager;
	public int boardWidth = 9;
	public int boardHeight = 9;
	/// <summary>World size of one cell.</summary>
	public float size = 3f;
	public int NumOfActiveType = 5;
	public bool isRandomtype;
	public int[] typeWeight;
	/// <summary>Seconds a swap takes.</summary>
	public float gemSwitchSpeed = 0.2f;
	/// <summary>World units a second a falling piece moves.</summary>
	public float gemFallSpeed = 36f;
	public GameObject subPanelManager;
	/// <summary>0 the normal piece, 1 and 2 the line pieces (horizontal, vertical), then the other kinds.</summary>
	public PieceDefinition[] pieceTypes;
	/// <summary>0 basic, 1 empty, 2 flower, 3 snow monster, 4 block.</summary>
	public PanelDefinition[] panelTypes;
	[System.NonSerialized]
	public Board[,] board;
	public long score;
	/// <summary>Moves used; wc.allowedMoves - moves are left.</summary>
	public int moves;
	/// <summary>Pieces cleared per colour slot.</summary>
	public int[] matchCount;
	public bool canMove;
	public bool canSwap = true;
	public bool isCheckingPossibleMoves;
	/// <summary>Swaps under way.</summary>
	public int isMoving;
	public bool isPiecePosui;
	public bool DotCheckGravity = true;
	public bool DotCheckBoard = true;
	public GameState gameState;
	/// <summary>Marks the selected piece.</summary>
	public GameObject DianjiTishikuang;
	/// <summary>Colour slots that count toward the level's colour goals.</summary>
	public List<int> slotList = new List<int>();
	public CustomAnimations animScript;
	public AudioPlayer audioScript;
	public GameUIManager gum;
	public HUDPopUp scorePopUp;
	public ResetBoardAnimation resetBoardAnimation;

	private WinningConditions wc;
	private BoardLayout layout = new BoardLayout();
	/// <summary>The edge (wall) above each cell and the one left of it, or null.</summary>
	private SubBoardPanel[,] edgeAbove, edgeLeft;
	private List<SubBoardPanel> edges = new List<SubBoardPanel>();
	private List<GamePiece> movingPieces = new List<GamePiece>();
	private List<Board> lastSwap = new List<Board>();
	private int pendingDestroys;
	private int markedPending;
	private int combo;
	private float gravityHoldUntil;
	private bool dragging;
	private bool started;
	private bool settled;
	private bool shuffling;

	void Awake() {
		JMFUtils.gm = this;
		wc = GetComponent<WinningConditions>();
		JMFUtils.wc = wc;
		gum = GetComponent<GameUIManager>();
		LevelMapManager.readLevelMapXmlFile(Mathf.Max(1, PlayerPrefs.GetInt(ConfigData.level_name, 1)).ToString(), this, wc, layout);
		matchCount = new int[Mathf.Max(9, Mathf.Max(NumOfActiveType, wc.numToGet.Length))];
		for (int i = 0; i < wc.numToGet.Length; i++) {
			if (wc.numToGet[i] > 0) {
				slotList.Add(i);
			}
		}
		buildBoard();
	}

	void buildBoard() {
		board = new Board[boardWidth, boardHeight];
		for (int x = 0; x < boardWidth; x++) {
			for (int y = 0; y < boardHeight; y++) {
				Vector3 pos = transform.position + new Vector3((x - (boardWidth - 1) / 2f) * size, (y - (boardHeight - 1) / 2f) * size, 0);
				board[x, y] = new Board(this, x, y, pos);
			}
		}
		foreach (Board b in board) {
			int x = b.arrayRef[0], y = b.arrayRef[1];
			b.left = x > 0 ? board[x - 1, y] : null;
			b.right = x < boardWidth - 1 ? board[x + 1, y] : null;
			b.bottom = y > 0 ? board[x, y - 1] : null;
			b.top = y < boardHeight - 1 ? board[x, y + 1] : null;
			int kind = Mathf.Clamp(layout.valueAt(layout.panelArray, x, y, boardWidth, boardHeight, 0), 0, panelTypes.Length - 1);
			b.panel.setType(panelTypes[kind], layout.valueAt(layout.pStrength, x, y, boardWidth, boardHeight, 1), layout.valueAt(layout.snowPanelSkinArray, x, y, boardWidth, boardHeight, 0));
		}
		buildEdges();
		for (int y = 0; y < boardHeight; y++) {
			for (int x = 0; x < boardWidth; x++) {
				Board b = board[x, y];
				int i = layout.cellIndex(x, y, boardWidth, boardHeight);
				if (!b.panel.isFillable() || (layout.EmptyPieceArray != null && i < layout.EmptyPieceArray.Length && layout.EmptyPieceArray[i])) {
					continue;
				}
				PieceDefinition pd = pieceTypes[Mathf.Clamp(layout.valueAt(layout.pieceArray, x, y, boardWidth, boardHeight, 0), 0, pieceTypes.Length - 1)];
				int given = layout.valueAt(layout.colorArray, x, y, boardWidth, boardHeight, 0) - 1;
				int colour = given;
				// Random colours are drawn again (a few times) where they would start a match.
				for (int tries = 0; given < 0 && (tries == 0 || (tries < 20 && startsMatch(b, colour))); tries++) {
					colour = pd.skinToUseDuringSpawn(x, y);
				}
				createPiece(b, pd, colour, b.position);
			}
		}
		if (!hasPossibleMove()) {
			property_refreash();
		}
		DotCheckGravity = true;
		DotCheckBoard = false;
	}

	/// <summary>
	/// The edges between cells from the level's sub-panel lists: kind n is the nth SubPanelDefinition
	/// on subPanelManager (1 a wall), 0 none.
	/// </summary>
	void buildEdges() {
		edgeAbove = new SubBoardPanel[boardWidth, boardHeight];
		edgeLeft = new SubBoardPanel[boardWidth, boardHeight];
		SubPanelDefinition[] kinds = subPanelManager != null ? subPanelManager.GetComponents<SubPanelDefinition>() : new SubPanelDefinition[0];
		foreach (Board b in board) {
			int x = b.arrayRef[0], y = b.arrayRef[1];
			int i = layout.edgeIndex(x, y, boardWidth, boardHeight);
			edgeAbove[x, y] = makeEdge(kinds, layout.subPanelTBArray, layout.spTBStrength, i, SubPanelType.Horizontal, b, b.top);
			edgeLeft[x, y] = makeEdge(kinds, layout.subPanelLRArray, layout.spLRStrength, i, SubPanelType.Vertical, b.left, b);
		}
	}

	SubBoardPanel makeEdge(SubPanelDefinition[] kinds, int[] types, int[] strengths, int i, SubPanelType spt, Board first, Board second) {
		int kind = types != null && i < types.Length ? types[i] : 0;
		if (kind <= 0 || kind > kinds.Length) {
			return null;
		}
		SubBoardPanel e = new SubBoardPanel();
		e.spt = spt;
		e.masters[0] = first;
		e.masters[1] = second;
		e.setType(kinds[kind - 1], strengths[i]);
		edges.Add(e);
		return e;
	}

	/// <summary>Pieces may fall into the cell from above it.</summary>
	bool fallsInto(int x, int y) {
		return edgeAbove[x, y] == null || edgeAbove[x, y].allowsGravity();
	}

	/// <summary>The edge between two neighbouring cells lets them swap.</summary>
	bool edgeSwitchable(Board a, Board b) {
		Board low = a.arrayRef[1] < b.arrayRef[1] ? a : b, right = a.arrayRef[0] > b.arrayRef[0] ? a : b;
		SubBoardPanel e = a.arrayRef[1] != b.arrayRef[1] ? edgeAbove[low.arrayRef[0], low.arrayRef[1]] : edgeLeft[right.arrayRef[0], right.arrayRef[1]];
		return e == null || e.isSwitchable();
	}

	bool startsMatch(Board b, int colour) {
		return (b.left != null && b.left.left != null && sameSlot(b.left, colour) && sameSlot(b.left.left, colour))
			|| (b.bottom != null && b.bottom.bottom != null && sameSlot(b.bottom, colour) && sameSlot(b.bottom.bottom, colour));
	}

	bool sameSlot(Board b, int colour) {
		return matchable(b) && b.piece.slotNum == colour;
	}

	/// <summary>Puts a new piece of that kind and colour in the cell; it moves there from 'at'.</summary>
	public GamePiece createPiece(Board b, PieceDefinition pd, int slotNum, Vector3 at) {
		GamePiece gp = new GamePiece();
		gp.pd = pd;
		gp.slotNum = slotNum;
		gp.master = b;
		b.piece = gp;
		GameObject prefab = pd.getSkin(slotNum);
		gp.thisPiece = prefab != null ? Instantiate(prefab) : new GameObject(pd.GetType().Name);
		gp.thisPiece.transform.parent = transform;
		gp.thisPiece.transform.position = at;
		JMFUtils.autoScale(gp.thisPiece);
		pd.extraPiecePositioning(gp.thisPiece);
		gp.thisPiece.SetActive(true);
		if (gp.thisPiece.GetComponent<BoxCollider>() == null) {
			gp.thisPiece.AddComponent<BoxCollider>();
		}
		PieceTracker pt = gp.thisPiece.GetComponent<PieceTracker>();
		if (pt == null) {
			pt = gp.thisPiece.AddComponent<PieceTracker>();
		}
		pt.gp = gp;
		pt.enabled = true;
		if (at != b.position) {
			moveTo(gp, b.position, gemFallSpeed);
		}
		pd.onPieceCreated(gp);
		DotCheckBoard = false;
		return gp;
	}

	void Update() {
		if (board == null) {
			return;
		}
		// A booster has finished: swaps are allowed again.
		if (PropertyBoom.PropertyUse) {
			PropertyBoom.PropertyUse = false;
			canSwap = true;
		}
		if (isPiecePosui) {
			isPiecePosui = false;
			notifyBoardHasChanged();
		}
		if (!started && gameState == GameState.GameActive) {
			started = true;
			tellPiecesAndEdges((pd, b) => pd.onGameStart(b), (spnd, e) => spnd.onGameStart(e));
		}
		movePieces();
		if (!DotCheckGravity || !DotCheckBoard) {
			settled = false;
		}
		if (!DotCheckGravity && Time.time >= gravityHoldUntil && !blastRunning()) {
			DotCheckGravity = true;
			applyGravity();
		}
		if (!DotCheckBoard && DotCheckGravity && movingPieces.Count == 0 && pendingDestroys == 0 && isMoving == 0) {
			DotCheckBoard = true;
			resolveMatches();
		}
		bool stable = isBoardStable();
		if (stable && !settled) {
			boardSettled();
		}
		settled = stable;
	}

	/// <summary>
	/// Nothing falls, moves, waits to be destroyed or waits for a look, and no bomb is going off.
	/// </summary>
	public bool isBoardStable() {
		return board != null && DotCheckGravity && DotCheckBoard && movingPieces.Count == 0 && pendingDestroys == 0
			&& markedPending == 0 && isMoving == 0 && !shuffling && BombPiece.bombPieceNum == 0 && !blastRunning()
			&& Time.time >= gravityHoldUntil;
	}

	bool blastRunning() {
		foreach (Board b in board) {
			if (b.isFalling) {
				return true;
			}
		}
		return false;
	}

	void boardSettled() {
		combo = 0;
		tellPiecesAndEdges((pd, b) => pd.onBoardStabilize(b), (spnd, e) => spnd.onBoardStabilize(e));
		if (gameState == GameState.GameActive && !isCheckingPossibleMoves && !hasPossibleMove()) {
			StartCoroutine(reshuffle());
		}
	}

	/// <summary>Calls one hook on the kind of every piece on the board, then on the kind of every edge.</summary>
	void tellPiecesAndEdges(System.Action<PieceDefinition, Board> piece, System.Action<SubPanelDefinition, SubBoardPanel> edge) {
		foreach (Board b in board) {
			if (b.piece != null) {
				piece(b.piece.pd, b);
			}
		}
		foreach (SubBoardPanel e in edges) {
			edge(e.spnd, e);
		}
	}

	IEnumerator reshuffle() {
		shuffling = true;
		if (resetBoardAnimation != null) {
			resetBoardAnimation.showAnimation();
		}
		yield return new WaitForSeconds(1f);
		property_refreash();
		shuffling = false;
	}

	// ---- moving pieces

	void moveTo(GamePiece gp, Vector3 to, float speed) {
		gp.target = to;
		gp.speed = speed;
		if (!movingPieces.Contains(gp)) {
			movingPieces.Add(gp);
		}
	}

	void movePieces() {
		for (int i = movingPieces.Count - 1; i >= 0; i--) {
			GamePiece gp = movingPieces[i];
			if (gp.destroyed || gp.thisPiece == null) {
				movingPieces.RemoveAt(i);
				continue;
			}
			Transform t = gp.thisPiece.transform;
			t.position = Vector3.MoveTowards(t.position, gp.target, gp.speed * Time.deltaTime);
			if (t.position == gp.target) {
				movingPieces.RemoveAt(i);
			}
		}
	}

	public void pieceRemoved(GamePiece gp) {
		movingPieces.Remove(gp);
		notifyBoardHasChanged();
	}

	/// <summary>
	/// Empty cells take the nearest piece above them, or a new piece from above the board; a panel
	/// or an edge that holds pieces back stops the search, and the cell then takes one diagonally.
	/// </summary>
	void applyGravity() {
		for (int x = 0; x < boardWidth; x++) {
			int spawned = 0;
			for (int y = 0; y < boardHeight; y++) {
				Board b = board[x, y];
				if (b.piece != null || !b.panel.isFillable()) {
					continue;
				}
				Board from = null;
				bool open = fallsInto(x, y);
				for (int yy = y + 1; yy < boardHeight && from == null && open; yy++) {
					Board c = board[x, yy];
					if (c.piece != null) {
						if (givesPiece(c)) {
							from = c;
						} else {
							open = false;
						}
					} else if (!c.panel.allowsGravity() || !fallsInto(x, yy)) {
						open = false;
					}
				}
				// A cell that nothing reaches from above takes a piece from a neighbouring column, one row up.
				if (from == null && !open && b.top != null) {
					from = givesPiece(b.top.left) ? b.top.left : givesPiece(b.top.right) ? b.top.right : null;
					if (from != null) {
						DotCheckGravity = false;
					}
				}
				if (from != null) {
					GamePiece gp = from.piece;
					from.piece = null;
					b.piece = gp;
					gp.master = b;
					moveTo(gp, b.position, gemFallSpeed);
					DotCheckBoard = false;
				} else if (open) {
					spawned++;
					spawnPiece(b, board[x, boardHeight - 1].position + new Vector3(0, size * spawned, 0));
				}
			}
		}
	}

	/// <summary>The cell holds a piece that may fall out of it into another cell.</summary>
	static bool givesPiece(Board c) {
		return c != null && c.piece != null && c.panel.allowsGravity() && c.panel.isStealable();
	}

	void spawnPiece(Board b, Vector3 at) {
		int x = b.arrayRef[0], y = b.arrayRef[1];
		PieceDefinition pd = null;
		for (int i = 1; i < pieceTypes.Length && pd == null; i++) {
			if (pieceTypes[i] != null) {
				pd = pieceTypes[i].chanceToSpawnThis(x, y);
			}
		}
		if (pd == null) {
			pd = pieceTypes[0];
		}
		createPiece(b, pd, pd.skinToUseDuringSpawn(x, y), at);
	}

	// ---- matching

	bool matchable(Board b) {
		return b != null && b.piece != null && !b.piece.marked && !b.piece.destroyed && b.piece.pd.isMatchable
			&& b.panel.isMatchable() && Time.time >= b.lockedUntil;
	}

	/// <summary>Length of the line of same-coloured matchable pieces through b along (dx, dy); 0 if b cannot match.</summary>
	public int runLength(Board b, int dx, int dy) {
		return matchable(b) ? linkedCells(b, dx, dy).Count + 1 : 0;
	}

	List<Board> linkedCells(Board b, int dx, int dy) {
		List<Board> list = new List<Board>();
		for (int s = -1; s <= 1; s += 2) {
			for (int x = b.arrayRef[0] + s * dx, y = b.arrayRef[1] + s * dy; x >= 0 && y >= 0 && x < boardWidth && y < boardHeight; x += s * dx, y += s * dy) {
				if (!sameSlot(board[x, y], b.piece.slotNum)) {
					break;
				}
				list.Add(board[x, y]);
			}
		}
		return list;
	}

	/// <summary>The other cells of the match through b in that direction, when they make a line of three.</summary>
	List<Board> linked(Board b, int dx, int dy) {
		List<Board> list = linkedCells(b, dx, dy);
		return list.Count >= 2 ? list : new List<Board>();
	}

	bool makesMatch(Board b) {
		return matchable(b) && b.piece.pd.checkPattern(b.arrayRef[0], b.arrayRef[1], 3);
	}

	/// <summary>Clears every match on the board; each group of touching matched pieces of one colour is one match.</summary>
	void resolveMatches() {
		List<Board> matched = new List<Board>();
		foreach (Board b in board) {
			if (makesMatch(b)) {
				matched.Add(b);
			}
		}
		if (matched.Count > 0) {
			combo++;
			while (matched.Count > 0) {
				List<Board> group = new List<Board>();
				group.Add(matched[0]);
				matched.RemoveAt(0);
				for (int i = 0; i < group.Count; i++) {
					foreach (Board n in new Board[] { group[i].left, group[i].right, group[i].top, group[i].bottom }) {
						if (n != null && matched.Contains(n) && n.piece.slotNum == group[i].piece.slotNum) {
							matched.Remove(n);
							group.Add(n);
						}
					}
				}
				clearGroup(group);
			}
			if (combo > 1 && gum != null) {
				gum.StartCoroutine(gum.displayCombo(combo));
			}
		}
		lastSwap.Clear();
	}

	void clearGroup(List<Board> group) {
		Board origin = null;
		int best = int.MinValue;
		foreach (Board b in group) {
			int h = runLength(b, 1, 0), v = runLength(b, 0, 1);
			int rank = ((h >= 3 ? 1 : 0) + (v >= 3 ? 1 : 0)) * 100 + (lastSwap.Contains(b) ? 50 : 0) + Mathf.Max(h, v) - (b.piece.pd.isSpecial ? 1000 : 0);
			if (rank > best) {
				best = rank;
				origin = b;
			}
		}
		List<Board> none = new List<Board>();
		List<Board> linkedX = linked(origin, 1, 0), linkedY = linked(origin, 0, 1);
		bool made = false;
		if (!origin.piece.pd.isSpecial) {
			foreach (PieceDefinition pd in pieceTypes) {
				if (pd != null && pd.matchConditions(origin.arrayRef[0], origin.arrayRef[1], linkedX, linkedY, none, none)) {
					made = true;
					break;
				}
			}
		}
		// The matched pieces go together a moment later; nothing falls before.
		gravityHoldUntil = Mathf.Max(gravityHoldUntil, Time.time + 0.1f);
		int points = 0;
		List<Board> splash = new List<Board>();
		foreach (Board b in group) {
			if ((made && b == origin) || b.piece == null) {
				continue;
			}
			int s = b.piece.pd.scorePerCube * combo;
			points += s;
			destroyInTime(b, 0.1f, s);
			foreach (Board n in new Board[] { b.left, b.right, b.top, b.bottom }) {
				if (n != null && !group.Contains(n) && !splash.Contains(n)) {
					splash.Add(n);
				}
			}
		}
		foreach (Board n in splash) {
			n.SplashDamage();
		}
		if (scorePopUp != null && points > 0) {
			scorePopUp.display(points);
		}
	}

	// ---- destroying and collecting

	public Board iBoard(int[] arrayRef) {
		return board[arrayRef[0], arrayRef[1]];
	}

	public void notifyBoardHasChanged() {
		DotCheckGravity = false;
		DotCheckBoard = false;
	}

	public void destroyInTime(int[] arrayRef, float delay, int mScore) {
		destroyInTime(iBoard(arrayRef), delay, mScore);
	}

	/// <summary>After delay, destroys the cell's piece (firing its power) and scores it; an empty cell's panel takes the hit.</summary>
	public void destroyInTime(Board _board, float delay, int mScore) {
		StartCoroutine(destroyRoutine(_board, delay, mScore));
	}

	IEnumerator destroyRoutine(Board b, float delay, int mScore) {
		if (delay > 0) {
			pendingDestroys++;
			yield return new WaitForSeconds(delay);
			pendingDestroys--;
		}
		destroyNow(b, mScore);
	}

	void destroyNow(Board b, int mScore) {
		GamePiece gp = b.piece;
		if (gp == null || !b.panel.isDestructible()) {
			b.panelHit();
			return;
		}
		if (gp.marked || gp.destroyed) {
			return;
		}
		if (!gp.powerFired) {
			gp.powerFired = true;
			if (gp.pd.performPower(b.arrayRef)) {
				destroyInTimeMarked(b.arrayRef, gemSwitchSpeed, mScore);
			}
			if (gp.marked || gp.destroyed) {
				return;
			}
		}
		collect(gp, mScore);
	}

	void collect(GamePiece gp, int mScore) {
		gp.destroyed = true;
		gp.master.panelHit();
		score += mScore;
		if (gp.pd.isMatchable && gp.slotNum >= 0 && gp.slotNum < matchCount.Length) {
			matchCount[gp.slotNum]++;
		}
		gp.pd.onPieceDestroyed(gp, 0f);
		gp.removePiece();
		if (gum != null) {
			gum.updateScoreLable(score);
		}
	}

	/// <summary>
	/// Keeps the cell's piece (it still falls) and destroys it after delay, wherever it is then;
	/// meanwhile other hits leave it alone.
	/// </summary>
	public void destroyInTimeMarked(int[] arrayRef, float delay, int mScore) {
		GamePiece gp = iBoard(arrayRef).piece;
		if (gp == null || gp.destroyed || gp.marked) {
			return;
		}
		gp.marked = true;
		StartCoroutine(destroyMarked(gp, delay, mScore));
	}

	IEnumerator destroyMarked(GamePiece gp, float delay, int mScore) {
		markedPending++;
		yield return new WaitForSeconds(delay);
		markedPending--;
		if (!gp.destroyed) {
			gp.powerFired = true;
			collect(gp, mScore);
		}
	}

	/// <summary>A sweep along a line (booster or line piece): the cells go one by one and nothing falls until the sweep is over.</summary>
	public void destroyInTimeHorizontal(Board _board, float totalTime, float delay, int mScore) {
		gravityHoldUntil = Mathf.Max(gravityHoldUntil, Time.time + totalTime);
		destroyInTime(_board, delay, mScore);
	}

	/// <summary>The cells from minDistance to maxDistance rings around the cell (the square around it).</summary>
	public List<Board> getBoardsFromDistance(int[] arrayRef, int minDistance, int maxDistance) {
		List<Board> list = new List<Board>();
		foreach (Board b in board) {
			int d = Mathf.Max(Mathf.Abs(b.arrayRef[0] - arrayRef[0]), Mathf.Abs(b.arrayRef[1] - arrayRef[1]));
			if (d >= minDistance && d <= maxDistance) {
				list.Add(b);
			}
		}
		return list;
	}

	/// <summary>Keeps a new special out of matches for a moment.</summary>
	public void lockJustCreated(int x, int y, float time) {
		board[x, y].lockedUntil = Time.time + time;
		StartCoroutine(recheckAfter(time));
	}

	IEnumerator recheckAfter(float time) {
		yield return new WaitForSeconds(time);
		DotCheckBoard = false;
	}

	/// <summary>The piece at posA slides onto posB (two specials joining); scaleUp grows the one at posB.</summary>
	public void mergePieces(int[] posA, int[] posB, bool scaleUp) {
		GamePiece a = iBoard(posA).piece, b = iBoard(posB).piece;
		if (a != null) {
			moveTo(a, iBoard(posB).position, size / gemSwitchSpeed);
		}
		if (scaleUp && b != null && b.thisPiece != null) {
			b.thisPiece.transform.localScale = b.thisPiece.transform.localScale * 1.3f;
		}
	}

	/// <summary>
	/// A collected goal item flies to its goal; when it lands (after waitTime) the goal counters
	/// show the new counts.
	/// </summary>
	public void PieceFlyup(int type, Vector3 pos, int slotNum, float waitTime) {
		StartCoroutine(flyup(waitTime));
	}

	IEnumerator flyup(float waitTime) {
		if (waitTime > 0) {
			yield return new WaitForSeconds(waitTime);
		}
		refreshGoals();
	}

	/// <summary>A colour piece was collected: it counts for a colour goal of that slot.</summary>
	public void collectColour(GamePiece gp, float waitTime) {
		if (wc.isGetTypesGame && slotList.Contains(gp.slotNum)) {
			countGoal(1, gp, waitTime);
		}
	}

	/// <summary>The collected piece counts for a goal of that kind (as in gum.typeList): the star bar moves and it flies up.</summary>
	public void countGoal(int kind, GamePiece gp, float waitTime) {
		gum.typeCurrentCount++;
		PieceFlyup(kind, gp.thisPiece.transform.position, gp.slotNum, waitTime);
	}

	void refreshGoals() {
		for (int i = 0; i < gum.typeList.Count; i++) {
			gum.changeTopTargetTypeLable(i, wc.goalLeft(gum.typeList[i]));
		}
		gum.updateScoreLable(score);
	}

	// ---- possible moves and reshuffle

	bool canSwapCells(Board a, Board b) {
		return a.piece != null && b.piece != null && !a.piece.marked && !b.piece.marked && !a.piece.destroyed && !b.piece.destroyed
			&& a.panel.isSwitchable() && b.panel.isSwitchable() && edgeSwitchable(a, b);
	}

	void swapData(Board a, Board b) {
		GamePiece t = a.piece;
		a.piece = b.piece;
		b.piece = t;
		if (a.piece != null) {
			a.piece.master = a;
		}
		if (b.piece != null) {
			b.piece.master = b;
		}
	}

	bool powerSwap(Board a, Board b, bool execute) {
		return a.piece.pd.powerMatched(a.arrayRef, b.arrayRef, execute, a.piece, b.piece);
	}

	/// <summary>Some swap of two neighbours makes a match or fires a power.</summary>
	public bool hasPossibleMove() {
		foreach (Board a in board) {
			foreach (Board b in new Board[] { a.right, a.top }) {
				if (b == null || !canSwapCells(a, b)) {
					continue;
				}
				if (powerSwap(a, b, false) || powerSwap(b, a, false)) {
					return true;
				}
				swapData(a, b);
				bool match = makesMatch(a) || makesMatch(b);
				swapData(a, b);
				if (match) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>Shuffles the colour pieces until the board has no match and a possible move (the refresh booster).</summary>
	public void property_refreash() {
		List<Board> cells = new List<Board>();
		List<GamePiece> pieces = new List<GamePiece>();
		foreach (Board b in board) {
			if (b.piece != null && !b.piece.marked && !b.piece.destroyed && b.piece.pd.isMatchable && b.panel.isSwitchable()) {
				cells.Add(b);
				pieces.Add(b.piece);
			}
		}
		bool ok = false;
		for (int tries = 0; tries < 100 && !ok; tries++) {
			for (int i = pieces.Count - 1; i > 0; i--) {
				int j = Random.Range(0, i + 1);
				GamePiece t = pieces[i];
				pieces[i] = pieces[j];
				pieces[j] = t;
			}
			for (int i = 0; i < cells.Count; i++) {
				cells[i].piece = pieces[i];
				pieces[i].master = cells[i];
			}
			ok = hasPossibleMove();
			foreach (Board b in cells) {
				ok = ok && !makesMatch(b);
			}
		}
		foreach (GamePiece gp in pieces) {
			moveTo(gp, gp.master.position, gemFallSpeed / 2);
		}
		DotCheckBoard = false;
	}

	// ---- the player's input (PieceTracker)

	Board selected() {
		if (Commondata.PieceX < 0 || Commondata.PieceY < 0 || Commondata.PieceX >= boardWidth || Commondata.PieceY >= boardHeight) {
			return null;
		}
		return board[Commondata.PieceX, Commondata.PieceY];
	}

	void select(Board b) {
		Commondata.PieceX = b != null ? b.arrayRef[0] : -1;
		Commondata.PieceY = b != null ? b.arrayRef[1] : -1;
		if (DianjiTishikuang != null) {
			if (b != null) {
				DianjiTishikuang.transform.position = b.position + new Vector3(0, 0, -2);
			}
			DianjiTishikuang.SetActive(b != null);
		}
	}

	bool playerCanSwap() {
		return gameState == GameState.GameActive && canMove && canSwap && !Commondata.pause && isBoardStable();
	}

	static bool neighbours(Board a, Board b) {
		return Mathf.Abs(a.arrayRef[0] - b.arrayRef[0]) + Mathf.Abs(a.arrayRef[1] - b.arrayRef[1]) == 1;
	}

	/// <summary>Press on a piece: selects it, or swaps it with the selected neighbour.</summary>
	public void pieceDown(GamePiece gp) {
		dragging = true;
		if (gp.destroyed || !playerCanSwap()) {
			return;
		}
		Board sel = selected();
		if (sel != null && neighbours(sel, gp.master)) {
			select(null);
			StartCoroutine(swapRoutine(sel, gp.master));
			return;
		}
		select(sel == gp.master ? null : gp.master);
		gp.pd.onPieceClicked(gp);
	}

	/// <summary>Dragging from the selected piece onto a neighbour swaps them.</summary>
	public void pieceEnter(GamePiece gp) {
		Board sel = selected();
		if (!dragging || sel == null || gp.destroyed || !neighbours(sel, gp.master) || !playerCanSwap()) {
			return;
		}
		dragging = false;
		select(null);
		StartCoroutine(swapRoutine(sel, gp.master));
	}

	public void pieceUp() {
		dragging = false;
	}

	/// <summary>
	/// Two specials that fire together do so; otherwise the pieces swap, and swap back when that
	/// makes no match. Only a swap that stays (or fires) counts as a move.
	/// </summary>
	IEnumerator swapRoutine(Board a, Board b) {
		if (!canSwapCells(a, b) || !guideAllows(a, b)) {
			yield break;
		}
		isMoving++;
		GamePiece ga = a.piece, gb = b.piece;
		lastSwap.Clear();
		lastSwap.Add(a);
		lastSwap.Add(b);
		if (powerSwap(a, b, false) || powerSwap(b, a, false)) {
			playerMoved();
			if (!powerSwap(a, b, true)) {
				powerSwap(b, a, true);
			}
			isMoving--;
			yield break;
		}
		float speed = size / gemSwitchSpeed;
		swapData(a, b);
		moveTo(ga, b.position, speed);
		moveTo(gb, a.position, speed);
		yield return new WaitForSeconds(gemSwitchSpeed);
		if (makesMatch(a) || makesMatch(b)) {
			playerMoved();
		} else {
			swapData(a, b);
			moveTo(ga, a.position, speed);
			moveTo(gb, b.position, speed);
			yield return new WaitForSeconds(gemSwitchSpeed);
			lastSwap.Clear();
		}
		isMoving--;
		DotCheckBoard = false;
	}

	/// <summary>
	/// While a tutorial page is up only the swap it shows is taken; none on a booster page, a page
	/// with a next button, or between pages.
	/// </summary>
	bool guideAllows(Board a, Board b) {
		if (!Guidedata.guide_state) {
			return true;
		}
		int level = Guidedata.current_level, row = level, step = Guidedata.current_guide_level;
		int[,,,] points = GuideTypeData.guidegamelnewplay_exchangepoint;
		if (GuideTypeData.have_guide_level.Contains(level)) {
			points = GuideTypeData.guidegamelnewplay_exchangepoint1;
			row = GuideTypeData.have_guide_level.IndexOf(level);
		} else if (level >= GuideTypeData.level_have_guide.Length || GuideTypeData.level_have_guide[level] != GuideType.Guide_gameLayer) {
			return false;
		}
		if (Guidedata.guide_state_waiting || row >= points.GetLength(0) || step >= points.GetLength(1)) {
			return false;
		}
		int x1 = points[row, step, 0, 0], y1 = points[row, step, 0, 1], x2 = points[row, step, 1, 0], y2 = points[row, step, 1, 1];
		if (x1 < 0 || y1 < 0 || x2 < 0 || y2 < 0) {
			return false;
		}
		Board from = board[x1, y1], to = board[x2, y2];
		return (a == from && b == to) || (a == to && b == from);
	}

	void playerMoved() {
		moves++;
		combo = 0;
		gum.updateMovedLable(wc.allowedMoves - moves);
		tellPiecesAndEdges((pd, b) => pd.onPlayerMove(b), (spnd, e) => spnd.onPlayerMove(e));
		// A swap the tutorial asked for moves it on.
		if (Guidedata.guide_state) {
			Guidedata.guide_state_wait = true;
		}
	}
}
