/*
 * Cycles a light-up effect across the images. Each pass dims every image to 0.4 alpha, then
 * restores image i after 0.2*i seconds.
 */
using UnityEngine;
using System.Collections;

public class PurchasesShowControl : MonoBehaviour {
    public UISprite[] image_list;
	// Use this for initialization
	void Start () {
	}

    public void BanAnimation() {
        for (int i = 0; i< image_list.Length; i++)
        {
            StartCoroutine(ImageAnimation(i));
            image_list[i].alpha = 0.4f;
        }
    }
    IEnumerator ImageAnimation(int tag) {
        yield return new WaitForSeconds(0.2f * tag);
        image_list[tag].alpha = 1;
        // Index 7 restarts the cycle 0.2 seconds after it lights up. With eight images, a pass
        // lasts 1.6 seconds. With fewer than eight, the cycle runs only once.
        if (tag == 7) {
            Invoke("BanAnimation", 0.2f);
        }
    }

}
