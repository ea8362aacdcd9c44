namespace GameDataEditor
{
	/// <summary>
	/// The GuideDatas record: which tutorials have been seen.
	/// </summary>
	public class GDEGuide_DataData : IGDEData
	{
		/// <summary>
		/// Highest level whose board tutorial is done; -1 for none.
		/// </summary>
		public int guide_level { get { return Get<int>(); } set { Set(value); } }
		public bool guide_select_cookit { get { return Get<bool>(); } set { Set(value); } }
		public bool guide_select_snow { get { return Get<bool>(); } set { Set(value); } }
		public bool guide_select_spin { get { return Get<bool>(); } set { Set(value); } }
	}
}
