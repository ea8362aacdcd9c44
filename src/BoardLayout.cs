using System.Collections.Generic;

/// <summary>
/// A level's layout as LevelMapManager.readLevelMapXmlFile reads it. The per-cell arrays list the
/// rows from the top row down, left to right: cell (x, y), with y = 0 the bottom row, is entry
/// x + (boardHeight - 1 - y) * boardWidth.
/// panelArray: index into GameManager.panelTypes (0 basic), with pStrength its strength.
/// pieceArray: index into GameManager.pieceTypes (0 a normal piece).
/// colorArray: 0 a weighted random colour, n the colour slot n - 1.
/// EmptyPieceArray: true where a cell starts without a piece.
/// The edge lists (sub panels, "kind|strength") have (boardWidth + 1) * (boardHeight + 1) entries,
/// rows from the top down again: subPanelTBArray holds the edge above each cell, subPanelLRArray
/// the edge left of it, both at x + (boardHeight - 1 - y) * (boardWidth + 1).
/// </summary>
public class BoardLayout {
	public bool[] EmptyPieceArray;
	public int[] pStrength;
	public int[] panelArray;
	public int[] pieceArray;
	public int[] colorArray;
	public MultiPanelArray[] multiPanelArray;
	public List<WeightedLayout> colorWeight;
	public int[] subPanelTBArray;
	public int[] spTBStrength;
	public int[] subPanelLRArray;
	public int[] spLRStrength;
	public int[] subPanelLRAltArray;
	public int[] spLRAltStrength;
	public int[] conveyRowArray;
	public int[] snowPanelSkinArray;

	/// <summary>
	/// Stacked panels of one cell, as "panel|strength" pairs.
	/// </summary>
	public class MultiPanelArray {
		public List<int> panelArray = new List<int>();
		public List<int> pStrength = new List<int>();
	}

	/// <summary>
	/// Colour weights of one cell; the reader adds to weights, so the list starts empty.
	/// </summary>
	public class WeightedLayout {
		public bool useWeights;
		public List<int> weights = new List<int>();
	}

	public int cellIndex(int x, int y, int width, int height) {
		return x + (height - 1 - y) * width;
	}

	public int edgeIndex(int x, int y, int width, int height) {
		return x + (height - 1 - y) * (width + 1);
	}

	public int valueAt(int[] values, int x, int y, int width, int height, int fallback) {
		int i = cellIndex(x, y, width, height);
		if (values == null || i >= values.Length) return fallback;
		return values[i];
	}
}
