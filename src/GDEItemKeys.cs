namespace GameDataEditor
{
	/// <summary>
	/// Names of the items in the 12Animal_data file, one per schema: "&lt;schema&gt;_&lt;item&gt;".
	/// </summary>
	public class GDEItemKeys
	{
		public const string global_data_global_item = "global_item";
		public const string Pets_Data_PetsDatas = "PetsDatas";
		public const string Guide_Data_GuideDatas = "GuideDatas";
		public const string Mission_data_Get_Mission_Reward = "Get_Mission_Reward";
		public const string dailyreward_default_daily_rewardData = "rewardData";
	}
}
