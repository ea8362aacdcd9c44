using UnityEngine;

/// <summary>
/// Shared references and helpers of the board framework. GameManager sets gm and wc when it wakes.
/// </summary>
public static class JMFUtils {
	public static GameManager gm;
	public static WinningConditions wc;

	/// <summary>
	/// Objects come from and go back to PoolManager pools when the game manager uses them.
	/// </summary>
	public static bool isPooling {
		get { return gm != null && gm.usingPoolManager; }
	}

	/// <summary>
	/// Scales an object made at unit size to one board box.
	/// </summary>
	public static void autoScale(GameObject obj) {
		autoScaleRatio(obj, 1f);
	}

	/// <summary>
	/// Hexagon boxes are as wide as square ones, so the same scale fits.
	/// </summary>
	public static void autoScaleHexagon(GameObject obj) {
		autoScaleRatio(obj, 1f);
	}

	public static void autoScaleRatio(GameObject obj, float ratio) {
		if (obj == null || gm == null) return;
		obj.transform.localScale = new Vector3(gm.size * ratio, gm.size * ratio, 1f);
	}
}
