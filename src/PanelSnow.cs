/*
 * Builds a paged, swipeable grid of buttons for levels with fewer than three stars, plus one
 * button for the level after the last listed one, and shows the total of missing stars in snowNum.
 * snowPanelShow removes any ad banner, opens the panel, loads global data and calls
 * addLevelSprite. addLevelSprite lays out four columns by three rows per page and makes a page-dot
 * object for each page after the first. Update drives the swipe every frame: the panel follows the
 * drag, then on release it snaps by whole pages of 480 units and shades the current page's dot.
 */
using UnityEngine;
using GameDataEditor;
using System.Collections.Generic;
using Facebook.Unity;

public class PanelSnow : MonoBehaviour
{

		public GameObject GameMap;

		public GameObject snowLevel;
	
		private GDEglobal_dataData data;

		public UILabel snowNum;

		public GameObject shieldLayer;

		public GameObject btnPanel;

		public GameObject di;

		public GameObject snowMission;

		public AudioPlayer ap;

		/// <summary>
		/// Pointer position from the previous frame of a drag; each move translates by the change
		/// since this point and then resets it.
		/// </summary>
		private Vector2 pressbeginPoint;

		private Vector2 pressendPoint;

		/// <summary>
		/// Panel world position when the press began; on release it is compared with the current
		/// position to find the drag distance.
		/// </summary>
		private Vector2 beginPoint;

		/// <summary>
		/// Index of the last page built; addLevelSprite resets it when it rebuilds the list.
		/// </summary>
		private int pages;

		/// <summary>
		/// Page the panel is snapped to; the release handlers keep it between 0 and pages.
		/// </summary>
		private int currentPage;

		/// <summary>
		/// Sum of missing stars across all listed levels plus the extra next-level button, rebuilt
		/// by addLevelSprite.
		/// </summary>
		private int total;

		/// <summary>
		/// min_x and max_x serve two roles: bounds on the panel's world x beyond which drags stop
		/// moving it, and the drag distance, in layout units, past which a release changes page.
		/// </summary>
		private float min_x = -240;

		private float max_x = 240;

		GoogleMobileAdBanner banner;
		public void snowPanelShow ()
		{	
				// Any banner registered under GameDataManager.banner_id, which PanelSnowMission
				// sets when its banner loads, is destroyed before this panel opens.
				banner = GoogleMobileAd.GetBanner (GameDataManager.banner_id);
				if (banner != null) {
						GoogleMobileAd.DestroyBanner (GameDataManager.banner_id);
				}
				ap.button_click.play_withoutGM (ap);
				GameData.isPanelOpen = true;
				this.gameObject.SetActive (true);

				// If loading fails here, the panel is already active but the grid is left as it
				// was.
				if (!GDEDataManager.Init ("12Animal_data")) {
						Debug.Log ("Status: Something went wrong. GDEDataManager was not initialized!");
						return;
				}
				
				// shieldLayer turns on, snowMission turns off and the grid is rebuilt only when
				// the global data is found.
				if (GDEDataManager.DataDictionary.TryGetCustom (GDEItemKeys.global_data_global_item, out data)) {
						shieldLayer.SetActive (true);
						snowMission.SetActive (false);
						addLevelSprite ();
			
				} else {
						Debug.Log ("Status: Something went wrong. Couldn't load Read Scene data!");
				}

				
		}

		public void CloseLayer ()
		{
				ap.button_click.play_withoutGM (ap);
				GameData.isPanelOpen = false;
				this.gameObject.SetActive (false); 
				shieldLayer.SetActive (false);
		}
	
		public void addLevelSprite ()
		{
				int levelCount = data.level_infos.Count;
				int column = 0, row = 0;
				// Reset because the whole grid and its total are rebuilt on every call.
				total = 0;
				// A second opening rebuilds the list, so the old buttons and page dots go first.
				foreach (Transform old in btnPanel.transform) {
						Destroy (old.gameObject);
				}
				// Counts down from the last page built to 1, removing each dot by name, so pages
				// ends at 0 and the new layout starts on page 0.
				for (; pages > 0; pages--) {
						Destroy (transform.Find ("di" + pages.ToString ()).gameObject);
				}
				for (int picnum = 0; picnum<levelCount; picnum ++) {
						List<int> level = data.level_infos [picnum];
						// Element 0 of each level entry is its star count.
						int star = level [0];
			
			
						// Three-star levels get no button and add nothing to total.
						if (star < 3) {
								// The spawn position is replaced by localPosition below, once the
								// button is parented.
								GameObject levelButton = Instantiate (snowLevel, new Vector2 (480 * pages - 172 + column * 115, 90 - row * 80), snowLevel.transform.rotation);

								levelButton.transform.parent = btnPanel.transform;
				
								levelButton.gameObject.SetActive (true);
						
								// Pages are 480 units apart, columns 105 apart from -165, and rows
								// 100 apart from 100; e.g. the sixth button on page 0 (column 1,
								// row 1) lands at (-60, 0).
								levelButton.transform.localPosition = new Vector3 (480 * pages - 165 + column * 105, 100 - row * 100, 0);

								levelButton.transform.localScale = new Vector3 (1, 1, 1);
				
								// The 1-based level number is kept as the object name so a click
								// handler can parse it back.
								levelButton.gameObject.name = (picnum + 1).ToString ();
				
								levelButton.transform.Find ("Label").GetComponent<UILabel> ().text = (picnum + 1).ToString ();
				
								// find snow sprie
								UISprite sprite1 = levelButton.transform.Find ("snow1").GetComponent<UISprite> ();
								UISprite sprite2 = levelButton.transform.Find ("snow2").GetComponent<UISprite> ();
						
								// One star shows snow1 alone, moved to y -43; two stars show both
								// sprites; zero shows neither.
								if (star == 1) {
										sprite1.gameObject.transform.localPosition = new Vector3 (0, -43, 0);
										sprite1.gameObject.SetActive (true);
										sprite2.gameObject.SetActive (false);
								} else if (star == 2) {
										sprite1.gameObject.SetActive (true);
										sprite2.gameObject.SetActive (true);
								} else if (star == 0) {
										sprite1.gameObject.SetActive (false);
										sprite2.gameObject.SetActive (false);
								}

				
								column++;
				
								// Four columns per row and three rows per page, so after the
								// twelfth button on a page the counters reset and pages grows; the
								// thirteenth shown level starts page 1.
								if (column > 3) {
										column = 0;
										row++;
								}
				
								if (row > 2) {
										column = 0;
										row = 0;
										pages++;

										// A dot named di plus the page number is made as soon as a
										// new page starts, even if no button is later placed on
										// it.
										GameObject pageDot = Instantiate (di, new Vector2 (-40 + 45 * pages, -162), di.transform.rotation);
					
										pageDot.transform.parent = this.gameObject.transform;
										pageDot.gameObject.name = "di" + pages.ToString ();

				}
				// Adds this level's missing stars; e.g. a one-star level adds 2.
				total += (3 - star);
			}
			}
				// The extra button for level levelCount + 1 takes the next free grid slot, shows
				// no snow sprites and counts as three missing stars.
				GameObject nextLevelButton = Instantiate (snowLevel, new Vector2 (480 * pages - 165 + column * 105, 100 - row * 100), snowLevel.transform.rotation);
				nextLevelButton.transform.parent = btnPanel.transform;

				nextLevelButton.gameObject.SetActive (true);
						
				nextLevelButton.transform.localPosition = new Vector3 (480 * pages - 165 + column * 105, 100 - row * 100, 0);
				
				nextLevelButton.transform.localScale = new Vector3 (1, 1, 1);
						
				nextLevelButton.gameObject.name = (levelCount + 1).ToString ();
						
				nextLevelButton.transform.Find ("Label").GetComponent<UILabel> ().text = (levelCount + 1).ToString ();
						
				// find snow sprie
				UISprite nextSnow1 = nextLevelButton.transform.Find ("snow1").GetComponent<UISprite> ();
				UISprite nextSnow2 = nextLevelButton.transform.Find ("snow2").GetComponent<UISprite> ();
				nextSnow1.gameObject.SetActive (false);
				nextSnow2.gameObject.SetActive (false);
				total += 3;
				// E.g. levels with 0, 1 and 3 stars give 3 + 2 + 0, plus 3 for the extra button,
				// for a total of 8.
				snowNum.text = total.ToString ();
				

		}

		public void buttonClicked ()
		{
				Commondata.isGotoPlayPanel = true;
				// int.Parse throws if this object's name is not a number.
				GameDataManager.Instance.setLevelNumber (int.Parse (this.gameObject.name));

				GameObject rootui = GameObject.Find ("UI Root");
				GameObject playpanel = rootui.transform.Find ("PanelPlay").gameObject;
		
				PanelPlay pp = playpanel.GetComponent<PanelPlay> ();
		
				pp.PlayMoveIn ();
				shieldLayer.SetActive (true);
				
				
		}

		void Update ()
		{ 
				// Input is ignored while time is paused; platforms not listed below get no swipe
				// handling.
				if (Time.timeScale == 0) {
						return;
				}
				
				switch (Application.platform) {
				case RuntimePlatform.Android:
				case RuntimePlatform.IPhonePlayer:
						MobileUpdate ();
						break;
				case RuntimePlatform.OSXEditor:
				case RuntimePlatform.OSXPlayer:
				case RuntimePlatform.WindowsPlayer:
				case RuntimePlatform.WindowsEditor:
						DesktopUpdate ();
						break;
				}
		}
		
		void MobileUpdate ()
		{
				//get touch
				if (Input.touchCount > 0) {
						// At touch start, both the finger position and the panel's world position
						// are saved for the release calculation.
						if (Input.GetTouch (0).phase == TouchPhase.Began) {
								pressbeginPoint = Input.GetTouch (0).position;
								beginPoint = new Vector2 (btnPanel.transform.position.x, btnPanel.transform.position.y);
						}
				}
				
				//drag
				if (Input.touchCount > 0) {
						if (Input.GetTouch (0).phase == TouchPhase.Moved) {
								pressendPoint = Input.GetTouch (0).position;
								// The panel moves by the finger's x change times 0.0025, and only
								// while its world x is within min_x to max_x.
								if (btnPanel.gameObject.transform.position.x >= min_x) {
										if (btnPanel.gameObject.transform.position.x <= max_x) {
												btnPanel.transform.Translate ((pressendPoint.x - pressbeginPoint.x) * .0025f, 0, 0);
										}
								}

						
								// Resetting the start point means the next move uses only the
								// newest change.
								pressbeginPoint = Input.GetTouch (0).position;
						}
				}

				//release
				if (Input.touchCount > 0) {
						if (Input.GetTouch (0).phase == TouchPhase.Ended) {
								Debug.Log ("TouchPhase.Ended");
								pressendPoint = new Vector2 (btnPanel.transform.position.x, btnPanel.transform.position.y);
						
								// Dividing by 0.0025 turns the panel's world shift back into drag
								// units; e.g. a shift of 0.75 gives 300, which is past max_x
								// (240).
								float distance = (pressendPoint.x - beginPoint.x) / 0.0025f;
								int from = currentPage;

								// A positive distance is a rightward drag, which goes back one
								// page; shorter drags keep the page and the panel only snaps back.
								if (distance > 0) {
										if (distance > max_x) {
												currentPage--;
												if (currentPage < 0) {
														currentPage = 0;
												}
										}

										// Moves the panel so the total shift from where the drag
										// began is 480 units per page changed.
										btnPanel.transform.Translate (((from - currentPage) * 480 - distance) * 0.0025f, 0, 0);
					
								} else {
								
										if (distance < min_x) {
												currentPage++;
												// Capped at pages, the last page built.
												if (currentPage > pages) {
														currentPage = pages;
												}
										}
										// E.g. from page 0 with distance -300, currentPage becomes
										// 1 and the panel moves by (-480 + 300) * 0.0025 = -0.45,
										// for a total shift of -1.2, one page.
										btnPanel.transform.Translate (((from - currentPage) * 480 - distance) * 0.0025f, 0, 0);
					
								}

								// Dots di0 to di plus pages are looked up by name; the current
								// page's dot gets alpha 0.7 and every other dot full opacity.
								for (int n=0; n<=pages; n++) {
										string fs = "di" + n.ToString ();
										GameObject dot = transform.Find (fs).gameObject;
										if (n == currentPage) {
												dot.gameObject.GetComponent<UI2DSprite> ().color = new Color (1, 1, 1, 0.7f);
										} else {
												dot.gameObject.GetComponent<UI2DSprite> ().color = new Color (1, 1, 1, 1);
										}
								}
						}
				}
				
				
		}
		
		// Handle mouse input here...
		void DesktopUpdate ()
		{
				// Matches the touch handling with the left mouse button: press saves the start
				// points, holding drags, and release snaps to a page.
				if (Input.GetMouseButtonDown (0)) {
						pressbeginPoint = Input.mousePosition;
						beginPoint = new Vector2 (btnPanel.transform.position.x, btnPanel.transform.position.y);
				}

				if (Input.GetMouseButton (0)) {
						pressendPoint = Input.mousePosition;
						if (btnPanel.gameObject.transform.position.x >= min_x) {
								if (btnPanel.gameObject.transform.position.x <= max_x) {
										btnPanel.transform.Translate ((pressendPoint.x - pressbeginPoint.x) * .0025f, 0, 0);
								}
						}

						pressbeginPoint = Input.mousePosition;
				}
		
				if (Input.GetMouseButtonUp (0)) {
						pressendPoint = new Vector2 (btnPanel.transform.position.x, btnPanel.transform.position.y);
						
						float distance = (pressendPoint.x - beginPoint.x) / 0.0025f;
						int from = currentPage;
						

						
						if (distance > 0) {
								if (distance > max_x) {
										currentPage--;
										if (currentPage < 0) {
												currentPage = 0;
										}
								}
								
								btnPanel.transform.Translate (((from - currentPage) * 480 - distance) * 0.0025f, 0, 0);
							
							
						} else {
								
								if (distance < min_x) {
										currentPage++;
										if (currentPage > pages) {
												currentPage = pages;
										}
								}
								btnPanel.transform.Translate (((from - currentPage) * 480 - distance) * 0.0025f, 0, 0);
								
						
						}
						for (int n=0; n<=pages; n++) {
								string fs = "di" + n.ToString ();
								GameObject dot = transform.Find (fs).gameObject;
								if (n == currentPage) {
										dot.gameObject.GetComponent<UISprite> ().color = new Color (1, 1, 1, 0.7f);
								} else {
										dot.gameObject.GetComponent<UISprite> ().color = new Color (1, 1, 1, 1);
								}
						}
		
				}
		}


}
