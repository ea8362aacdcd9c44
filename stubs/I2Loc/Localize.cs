// Stand-in for I2 Localization's Localize component (SetTerm), written from its callers in src.
using UnityEngine;

namespace I2.Loc
{
	/// <summary>Shows a term on the label of its object. There are no translation tables, so the term is shown as it is.</summary>
	public class Localize : MonoBehaviour
	{
		string term = "";

		public void SetTerm(string primaryTerm, string secondaryTerm)
		{
			if (primaryTerm != null) term = primaryTerm;
			UILabel label = GetComponent<UILabel>();
			if (label != null) label.text = term;
		}
	}
}
