/*
 * On Start, fills three star images with full or empty sprites from the saved star count for the
 * level whose number is the parent object's name.
 */
using UnityEngine;
using GameDataEditor;
using Facebook.Unity;
public class ScoreStarFromMemory : MonoBehaviour
{

		public Sprite fullStar;
		
		public Sprite emptyStar;

		public UnityEngine.UI.Image stars_1;
		
		public UnityEngine.UI.Image stars_2;
		
		public UnityEngine.UI.Image stars_3;
	

		// Use this for initialization
		void Start ()
		{
				ShowStar ();
		}

		public void ShowStar ()
		{
				int LevelNumDisplay = int.Parse (this.gameObject.transform.parent.name);
				// Only levels up to the current level number are filled; e.g. with current level
				// 5, levels 1 to 5 are drawn and later ones keep their images. Star counts outside
				// 0 to 3 change nothing.
				if (GameDataManager.Instance.getCurrentLevelNum () > LevelNumDisplay - 1) {
						switch (GameDataManager.Instance.getLevelStars (LevelNumDisplay)) {
						case 0:
								this.stars_1.sprite = emptyStar;
								this.stars_2.sprite = emptyStar;
								this.stars_3.sprite = emptyStar;
								break;
						case 1:
								this.stars_1.sprite = fullStar;
								this.stars_2.sprite = emptyStar;
								this.stars_3.sprite = emptyStar;
								break;
						case 2:
								this.stars_1.sprite = fullStar;
								this.stars_2.sprite = fullStar;
								this.stars_3.sprite = emptyStar;
								break;
						case 3:
								this.stars_1.sprite = fullStar;
								this.stars_2.sprite = fullStar;
								this.stars_3.sprite = fullStar;
								break;
						default:
							break;
						}
				}

		}	
}
