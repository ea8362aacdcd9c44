using UnityEngine;

/// <summary>
/// Process-wide static state shared between scenes; values reset only when the app restarts.
/// </summary>
public class Commondata {
	public static int PieceX = -1;
	public static int PieceY = -1;
	public static int coin_count;
	public static int level_number;
	/// <summary>
	/// Level buttons are named "1" through this number.
	/// </summary>
	public static int GameTotalLevelNumber = 270;
	public static int HeartNumber;
	public static bool isGotoBuyCoin = false;
	public static bool isGotoPlayPanel = false;

	 
	public static bool game_is_first_loading = true;
	
	public static bool pause = false;

	/// <summary>
	/// Booster kinds; the values are the numbers GameUIManager.changePropertystatus and
	/// PropertyControl.CreatePropertyBootm take.
	/// </summary>
	public enum PropertyStatus {
		REFRESH = 1,
		ONE = 2,
		NINE = 3,
		HORIZONTAL = 4,
		VERTICAL = 5
	}
}
