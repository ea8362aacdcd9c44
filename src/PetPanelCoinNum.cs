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
	/// Adds thousands separators with zero-padded groups. For example, 1234567 becomes "1,234,567"
	/// and 1005 becomes "1,005".
	/// </summary>
	public string getCoinNumberFont()
	{
		int current_count = Commondata.coin_count;

		if (current_count / 1000 == 0) {
			return current_count.ToString();
		} else if (current_count / 1000000 == 0) {

			int str123 = current_count % 1000;

			string str456;

			if (str123 < 10) {

				str456 = "00"+str123;
			} else if (str123 < 100) {

				str456 = "0"+str123;

			} else {

				str456 = str123.ToString ();
			}

			return (current_count / 1000) + "," + str456;


		} else {

			int str456t = (current_count%1000000) / 1000;

			string str456;

			if (str456t < 10) {

				str456 = "00"+str456t;
			} else if (str456t < 100) {

				str456 = "0"+str456t;

			} else {

				str456 = str456t.ToString ();
			}

			int str789t = (current_count%1000000) % 1000;

			string str879;
			if (str789t < 10) {

				str879 = "00"+str789t;
			} else if (str789t < 100) {

				str879 = "0"+str789t;

			} else {

				str879 = str789t.ToString ();
			}
			return (current_count / 1000000) + "," + str456 + "," + str879;
			
			
		}


	}
}
