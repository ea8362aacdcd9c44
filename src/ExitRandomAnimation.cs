/*
 * Picks one of three exit-panel animations at random and shows the banner and URL label with the
 * same index. The choice is stored in GameData.current_exit_animation so randomAnimation_close can
 * play the matching "_back" clip. app_urls needs at least three entries.
 */
using UnityEngine;

public class ExitRandomAnimation : MonoBehaviour {

	public string[] app_urls;
	public GameObject[] banners;
	public UILabel banner_url;

	public void randomAnimation() {
		Animation anim = gameObject.GetComponent<Animation>();
		// The integer Range excludes 3, so the index is 0, 1 or 2.
		int animationIndex = Random.Range(0,3);
		ChangeBannerBg(animationIndex);
		GameData.current_exit_animation = animationIndex;
		if(animationIndex == 0) {
			anim.Play("exitPanel");
		}else if(animationIndex == 1) {
			anim.Play("exitPanel1");
		}else {
			anim.Play("exitPanel2");
		}
		banner_url.text = app_urls[animationIndex];
	}
	
	void ChangeBannerBg(int shownIndex) {
		for(int i = 0; i< banners.Length; i++) {
			if(shownIndex == i) {
				banners[i].SetActive(true);
			}else {
				banners[i].SetActive(false);
			}
		}
	}
	
	public void randomAnimation_close() {
		Animation anim = gameObject.GetComponent<Animation>();
		if(GameData.current_exit_animation == 0) {
			anim.Play("exitPanel_back");
		}else if(GameData.current_exit_animation == 1) {
			anim.Play("exitPanel1_back");
		}else if(GameData.current_exit_animation == 2) {
			anim.Play("exitPanel2_back");
		}
	}
}
