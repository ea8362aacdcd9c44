/*
 * Fixed coin costs and star rewards. All three star rewards are zero.
 */
using UnityEngine;

public class Constants  {

	public const int buy_movetime_need_coin = 1800;

	public const int one_star_get_coin = 0;
	public const int two_star_get_coin = 0;
	public const int three_star_get_coin = 0;
}
