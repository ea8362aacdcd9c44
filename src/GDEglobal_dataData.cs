using System.Collections.Generic;

namespace GameDataEditor
{
	/// <summary>
	/// The global_item record: coins, boosters, lives, sound settings and level progress. A value
	/// is saved when it is set; level_infos, changed in place, is saved by Set_level_infos.
	/// </summary>
	public class GDEglobal_dataData : IGDEData
	{
		public int coin_count { get { return Get<int>(); } set { Set(value); } }
		public int property_num_one { get { return Get<int>(); } set { Set(value); } }
		public int property_num_nine { get { return Get<int>(); } set { Set(value); } }
		public int property_num_h { get { return Get<int>(); } set { Set(value); } }
		public int property_num_v { get { return Get<int>(); } set { Set(value); } }
		public int property_ref { get { return Get<int>(); } set { Set(value); } }

		public int heart_num { get { return Get<int>(); } set { Set(value); } }
		/// <summary>
		/// Unix seconds, as text, when the lives refill started; "0" while none is running.
		/// </summary>
		public string heart_time { get { return Get<string>(); } set { Set(value); } }

		public bool isMusicOn { get { return Get<bool>(); } set { Set(value); } }
		public bool isSoundOn { get { return Get<bool>(); } set { Set(value); } }
		public bool isRated { get { return Get<bool>(); } set { Set(value); } }

		/// <summary>
		/// Highest level cleared; the current level is level_num + 1.
		/// </summary>
		public int level_num { get { return Get<int>(); } set { Set(value); } }
		/// <summary>
		/// One entry per level played, index level - 1: [stars, best score, wins].
		/// </summary>
		public List<List<int>> level_infos { get { return Get<List<List<int>>>(); } set { Set(value); } }

		public void Set_level_infos()
		{
			Set(level_infos, nameof(level_infos));
		}
	}
}
