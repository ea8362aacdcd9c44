using System.Collections.Generic;

namespace GameDataEditor
{
	/// <summary>
	/// The rewardData record: the seven-day login reward streak.
	/// </summary>
	public class GDEdailyreward_default_dailyData : IGDEData
	{
		/// <summary>
		/// Rewards claimed in this streak, 0 to 7.
		/// </summary>
		public int days { get { return Get<int>(); } set { Set(value); } }
		/// <summary>
		/// Day of the year and year of the last claim.
		/// </summary>
		public int day { get { return Get<int>(); } set { Set(value); } }
		public int year { get { return Get<int>(); } set { Set(value); } }
		public List<bool> isReward { get { return Get<List<bool>>(); } }

		public void Set_isReward()
		{
			Set(isReward, nameof(isReward));
		}
	}
}
