/*
 * Shows how many of one booster the player has on a TextMesh label. The GameObject's name picks
 * which static PropertyData counter is read. Every sixth frame Update copies that counter and
 * rewrites the label only when its number differs. It then shows the number badge while any are
 * left and the coin icon when none are.
 */
using UnityEngine;

public class BootmPropertyNUm : MonoBehaviour {

    private TextMesh text;
    public GameObject text_num;
    public GameObject coin;
    int count;
    // Use this for initialization
    void Start () {
        GameObject label = text_num.transform.Find("Text").gameObject;
        text = label.GetComponent<TextMesh>();
        count = 0;
    }
	
	// Update is called once per frame
	void Update () {
        // The check runs on frames whose count divides by 6, so the counter is read about once
        // every six frames; a name outside the five listed keeps the previous count.
        if (Time.frameCount % 6 == 0) {
            if (gameObject.name == "property_ref") {
                count = PropertyData.property_num_ref;
            } else if (gameObject.name == "property_one") {
                count = PropertyData.property_num_one;
            } else if (gameObject.name == "property_nine") {
                count = PropertyData.property_num_nine;
            } else if (gameObject.name == "property_h") {
                count = PropertyData.property_num_h;
            } else if (gameObject.name == "property_v") {
                count = PropertyData.property_num_v;
            }
            // The label text must already parse as an integer, because int.Parse throws on
            // anything else.
            if (int.Parse(text.text) != count) {
                text.text = (string.Empty + count);
            }
            if (count > 0)
            {
                coin.SetActive(false);
                text_num.SetActive(true);
            }
            else {
                coin.SetActive(true);
                text_num.SetActive(false);
            }
        }
    }
}
