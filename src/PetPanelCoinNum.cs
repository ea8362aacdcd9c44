/*
 * Keeps a label showing Commondata.coin_count with comma grouping, refreshing every sixth frame.
 */
using UnityEngine;

public class PetPanelCoinNum : MonoBehaviour {

    // Use this for initialization
    void Start () {
        GameDataManager.Instance.addConin_Count(0);
        this.gameObject.GetComponent<UILabel>().text = Commondata.coin_count.ToString();
    
    }
	
	// Update is called once per frame
	void Update () {
        if (Time.frameCount % 6 == 0)
            this.gameObject.GetComponent<UILabel>().text = getCoinNumberFont();
    }

	/// <summary>
	/// Splits the count into groups of three and zero-pads the lower groups: 999 stays "999", 12005
	/// gives "12,005" and 3040007 gives "3,040,007". From a billion up, all higher digits stay in
	/// the first group.
	/// </summary>
	public string getCoinNumberFont()
	{
		int current_count = Commondata.coin_count;

		if (current_count / 1000 == 0) {
			return current_count.ToString();
		} else if (current_count / 1000000 == 0) {

			int units = current_count % 1000;

			string unitsText;

			if (units < 10) {

				unitsText = "00"+units;
			} else if (units < 100) {

				unitsText = "0"+units;

			} else {

				unitsText = units.ToString ();
			}

			return (current_count / 1000) + "," + unitsText;


		} else {

			int thousands = (current_count%1000000) / 1000;

			string thousandsText;

			if (thousands < 10) {

				thousandsText = "00"+thousands;
			} else if (thousands < 100) {

				thousandsText = "0"+thousands;

			} else {

				thousandsText = thousands.ToString ();
			}

			int units = (current_count%1000000) % 1000;

			string unitsText;
			if (units < 10) {

				unitsText = "00"+units;
			} else if (units < 100) {

				unitsText = "0"+units;

			} else {

				unitsText = units.ToString ();
			}
			return (current_count / 1000000) + "," + thousandsText + "," + unitsText;
			
			
		}


	}
}
