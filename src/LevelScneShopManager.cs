/*
 * Runs the shop panel. It shows and hides the panel and switches between the package and booster
 * tabs by restyling their buttons, sliding an arrow and spawning a particle effect. Each purchase
 * method plays a click and checks Commondata.coin_count against a fixed price. If the player can
 * pay, it deducts the price, refreshes the coin label and adds items through GameDataManager;
 * otherwise it opens the coin view. Spawned particles are tracked in a list that a coroutine
 * prunes every five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelScneShopManager : MonoBehaviour {
	
	public AudioPlayer audioPlayer;
	public PurchasesManager PM;
	//面板
	public GameObject panel_package;
	public GameObject panel_booster;
	public GameObject panel_coins1;

	public GameObject heartPanel;

	//按钮
	public GameObject button_package;
	public GameObject button_booster;

	//箭头
	public GameObject jian_tou;
	/// <summary>
	/// Where the arrow tween last ended, so the next tab change slides from there.
	/// </summary>
	private Vector3 past_btn_position;

	//点击左边按钮TAG
	private const  int tag_package = 1;
	private const  int tag_booster = 2;
	private const  int tag_coins = 3;
	
	//按钮特效
	public GameObject effect_button;

	/// <summary>
	/// Prefabs that createEffect clones by index. initEffect fills it with effect_button alone, so
	/// only index 0 is valid.
	/// </summary>
	private GameObject[] ParticleExamples;
	/// <summary>
	/// Spawned effect clones. Destroyed ones turn into null entries that CheckForDeletedParticles
	/// removes.
	/// </summary>
	private List<GameObject> onScreenParticles = new List<GameObject>();


	/// <summary>
	/// Sprite names copied into all four UIButton states to mark a tab as normal or selected.
	/// </summary>
	private string normalBtnName = "BlueBtn";
	private string selectBtnName = "Pink";

	public UILabel coinNum;

	// Use this for initialization
	void Start () {
		GameDataManager.Instance.addConin_Count(0);
		//更新小丑数量
		coinNum.text = "x" + Commondata.coin_count;
		initEffect();
		StartCoroutine("CheckForDeletedParticles");
		// Seeds the arrow's previous position at x = -79, y = 204, keeping the arrow's current z.
		past_btn_position = new Vector3(-79,204,jian_tou.transform.position.z);
	}

	void initEffect() {
		List<GameObject> gos = new List<GameObject>();
		gos.Add (effect_button);
		ParticleExamples = gos.ToArray();
	}

	public void ShopShow() {
		// Sets the shared isPanelOpen flag, which ShopHide clears.
		GameData.isPanelOpen = true;
		coinNum.text = "x" + Commondata.coin_count;
		gameObject.SetActive(true);
		ChangePanelAndButton(tag_package);
	}

	public void ShopHide() {
		GameData.isPanelOpen = false;
		gameObject.SetActive(false);
		audioPlayer.button_click.play_withoutGM(audioPlayer);

		// If Commondata.isGotoBuyCoin was set, closing the shop clears it and reactivates
		// heartPanel.
		if (Commondata.isGotoBuyCoin) {
			Commondata.isGotoBuyCoin = false;
			heartPanel.SetActive(true);
		}
	}

	/** 按钮左边 **/
	public void ButtonPackge() {
		ChangePanelAndButton(tag_package);
	}

	public void ButtonBooster() {
		ChangePanelAndButton(tag_booster);
	}

	public void ButtonCoins() {
		ChangePanelAndButton(tag_coins);
	}

	public void closeMoCoinsPanel() {
		panel_coins1.SetActive(false);
	}


	/** 
     * 按钮面板
     * btn:当前类按钮状态
     * panel:当前类面板
     */
	public void ChangePanelAndButton(int tag) {
		GameObject current_btn = null;
		float arrow_btn_x = 0f;
		// Tag 3 becomes tag 1 before anything else. The package tab is selected and panel_coins1
		// shows on top, so tag 3 ends with arrow_btn_x = -75.
		if (tag == tag_coins) {
			tag = tag_package;
			panel_coins1.SetActive(true);
		}
		audioPlayer.button_click.play_withoutGM(audioPlayer);

		//包裹
		Vector3 effect_pos;
		UIButton package_btn = button_package.GetComponent<UIButton>();
		// Each tab is either selected (all four sprites "Pink", Y and Z scaled to 1.2) or reset to
		// "BlueBtn" at scale 1. For tags 1 and 2, exactly one tab ends selected.
		if (tag == tag_package) {
			current_btn = button_package;
			arrow_btn_x = -75;

			panel_package.SetActive(true);
			package_btn.normalSprite = selectBtnName;
			package_btn.hoverSprite = selectBtnName;
			package_btn.pressedSprite = selectBtnName;
			package_btn.disabledSprite = selectBtnName;
			button_package.transform.localScale = new Vector3(1, 1.2f, 1.2f);
		}
		else {
			panel_package.SetActive(false);
			package_btn.normalSprite = normalBtnName;
			package_btn.hoverSprite = normalBtnName;
			package_btn.pressedSprite = normalBtnName;
			package_btn.disabledSprite = normalBtnName;
			button_package.transform.localScale = new Vector3(1, 1f, 1f);
		}
		
		//道具
		UIButton booster_btn = button_booster.GetComponent<UIButton>();
		if (tag == tag_booster) {
			current_btn = button_booster;
			arrow_btn_x = 68f;
			panel_booster.SetActive(true);
			booster_btn.normalSprite = selectBtnName;
			booster_btn.hoverSprite = selectBtnName;
			booster_btn.pressedSprite = selectBtnName;
			booster_btn.disabledSprite = selectBtnName;
			button_booster.transform.localScale = new Vector3(1, 1.2f, 1.2f);
		}
		else {
			panel_booster.SetActive(false);
			booster_btn.normalSprite = normalBtnName;
			booster_btn.hoverSprite = normalBtnName;
			booster_btn.pressedSprite = normalBtnName;
			booster_btn.disabledSprite = normalBtnName;
			button_booster.transform.localScale = new Vector3(1, 1f, 1f);
		}

		//箭头
		TweenPosition arrowTween = jian_tou.GetComponent<TweenPosition>();
		// Restarts the tween from the previous arrow x to the new one over 0.2 s. Y stays at 204
		// and z takes the arrow's world z.
		arrowTween.from = new Vector3(past_btn_position.x,204,jian_tou.transform.position.z);
		arrowTween.to = new Vector3(arrow_btn_x,204,jian_tou.transform.position.z);
		arrowTween.duration = 0.2f;
		arrowTween.ResetToBeginning();
		arrowTween.PlayForward();

		//生成特效
		effect_pos = current_btn.transform.position;

		// Saved so the next tween starts where this one ends. For example, package then booster
		// slides the arrow from -75 to 68.
		past_btn_position = arrowTween.to;
		createEffect(0, effect_pos);
	}

	//购买包裹部分
	public void Button_Package_ZuHe1() {
		audioPlayer.button_click.play_withoutGM(audioPlayer);
		// The check is >=, so an exact balance can buy. The label is refreshed after the
		// deduction, so it shows the new balance.
		if (Commondata.coin_count >= 10000) {
			GameDataManager.Instance.addConin_Count(-10000);
			coinNum.text = "x" + Commondata.coin_count;
			GameDataManager.Instance.addPropertyNumOne(3); 
			GameDataManager.Instance.addPropertyNumNine(3);
			GameDataManager.Instance.addPropertyNumH(3);
			GameDataManager.Instance.addPropertyNumRef(3);
		}
		else {
			ChangePanelAndButton(tag_coins);
		}
	}

	public void Button_Package_ZuHe2() {
		audioPlayer.button_click.play_withoutGM(audioPlayer);
		if (Commondata.coin_count >= 15000) {
			GameDataManager.Instance.addConin_Count(-15000);
			coinNum.text = "x" + Commondata.coin_count;
			GameDataManager.Instance.addPropertyNumOne(5); 
			GameDataManager.Instance.addPropertyNumH(5);
			GameDataManager.Instance.addPropertyNumV(3);
			GameDataManager.Instance.addPropertyNumRef(5);
		}
		else {
			ChangePanelAndButton(tag_coins);
		}
	}

	public void Button_Package_ZuHe3() {
		audioPlayer.button_click.play_withoutGM(audioPlayer);
		if (Commondata.coin_count >= 25000) {
			GameDataManager.Instance.addConin_Count(-25000);
			coinNum.text = "x" + Commondata.coin_count;
			GameDataManager.Instance.addPropertyNumOne(10);
			GameDataManager.Instance.addPropertyNumH(9);
			GameDataManager.Instance.addPropertyNumV(9);
			GameDataManager.Instance.addPropertyNumRef(9);
		}
		else {
			ChangePanelAndButton(tag_coins);
		}
	}

	//购买道具部分
	//炸
	public void Button_Booster_PropertyOne1() {
		audioPlayer.button_click.play_withoutGM(audioPlayer);
		if (Commondata.coin_count >= 1800) {
			GameDataManager.Instance.addConin_Count(-1800);
			coinNum.text = "x" + Commondata.coin_count;
			GameDataManager.Instance.addPropertyNumOne(3); 
		}
		else {
			ChangePanelAndButton(tag_coins);
		}
	}
	public void Button_Booster_PropertyOne2() {
		audioPlayer.button_click.play_withoutGM(audioPlayer);
		if (Commondata.coin_count >= 5250) {
			GameDataManager.Instance.addConin_Count(-5250);
			coinNum.text = "x" + Commondata.coin_count;
			GameDataManager.Instance.addPropertyNumOne(10); 
		}
		else {
			ChangePanelAndButton(tag_coins);
		}
	}
	
	//爆
	public void Button_Booster_PropertyNine1() {
		audioPlayer.button_click.play_withoutGM(audioPlayer);
		if (Commondata.coin_count >= 2400) {
			GameDataManager.Instance.addConin_Count(-2400);
			coinNum.text = "x" + Commondata.coin_count;
			GameDataManager.Instance.addPropertyNumNine(3); 
		}
		else {
			ChangePanelAndButton(tag_coins);
		}
	}
	public void Button_Booster_PropertyNine2() {
		audioPlayer.button_click.play_withoutGM(audioPlayer);
		if (Commondata.coin_count >= 7000) {
			GameDataManager.Instance.addConin_Count(-7000);
			coinNum.text = "x" + Commondata.coin_count;
			GameDataManager.Instance.addPropertyNumNine(10); 
		}
		else {
			ChangePanelAndButton(tag_coins);
		}
	}
	
	//横爆
	public void Button_Booster_PropertyH1() {
		audioPlayer.button_click.play_withoutGM(audioPlayer);
		if (Commondata.coin_count >= 3600) {
			GameDataManager.Instance.addConin_Count(-3600);
			coinNum.text = "x" + Commondata.coin_count;
			GameDataManager.Instance.addPropertyNumH(3); 
		}
		else {
			ChangePanelAndButton(tag_coins);
		}
	}
	public void Button_Booster_PropertyH2() {
		audioPlayer.button_click.play_withoutGM(audioPlayer);
		if (Commondata.coin_count >= 10500) {
			GameDataManager.Instance.addConin_Count(-10500);
			coinNum.text = "x" + Commondata.coin_count;
			GameDataManager.Instance.addPropertyNumH(10); 
		}
		else {
			ChangePanelAndButton(tag_coins);
		}
	}
	
	//竖爆
	public void Button_Booster_PropertyV1() {
		audioPlayer.button_click.play_withoutGM(audioPlayer);
		if (Commondata.coin_count >= 6000) {
			GameDataManager.Instance.addConin_Count(-6000);
			coinNum.text = "x" + Commondata.coin_count;
			GameDataManager.Instance.addPropertyNumV(3); 
		}
		else {
			ChangePanelAndButton(tag_coins);
		}
	}
	public void Button_Booster_PropertyV2() {
		audioPlayer.button_click.play_withoutGM(audioPlayer);
		if (Commondata.coin_count >= 17500) {
			GameDataManager.Instance.addConin_Count(-17500);
			coinNum.text = "x" + Commondata.coin_count;
			GameDataManager.Instance.addPropertyNumV(10); 
		}
		else {
			ChangePanelAndButton(tag_coins);
		}
	}
	
	//标窜爆炸
	public void Button_Booster_PropertyReFreash1() {
		audioPlayer.button_click.play_withoutGM(audioPlayer);
		if (Commondata.coin_count >= 2400) {
			GameDataManager.Instance.addConin_Count(-2400);
			coinNum.text = "x" + Commondata.coin_count;
			GameDataManager.Instance.addPropertyNumRef(3); 
		}
		else {
			ChangePanelAndButton(tag_coins);
		}
	}
	public void Button_Booster_PropertyReFreash2() {
		audioPlayer.button_click.play_withoutGM(audioPlayer);
		if (Commondata.coin_count >= 7000) {
			GameDataManager.Instance.addConin_Count(-7000);
			coinNum.text = "x" + Commondata.coin_count;
			GameDataManager.Instance.addPropertyNumRef(10); 
		}
		else {
			ChangePanelAndButton(tag_coins);
		}
	}

	//购买小丑部分
	public void Button_Coins_1() {
		// The coin buttons only play the click; no coins are granted in this class.
		audioPlayer.button_click.play_withoutGM(audioPlayer);
	}
	
	public void Button_Coins_2() {
		audioPlayer.button_click.play_withoutGM(audioPlayer);
	}
	
	public void Button_Coins_3() {
		audioPlayer.button_click.play_withoutGM(audioPlayer);
	}
	
	public void Button_Coins_4() {
		audioPlayer.button_click.play_withoutGM(audioPlayer);
	}
	
	public void Button_Coins_5() {
		audioPlayer.button_click.play_withoutGM(audioPlayer);
	}

	//生成特效
	public void createEffect(int effectIndex, Vector3 effect_pos){
		if(ParticleExamples == null || ParticleExamples.Length == 0){
			return;
		}
		GameObject particleFab = Instantiate(ParticleExamples[effectIndex]);
		if(particleFab == null){
			return;
		}
		particleFab.SetActive(true);
		
		ParticleSystem particles = particleFab.GetComponent<ParticleSystem>();
		if(particles != null && particles.loop) {
			//If the particle system loops, we need to destroy it when we switch particles, so we attach this handy script to handle that.
			particles.gameObject.AddComponent<Lifespan>();
		}
		// The clone has no parent, so its localPosition is also its world position. Only z is kept
		// from the prefab.
		particleFab.transform.localPosition = new Vector3(effect_pos.x,effect_pos.y,particleFab.transform.localPosition.z);
		
		// Each clone is tracked so the pruning coroutine can drop it once it is destroyed.
		onScreenParticles.Add(particleFab);
	}

	//check特效是否销毁
	IEnumerator CheckForDeletedParticles()
	{
		while (true){
			yield return new WaitForSeconds(5);
			//Starting at the end of the list for speed, scan backwards checking for null references.
			for (int i = onScreenParticles.Count - 1; i >= 0; i--){
				if (onScreenParticles[i] == null){
					onScreenParticles.RemoveAt(i);
				}
			}
		}
	}
}
