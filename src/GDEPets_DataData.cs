using System.Collections.Generic;

namespace GameDataEditor
{
	/// <summary>
	/// The PetsDatas record: eleven pets, ids 0 to 10. The lists are changed in place and saved by
	/// their Set_ methods.
	/// </summary>
	public class GDEPets_DataData : IGDEData
	{
		/// <summary>
		/// The pet taken into levels; -1 for none.
		/// </summary>
		public int currentPetId { get { return Get<int>(); } set { Set(value); } }
		/// <summary>
		/// Levels 1 to 10.
		/// </summary>
		public List<int> allPetsLv { get { return Get<List<int>>(); } }
		/// <summary>
		/// 1 for a pet owned.
		/// </summary>
		public List<int> petUnlockOrNot { get { return Get<List<int>>(); } }
		/// <summary>
		/// Upgrade price, indexed by the pet's current level.
		/// </summary>
		public List<int> petUpdateLvNeedCoin { get { return Get<List<int>>(); } }
		/// <summary>
		/// 1 once the pet has been taken into a level.
		/// </summary>
		public List<int> FirstTakePet { get { return Get<List<int>>(); } }

		public void Set_allPetsLv()
		{
			Set(allPetsLv, nameof(allPetsLv));
		}

		public void Set_petUnlockOrNot()
		{
			Set(petUnlockOrNot, nameof(petUnlockOrNot));
		}

		public void Set_FirstTakePet()
		{
			Set(FirstTakePet, nameof(FirstTakePet));
		}
	}
}
