using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The plain coloured piece. New pieces take a colour slot by the level's weights: the first
/// NumOfActiveType entries of weights, or of gm.typeWeight on random-type levels; with no weight
/// set every active colour is as likely.
/// </summary>
public class NormalPiece : PieceDefinition {
	public List<int> weights = new List<int>();

	public override PieceDefinition chanceToSpawnThis(int x, int y) {
		return this;
	}

	public override int skinToUseDuringSpawn(int x, int y) {
		IList<int> w = gm.isRandomtype && gm.typeWeight != null ? (IList<int>)gm.typeWeight : weights;
		int total = 0;
		for (int a = 0; a < gm.NumOfActiveType && a < w.Count; a++) {
			total += Mathf.Max(0, w[a]);
		}
		if (total <= 0) {
			return Random.Range(0, gm.NumOfActiveType);
		}
		int selected = Random.Range(1, total + 1);
		int added = 0;
		for (int a = 0; a < gm.NumOfActiveType && a < w.Count; a++) {
			added += Mathf.Max(0, w[a]);
			if (w[a] > 0 && added >= selected) {
				return a;
			}
		}
		return 0;
	}

	public override void onPieceDestroyed(GamePiece gp, float waitTime) {
		gm.collectColour(gp, waitTime);
	}
}
