/*
 * Shows the shared coin count on an NGUI label, with commas between the thousands. Every sixth
 * frame Update compares the count with the value it last formatted. Only when the count has
 * changed does it call getCoinNumberFont, which also records the new value as the last one shown.
 */
using UnityEngine;


public class CoinNumber : MonoBehaviour {
    private int oldCoinNum;
    private UILabel label;
    // Use this for initialization
    void Start () {
        label = this.gameObject.GetComponent<UILabel>();
    }
	
	// Update is called once per frame
	void Update () {
        if (Time.frameCount % 6 == 0 && oldCoinNum != Commondata.coin_count)
        {
            label.text = getCoinNumberFont();
        }
        
	}

    /// <summary>
    /// Splits the count into groups of three digits and pads every group after the first with
    /// leading zeros: 1234567 gives "1,234,567", and 5007 gives "5,007".
    /// </summary>
    public string getCoinNumberFont()
    {
        int coinCount = Commondata.coin_count;
        oldCoinNum = coinCount;
        // Counts below 1000 are shown unchanged.
        if (coinCount/1000 == 0)
        {
            return (coinCount.ToString());
        }
        else if (coinCount/1000000 == 0)
        {
            int i = coinCount % 1000;
            string c_s;
            if (i<10)
            {
                c_s = ("00" + i);
            }
            else if (i < 100)
            {
                c_s = ("0" + i);
            }
            else
            {
                c_s = i.ToString();
            }
            return (coinCount / 1000) + "," + c_s;
        }
        else
        {
            // m is the thousands group; for 12003456, 12003456 % 1000000 = 3456 and 3456 / 1000 =
            // 3, padded to "003", so the result is "12,003,456".
            int m = (coinCount % 1000000)/1000;//百万一下的位数,千位上的数

            string c_m;
            if (m < 10)
            {
                c_m = ("00" + m);
            }
            else if (m < 100)
            {
                c_m = ("0" + m);
            }
            else
            {
                c_m = m.ToString();
            }

            int i = coinCount % 1000000 % 1000;

            string c_ij;
            if (i < 10)
            {
                c_ij = ("00" + i);
            }
            else if (i < 100)
            {
                c_ij = ("0" + i);
            }
            else
            {
                c_ij = i.ToString();
            }
            return (coinCount / 1000000 + "," + c_m + "," + c_ij);
        }
    }
   
}
