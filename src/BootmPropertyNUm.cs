using UnityEngine;

/// <summary>
/// The bottom bar count of one booster type, chosen by the GameObject name; unknown names keep the
/// last value.
/// </summary>
public class BootmPropertyNUm : MonoBehaviour {

    private TextMesh text;
    public GameObject text_num;
    public GameObject coin;
    int num;
    // Use this for initialization
    void Start () {
        GameObject ob = text_num.transform.Find("Text").gameObject;
        text = ob.GetComponent<TextMesh>();
        num = 0;
    }
	
	// Update is called once per frame
	void Update () {
        // Polls every sixth frame rather than every frame.
        if (Time.frameCount % 6 == 0) {
            if (gameObject.name == "property_ref") {
                num = PropertyData.property_num_ref;
            } else if (gameObject.name == "property_one") {
                num = PropertyData.property_num_one;
            } else if (gameObject.name == "property_nine") {
                num = PropertyData.property_num_nine;
            } else if (gameObject.name == "property_h") {
                num = PropertyData.property_num_h;
            } else if (gameObject.name == "property_v") {
                num = PropertyData.property_num_v;
            }
            // int.Parse throws if the text is not a number, so the TextMesh needs numeric starting
            // text.
            if (int.Parse(text.text) != num) {
                text.text = (string.Empty + num);
            }
            // With zero boosters left the coin price icon replaces the count.
            if (num > 0)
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
