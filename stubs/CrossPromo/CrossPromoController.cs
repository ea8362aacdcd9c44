// Stand-in for Area730 CrossPromo: the promo window is written to the log.
using StandIn;
using UnityEngine;

namespace Area730.CrossPromo
{
	public class CrossPromoController : MonoBehaviour
	{
		public static CrossPromoController Instance { get; private set; }

		void Awake() { Instance = this; }

		// Nothing to download here, so the promo is always loaded.
		public bool CrossPromoLoaded() { return true; }

		public void ShowPromoWindow(int count)
		{
			Player.Write("cross promo: window " + count);
		}
	}
}
