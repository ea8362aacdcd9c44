/*
 * Plays the reward animation that unlocks a booster at levels 5, 12, 18 and 25. showRewardPanel
 * shows the backdrop, sets the target icon and starts a burst effect. 0.6 s later, WInWaitTime
 * flies an icon from its starting spot to that booster's slot with a TweenPosition. When MoveEnd
 * is called, it waits 0.6 s, hides the flying icon, adds three of the booster and stores its
 * unlock flag in PlayerPrefs. It then tells GameUIManager to change the booster's status. getTag
 * maps the level to the index shared by sprite_name and to_position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RewardProperty : MonoBehaviour {

    public GameObject bg;
    public GameObject target_sprite;
    public GameObject move_sprite;
    public Sprite[] sprite_name;
    public GameObject[] to_position;
    public GameObject effect_kuo;

    public GameUIManager gum;
    private int game_level;

    Vector3 begin_pos = Vector3.zero;
	// Use this for initialization
	void Start () {
        // The flying sprite's scene position is saved once and used as the start of every flight.
        begin_pos = move_sprite.transform.localPosition;
	}
	
    /// <summary>
    /// 进入界面少3次可以直接开通的，显示图标
    /// </summary>
    public void showRewardPanel(int level) {
        bg.SetActive(true);

        game_level = level;
        targetToMove();

        UI2DSprite sp = target_sprite.GetComponent<UI2DSprite>();
        // sprite_name and to_position must follow getTag's order: levels 5, 12, 18 and 25.
        sp.sprite2D = sprite_name[getTag(game_level)];
    }
     void targetToMove() {
        effect_kuo.SetActive(true);
        ParticleSystem ps = effect_kuo.GetComponent<ParticleSystem>();
        ps.Play();

        StartCoroutine(WInWaitTime(0.6f));
    }

    IEnumerator WInWaitTime(float dt) {
        yield return new WaitForSeconds(dt);
        effect_kuo.SetActive(false);

        move_sprite.SetActive(true);
        TweenPosition t_pos = move_sprite.GetComponent<TweenPosition>();
        // from is set on every flight, so repeated rewards start from the same place.
        t_pos.from = begin_pos;
        t_pos.to = to_position[getTag(game_level)].transform.localPosition;
        t_pos.duration = 0.6f;
        t_pos.PlayForward();

        UISprite t_panelSprite = move_sprite.GetComponent<UISprite>();
        t_panelSprite.spriteName = sprite_name[getTag(game_level)].name;
    }

    public void MoveEnd() {
        StartCoroutine(MoveendWaitTime(0.6f));
    }
    IEnumerator MoveendWaitTime(float dt) {
        yield return new WaitForSeconds(dt);
        move_sprite.SetActive(false);

        // Levels other than the four listed grant nothing here, although the animation still runs
        // with index 0's icon.
        switch (game_level)
        {
            case 5:
                GameDataManager.Instance.addPropertyNumOne(3);
                PlayerPrefs.SetInt("pro_one", 1);
                gum.changePropertystatus((int)Commondata.PropertyStatus.ONE);
                break;
            case 12:
                GameDataManager.Instance.addPropertyNumNine(3);
                PlayerPrefs.SetInt("pro_nine", 1);
                gum.changePropertystatus((int)Commondata.PropertyStatus.NINE);
                break;
            case 18:
                GameDataManager.Instance.addPropertyNumH(3);
                PlayerPrefs.SetInt("pro_h", 1);
                gum.changePropertystatus((int)Commondata.PropertyStatus.HORIZONTAL);
                break;
            case 25:
                GameDataManager.Instance.addPropertyNumV(3);
                PlayerPrefs.SetInt("pro_v", 1);
                gum.changePropertystatus((int)Commondata.PropertyStatus.VERTICAL);
                break;
        }
    }

    public void hideRewardPanel() {
        bg.SetActive(false);
    }

    /// <summary>
    /// Returns 0 for level 5, 1 for 12, 2 for 18 and 3 for 25, and 0 for any other level.
    /// </summary>
    private int getTag(int level) {
        int ret = 0;
        switch (level)
        {
            case 5:
                ret = 0;
                break;
            case 12:
                ret = 1;
                break;
            case 18:
                ret = 2;
                break;
            case 25:
                ret = 3;
                break;
        }
        return ret;
    }

  
}
