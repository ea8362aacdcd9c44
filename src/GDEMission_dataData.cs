using System.Collections.Generic;

namespace GameDataEditor
{
	/// <summary>
	/// The Get_Mission_Reward record: seven missions, 1 for a reward claimed or a mission unlocked.
	/// </summary>
	public class GDEMission_dataData : IGDEData
	{
		public List<int> GetMissionReward { get { return Get<List<int>>(); } }
		public List<int> MissionLockOrNot { get { return Get<List<int>>(); } }

		public void Set_GetMissionReward()
		{
			Set(GetMissionReward, nameof(GetMissionReward));
		}

		public void Set_MissionLockOrNot()
		{
			Set(MissionLockOrNot, nameof(MissionLockOrNot));
		}
	}
}
