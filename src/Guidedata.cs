/*
 * Keeps level and guide flags as static fields, so all code shares one copy of each value for the
 * life of the process.
 */
using UnityEngine;

public class Guidedata  {

	public static int current_level;
	/// <summary>
	/// Starts at -1, while the other level fields start at the default 0.
	/// </summary>
	public static int guide_and_level = -1;
	public static int current_guide_level;
	public static bool guide_state;
	public static bool guide_change_nextstate = false;
	public static bool guide_state_wait = false;
	public static bool guide_state_waiting = false;

	public static bool guide_state_selectlayer = false;
	public static bool guide_state_selectlayer_waiting = false;

	public static bool guide_is_select_snow = false;
	public static bool guide_is_select_cookit = false;
	public static bool guide_is_select_spin = false;
	
}
