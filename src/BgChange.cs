/*
 * Picks the background sprite once in Awake from the current level number. For example, level 30
 * falls in the 28–40 range and uses bgs[3]. Levels 11–27 and 75–91 both use bgs[5], so bgs needs
 * at least six entries.
 */
using UnityEngine;

public class BgChange : MonoBehaviour {

	public Sprite[] bgs;

	int current_level = 1;

	void Awake() {
		current_level =  GameDataManager.Instance.getLevelNumber();
		if (current_level <= 10) {
			GetComponent<SpriteRenderer>().sprite = bgs[0];
		}
		else if (current_level <= 27) {
			GetComponent<SpriteRenderer>().sprite = bgs[5];
		}
		else if (current_level <= 40) {
			GetComponent<SpriteRenderer>().sprite = bgs[3];
		}
		else if (current_level <= 52) {
			GetComponent<SpriteRenderer>().sprite = bgs[1];
		}
		else if (current_level <= 56) {
			GetComponent<SpriteRenderer>().sprite = bgs[2];
		}
		else if (current_level <= 74) {
			GetComponent<SpriteRenderer>().sprite = bgs[4];
		}
		else if (current_level <= 91) {
			GetComponent<SpriteRenderer>().sprite = bgs[5];
		}
		else {
			GetComponent<SpriteRenderer>().sprite = bgs[3];
		}
	}

}
