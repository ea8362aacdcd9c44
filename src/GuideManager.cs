/*
 * Runs the in-level tutorial overlay. Start turns the 1-based level number into a zero-based index
 * and looks it up in the GuideTypeData tables. If the level has a guide, Start launches the
 * GuideUpdate polling loop. A page is drawn whenever the static Guidedata.guide_change_nextstate
 * flag is set: it shows text, raises the sorting order of the highlighted board cells, and either
 * slides a thumb between two cells or shows a next button. ShowNextGuide sets guide_state_wait,
 * which makes GuideUpdate run guideWaitTime; that hides the page, waits a second, then moves on to
 * the next page or ends the guide.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GuideManager : MonoBehaviour
{
    /// <summary>
    /// Overlay backdrop; its children bg_mormal, bg_one, bg_nine, bg_h and bg_v are looked up by
    /// name, so renaming any of them breaks the Transform.Find calls in this class.
    /// </summary>
    public GameObject obj_bg;
    /// <summary>
    /// Upper backdrop whose children bg_mormal, bg_8_0 and bg_8_1 are switched per page by name.
    /// </summary>
    public GameObject obj_topbg;
    /// <summary>
    /// Pointer that slides between two cells through its TweenPosition component; it also holds the
    /// propertySprite child used on booster pages.
    /// </summary>
    public GameObject obj_thumb;
    /// <summary>
    /// Default text box and its label, used on every page except the two special cases below.
    /// </summary>
    public GameObject obj_showlabelSprite;
    public GameObject obj_label;
    /// <summary>
    /// Shown instead of the thumb when a page has no swap to demonstrate; ChangeToGameLayer moves
    /// it to a fixed local position per case.
    /// </summary>
    public GameObject obj_nextbutton;
    /// <summary>
    /// Alternate text box and label, used only on zero-based level 9, page 2.
    /// </summary>
    public GameObject obj_showlabelSprite_10_3;
    public GameObject obj_label_10_3;
    /// <summary>
    /// Alternate text box and label, used only on zero-based level 14, page 0.
    /// </summary>
    public GameObject obj_showlabelSprite_15_1;
    public GameObject obj_label_15_1;
    /// <summary>
    /// Booster icons for the property pages: indexes 0 to 3 serve zero-based levels 5, 12, 18 and
    /// 25, so at least four entries are needed.
    /// </summary>
    public UnityEngine.Sprite[] property;

    /// <summary>
    /// Local copy of the zero-based level that indexes the guide tables; it drops back to 0
    /// whenever initData runs.
    /// </summary>
    private int current_level;
    /// <summary>
    /// Guide kind picked once in Start and replayed by ChangeGuideState for every page.
    /// </summary>
    private GuideType type;

    /// <summary>
    /// Shortcut to the shared game manager, whose board grid and isCheckingPossibleMoves flag the
    /// guide reads and writes.
    /// </summary>
    private static GameManager gm
    {
        get { return JMFUtils.gm; }
    }

    /// <summary>
    /// Clears the static guide state left over from an earlier level, then decides whether this
    /// level runs a guide; GuideUpdate is started only when guide_state ends up true.
    /// </summary>
    void Start()
    {
        initData();

        // Level numbers are 1-based and the tables zero-based: level 10 gives index 9.
        Guidedata.current_level = GameDataManager.Instance.getLevelNumber() - 1;
        current_level = Guidedata.current_level;

        // Levels inside the per-level tables take their guide type from level_have_guide; later
        // levels qualify only through the have_guide_level list.
        if (Guidedata.current_level < GuideTypeData.levels)
        {
            type = GuideTypeData.level_have_guide[current_level];
            if (type != GuideType.Guide_null)
            {
                Guidedata.guide_state = true;
            }

            if (Guidedata.guide_state && Guidedata.current_level < GuideTypeData.levels)
            {
                StartCoroutine("GuideUpdate");
            }
        }
        else
        {
            // Past the table, a listed level always gets the game-layer guide, and its page data
            // then comes from the tables ending in 1, indexed by the level's position in
            // have_guide_level.
            if (GuideTypeData.have_guide_level.Contains(Guidedata.current_level))
            {
                type = GuideType.Guide_gameLayer;
                Guidedata.guide_state = true;
                StartCoroutine("GuideUpdate");
            }
        }
    }

    /// <summary>
    /// Resets the instance fields and the shared Guidedata flags to idle: no guide, page 0, no
    /// pending wait and no pending page change. GuideUpdate also calls it to abandon a guide.
    /// </summary>
    private void initData()
    {
        current_level = 0;
        type = GuideType.Guide_null;

        Guidedata.current_level = 0;
        Guidedata.current_guide_level = 0;

        Guidedata.guide_state = false;
        Guidedata.guide_state_wait = false;
        Guidedata.guide_state_waiting = false;
        Guidedata.guide_change_nextstate = false;
    }

    /// <summary>
    /// Sets guide_state from the guide kind and builds the page for the two game-layer kinds. The
    /// select-layer kind only switches the guide on, and a value without a case changes nothing.
    /// </summary>
    private void ChangeGuideState(GuideType type)
    {
        switch (type)
        {
            case GuideType.Guide_null:
                {
                    Guidedata.guide_state = false;
                    break;
                }
            case GuideType.Guide_selectLayer:
                {
                    Guidedata.guide_state = true;
                    break;
                }
            case GuideType.Guide_gameLayer:
                {
                    Guidedata.guide_state = true;
                    ChangeToGameLayer();
                    break;
                }
            case GuideType.Guide_gameLayerProperty:
                {
                    Guidedata.guide_state = true;
                    ChangeToGameLayerproperty();
                    break;
                }
        }
    }

    private void ChangeToSelectLayer()
    {
        obj_bg.SetActive(true);
        obj_topbg.SetActive(true);
    }

    /// <summary>
    /// Builds one game-layer page from Guidedata.current_level and current_guide_level: text,
    /// backdrops, raised cells, then either the swap animation or the next button. It only turns
    /// things on, so HideAllSprite must clear the previous page first, as guideWaitTime does.
    /// </summary>
    private void ChangeToGameLayer()
    {
        obj_bg.SetActive(true);
        obj_topbg.SetActive(true);

        // On zero-based level 9, page 2 uses the alternate text box and moves the next button to
        // its own position; the other pages of that level use the default box.
        if (Guidedata.current_level == 9)
        {
            if (Guidedata.current_guide_level == 2)
            {
                obj_showlabelSprite_10_3.SetActive(true);
                obj_label_10_3.SetActive(true);
                UILabel label = obj_label_10_3.GetComponent<UILabel>();
                // Text is indexed by level and page; the third index is always 0 here.
                label.text = GuideTypeData.guidegamelnewplay_label[current_level, Guidedata.current_guide_level, 0];
                obj_nextbutton.transform.localPosition = new Vector3(199.6f, 25.79f, obj_nextbutton.transform.localPosition.z);
            }
            else
            {
                obj_showlabelSprite.SetActive(true);
                UILabel label = obj_label.GetComponent<UILabel>();
                label.text = GuideTypeData.guidegamelnewplay_label[current_level, Guidedata.current_guide_level, 0];
                obj_nextbutton.transform.localPosition = new Vector3(97f, 193f, obj_nextbutton.transform.localPosition.z);
            }
        }
        else if (Guidedata.current_level == 14)
        {
            if (Guidedata.current_guide_level == 0)
            {
                obj_showlabelSprite_15_1.SetActive(true);
                obj_label_15_1.SetActive(true);
                UILabel label = obj_label_15_1.GetComponent<UILabel>();
                label.text = GuideTypeData.guidegamelnewplay_label[current_level, Guidedata.current_guide_level, 0];
                obj_nextbutton.transform.localPosition = new Vector3(188.5f, -15.96f, obj_nextbutton.transform.localPosition.z);
            }
            else
            {
                obj_showlabelSprite.SetActive(true);
                UILabel label = obj_label.GetComponent<UILabel>();
                label.text = GuideTypeData.guidegamelnewplay_label[current_level, Guidedata.current_guide_level, 0];
                obj_nextbutton.transform.localPosition = new Vector3(97f, 193f, obj_nextbutton.transform.localPosition.z);
            }
        }
        else
        {
            obj_showlabelSprite.SetActive(true);
            UILabel label = obj_label.GetComponent<UILabel>();
            // A listed level reads guidegamelnewplay_label1 at its position in the list: if
            // have_guide_level were {40, 52}, level 52 would read row 1. This test takes
            // precedence over the level-indexed table.
            if (GuideTypeData.have_guide_level.Contains(Guidedata.current_level))
            {
                label.text = GuideTypeData.guidegamelnewplay_label1[GuideTypeData.have_guide_level.IndexOf(Guidedata.current_level), Guidedata.current_guide_level, 0];
            }
            else
            {
                label.text = GuideTypeData.guidegamelnewplay_label[current_level, Guidedata.current_guide_level, 0];
            }
            obj_nextbutton.transform.localPosition = new Vector3(97f, 193f, obj_nextbutton.transform.localPosition.z);
        }

        // The plain backdrop child is enabled on every game-layer page; Find returns null for a
        // missing child, so this line throws if bg_mormal is renamed.
        GameObject bg = obj_bg.transform.Find("bg_mormal").gameObject;
        bg.SetActive(true);

        // On zero-based level 7 the upper backdrop changes per page: page 0 uses bg_8_0, page 1
        // uses bg_8_1, and any later page uses bg_mormal.
        if (Guidedata.current_level == 7)
        {
            if (Guidedata.current_guide_level == 0)
            {
                GameObject topbg = obj_topbg.transform.Find("bg_8_0").gameObject;
                topbg.SetActive(true);
            }
            else if (Guidedata.current_guide_level == 1)
            {
                GameObject topbg = obj_topbg.transform.Find("bg_8_1").gameObject;
                topbg.SetActive(true);
            }
            else
            {
                GameObject topbg = obj_topbg.transform.Find("bg_mormal").gameObject;
                topbg.SetActive(true);
            }
        }
        else
        {
            GameObject topbg = obj_topbg.transform.Find("bg_mormal").gameObject;
            topbg.SetActive(true);
        }

        // Raises the cells listed for this page to sorting order 2; HideAllSprite returns every
        // cell to 0 before the next page.
        resetBoardSortLayer(2);

        // Each exchange-table entry holds the start cell at [page, 0] and the target cell at
        // [page, 1], each stored as x then y to match gm.board[x, y].
        int start_x, start_y, exchange_x, exchange_y;
        if (GuideTypeData.have_guide_level.Contains(Guidedata.current_level))
        {
            start_x = GuideTypeData.guidegamelnewplay_exchangepoint1[GuideTypeData.have_guide_level.IndexOf(Guidedata.current_level), Guidedata.current_guide_level, 0, 0];
            start_y = GuideTypeData.guidegamelnewplay_exchangepoint1[GuideTypeData.have_guide_level.IndexOf(Guidedata.current_level), Guidedata.current_guide_level, 0, 1];

            exchange_x = GuideTypeData.guidegamelnewplay_exchangepoint1[GuideTypeData.have_guide_level.IndexOf(Guidedata.current_level), Guidedata.current_guide_level, 1, 0];
            exchange_y = GuideTypeData.guidegamelnewplay_exchangepoint1[GuideTypeData.have_guide_level.IndexOf(Guidedata.current_level), Guidedata.current_guide_level, 1, 1];
        }
        else
        {
            start_x = GuideTypeData.guidegamelnewplay_exchangepoint[current_level, Guidedata.current_guide_level, 0, 0];
            start_y = GuideTypeData.guidegamelnewplay_exchangepoint[current_level, Guidedata.current_guide_level, 0, 1];

            exchange_x = GuideTypeData.guidegamelnewplay_exchangepoint[current_level, Guidedata.current_guide_level, 1, 0];
            exchange_y = GuideTypeData.guidegamelnewplay_exchangepoint[current_level, Guidedata.current_guide_level, 1, 1];
        }

        // A -1 in any coordinate marks a page without a swap; the next button then takes the
        // thumb's place.
        if (start_x == -1 || start_y == -1 || exchange_x == -1 || exchange_x == -1 || exchange_y == -1)
        {
            obj_nextbutton.SetActive(true);
            obj_thumb.SetActive(false);
        }
        else
        {
            obj_nextbutton.SetActive(false);
            obj_thumb.SetActive(true);
        }

        // Both cells are read from gm.board here, so the coordinates of a swap page must point at
        // non-null cells.
        if (obj_thumb.activeSelf)
        {
            Vector3 start_position, exchange_position;
            Board startBoard = gm.board[start_x, start_y];
            Board exchangeBoard = gm.board[exchange_x, exchange_y];
            start_position = startBoard.position;
            exchange_position = exchangeBoard.position;

            TweenPosition tween = obj_thumb.GetComponent<TweenPosition>();
            tween.from = new Vector3(start_position.x, start_position.y, 0f);
            tween.to = new Vector3(exchange_position.x, exchange_position.y, 0f);
            tween.duration = 0.8f;
            // ResetToBeginning before PlayForward restarts the 0.8 s slide from the start cell on
            // every page, whether the tween was mid-play or already finished.
            tween.ResetToBeginning();
            tween.PlayForward();
        }
    }

    /// <summary>
    /// Builds a booster page: grants the booster if the player has none, shows its icon on the
    /// thumb, and slides the thumb to the start cell. Unlike ChangeToGameLayer, it always reads the
    /// level-indexed tables and never touches the next button.
    /// </summary>
    private void ChangeToGameLayerproperty()
    {
        obj_bg.SetActive(true);
        obj_showlabelSprite.SetActive(true);

        // Same start and target layout as on game-layer pages; a -1 in any coordinate hides the
        // thumb.
        int start_x = GuideTypeData.guidegamelnewplay_exchangepoint[current_level, Guidedata.current_guide_level, 0, 0];
        int start_y = GuideTypeData.guidegamelnewplay_exchangepoint[current_level, Guidedata.current_guide_level, 0, 1];

        int exchange_x = GuideTypeData.guidegamelnewplay_exchangepoint[current_level, Guidedata.current_guide_level, 1, 0];
        int exchange_y = GuideTypeData.guidegamelnewplay_exchangepoint[current_level, Guidedata.current_guide_level, 1, 1];

        if (start_x == -1 || start_y == -1 || exchange_x == -1 || exchange_x == -1 || exchange_y == -1)
        {
            obj_thumb.SetActive(false);
        }
        else
        {
            obj_thumb.SetActive(true);
        }

        // The icon child is enabled before the level check; on any level other than 5, 12, 18 or
        // 25 it keeps whatever sprite it last had.
        GameObject propertySprite = obj_thumb.transform.Find("propertySprite").gameObject;
        propertySprite.SetActive(true);

        SpriteRenderer spriteRenders = propertySprite.GetComponent<SpriteRenderer>();

        // Each booster level adds one booster only when the player's count is zero, so a player
        // who already owns one gets none extra, and it pushes the new status to gm.gum.
        if (Guidedata.current_level == 5)
        {
            if (PropertyData.property_num_one == 0)
            {
                GameDataManager.Instance.addPropertyNumOne(1);
                gm.gum.changePropertystatus((int)Commondata.PropertyStatus.ONE);
            }
            spriteRenders.sprite = property[0];
        }
        else if (Guidedata.current_level == 12)
        {
            if (PropertyData.property_num_nine == 0)
            {
                GameDataManager.Instance.addPropertyNumNine(1);
                gm.gum.changePropertystatus((int)Commondata.PropertyStatus.NINE);
            }
            spriteRenders.sprite = property[1];
        }
        else if (Guidedata.current_level == 18)
        {
            if (PropertyData.property_num_h == 0)
            {
                GameDataManager.Instance.addPropertyNumH(1);
                gm.gum.changePropertystatus((int)Commondata.PropertyStatus.HORIZONTAL);
            }
            spriteRenders.sprite = property[2];
        }
        else if (Guidedata.current_level == 25)
        {
            if (PropertyData.property_num_v == 0)
            {
                GameDataManager.Instance.addPropertyNumV(1);
                gm.gum.changePropertystatus((int)Commondata.PropertyStatus.VERTICAL);
            }
            spriteRenders.sprite = property[3];
        }

        if (obj_thumb.activeSelf)
        {
            Vector3 start_position, exchange_position;
            Board startBoard = gm.board[start_x, start_y];
            Board exchangeBoard = gm.board[exchange_x, exchange_y];
            start_position = startBoard.position;
            exchange_position = exchangeBoard.position;

            // On booster levels the slide starts at a fixed world point per booster and ends on
            // the start cell, so the exchange cell is read but not used. For example, on level 12
            // the thumb moves from (0.65, -20.2) to the start cell; on other levels it slides from
            // the start cell to the exchange cell.
            if (Guidedata.current_level == 5)
            {
                start_position = new Vector3(-4.94f, -20.2f, 0f);
                exchange_position = startBoard.position;

                // The matching booster backdrop under obj_bg is enabled only while the thumb is
                // shown.
                GameObject boosterBg = obj_bg.transform.Find("bg_one").gameObject;
                boosterBg.SetActive(true);
            }
            else if (Guidedata.current_level == 12)
            {
                start_position = new Vector3(0.65f, -20.2f, 0f);
                exchange_position = startBoard.position;

                GameObject boosterBg = obj_bg.transform.Find("bg_nine").gameObject;
                boosterBg.SetActive(true);
            }
            else if (Guidedata.current_level == 18)
            {
                start_position = new Vector3(6.52f, -20.2f, 0f);
                exchange_position = startBoard.position;

                GameObject boosterBg = obj_bg.transform.Find("bg_h").gameObject;
                boosterBg.SetActive(true);
            }
            else if (Guidedata.current_level == 25)
            {
                start_position = new Vector3(12.13f, -20.2f, 0f);
                exchange_position = startBoard.position;

                GameObject boosterBg = obj_bg.transform.Find("bg_v").gameObject;
                boosterBg.SetActive(true);
            }

            TweenPosition tween = obj_thumb.GetComponent<TweenPosition>();
            tween.from = new Vector3(start_position.x, start_position.y, 0f);
            tween.to = new Vector3(exchange_position.x, exchange_position.y, 0f);
            // 1.5 s, slower than the 0.8 s used on ordinary swap pages.
            tween.duration = 1.5f;
            tween.ResetToBeginning();
            tween.PlayForward();
        }

        // Booster pages always use the default text box, indexed by level and page.
        UILabel label = obj_label.GetComponent<UILabel>();
        label.text = GuideTypeData.guidegamelnewplay_label[current_level, Guidedata.current_guide_level, 0];
    }

    /// <summary>
    /// Polls every 0.2 s. A set guide_change_nextstate draws the next page once and clears the
    /// flag, and a set guide_state_wait starts guideWaitTime once. The loop runs until
    /// guideWaitTime stops it by name, which works because Start launched it by name.
    /// </summary>
    private IEnumerator GuideUpdate()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.2f);

            if (Guidedata.guide_change_nextstate)
            {
                // Levels at or below guide_and_level drop the guide at the first page request:
                // everything is reset and nothing is drawn, though the loop keeps polling.
                if (Guidedata.current_level <= Guidedata.guide_and_level)
                {
                    Guidedata.guide_state = false;
                    initData();
                    continue;
                }
                else
                {
                    // Raised before the page is drawn, and cleared only when the last page ends in
                    // guideWaitTime.
                    gm.isCheckingPossibleMoves = true;
                    Guidedata.guide_change_nextstate = false;
                    ChangeGuideState(type);
                }
            }

            if (Guidedata.guide_state_wait)
            {
                // The flag is cleared before the wait starts, so one ShowNextGuide call gives one
                // page advance.
                Guidedata.guide_state_wait = false;

                StartCoroutine(guideWaitTime());

                // guideWaitTime has already hidden the overlay and reached its pause when this
                // flag is raised, since a started coroutine runs up to its first yield.
                Guidedata.guide_state_waiting = true;
            }
        }
    }

    /// <summary>
    /// Ends the current page by hiding everything, waiting one second and advancing the page
    /// counter. For example, with guidegamelnewplay_num[level] = 3, leaving page 0 or page 1
    /// requests a successor, while leaving page 2 sets the counter to 3 and finishes the guide.
    /// </summary>
    IEnumerator guideWaitTime()
    {
        HideAllSprite();

        yield return new WaitForSeconds(1f);

        Guidedata.current_guide_level++;

        // The page count is indexed by the zero-based level directly, also for levels reached
        // through have_guide_level.
        if (Guidedata.current_guide_level >= GuideTypeData.guidegamelnewplay_num[Guidedata.current_level])
        {
            Guidedata.guide_state = false;

            gm.isCheckingPossibleMoves = false;

            // Only levels above guide_and_level are passed to ChangeGuideLevelgameL.
            if (Guidedata.current_level > Guidedata.guide_and_level)
            {
                GameDataManager.Instance.ChangeGuideLevelgameL(Guidedata.current_level);
            }

            // Stopping by name matches the string-based StartCoroutine in Start;
            // guide_state_waiting stays true after the last page.
            StopCoroutine("GuideUpdate");
        }
        else
        {
            // Clearing the wait flag and requesting the next state lets GuideUpdate draw the
            // following page on its next tick, up to 0.2 s later.
            Guidedata.guide_state_waiting = false;
            Guidedata.guide_change_nextstate = true;
        }
    }

    /// <summary>
    /// Undoes any page: returns every board cell to sorting order 0 and switches off each overlay
    /// object and named child that a page may have turned on. Every named child must exist, because
    /// Transform.Find returns null for a missing one and the .gameObject access then throws.
    /// </summary>
    private void HideAllSprite()
    {
        resetBoardSortLayer(0);

        obj_bg.SetActive(false);
        obj_topbg.SetActive(false);
        obj_thumb.SetActive(false);
        obj_showlabelSprite.SetActive(false);
        obj_nextbutton.SetActive(false);

        GameObject bg = obj_bg.transform.Find("bg_mormal").gameObject;
        bg.SetActive(false);

        GameObject topbg = obj_topbg.transform.Find("bg_mormal").gameObject;
        topbg.SetActive(false);

        GameObject bg_one = obj_bg.transform.Find("bg_one").gameObject;
        bg_one.SetActive(false);
        GameObject bg_nine = obj_bg.transform.Find("bg_nine").gameObject;
        bg_nine.SetActive(false);
        GameObject bg_h = obj_bg.transform.Find("bg_h").gameObject;
        bg_h.SetActive(false);
        GameObject bg_v = obj_bg.transform.Find("bg_v").gameObject;
        bg_v.SetActive(false);

        GameObject topbg_8_0 = obj_topbg.transform.Find("bg_8_0").gameObject;
        topbg_8_0.SetActive(false);
        GameObject topbg_8_1 = obj_topbg.transform.Find("bg_8_1").gameObject;
        topbg_8_1.SetActive(false);

        obj_showlabelSprite_10_3.SetActive(false);
        obj_label_10_3.SetActive(false);

        obj_showlabelSprite_15_1.SetActive(false);
        obj_label_15_1.SetActive(false);

        GameObject propertySprite = obj_thumb.transform.Find("propertySprite").gameObject;
        propertySprite.SetActive(false);
    }

    /// <summary>
    /// Sets the sorting order of a cell's piece sprite and of its default, back and front panel
    /// renderers. Tag 0 walks the whole board; any other tag walks only the highlighted cells of
    /// this page plus some level-specific extra sets.
    /// </summary>
    private void resetBoardSortLayer(int tag)
    {
        if (tag == 0)
        {
            for (int j = 0; j < gm.boardWidth; j++)
                for (int k = 0; k < gm.boardHeight; k++)
                {
                    Board tempBoard = gm.board[j, k];

                    if (tempBoard != null && tempBoard.piece != null && tempBoard.piece.thisPiece != null)
                    {
                        tk2dSprite sprite_temp = tempBoard.piece.thisPiece.gameObject.GetComponent<tk2dSprite>();
                        if (sprite_temp)
                        {
                            sprite_temp.SortingOrder = tag;
                        }
                    }

                    if (tempBoard != null && tempBoard.panel != null && tempBoard.panel.defaultPanel != null)
                    {
                        SpriteRenderer renderer = tempBoard.panel.defaultPanel.gameObject.GetComponent<SpriteRenderer>();
                        if (renderer)
                        {
                            renderer.sortingOrder = tag;
                        }
                    }

                    if (tempBoard != null && tempBoard.panel != null && tempBoard.panel.backPanel != null)
                    {
                        SpriteRenderer renderer = tempBoard.panel.backPanel.gameObject.GetComponent<SpriteRenderer>();
                        if (renderer)
                        {
                            renderer.sortingOrder = tag;
                        }

                        // On zero-based level 236 the panels' child renderers are included too,
                        // and so are those of the first snow monster, once per cell with a front
                        // panel. snowMonsterObjectList must therefore hold at least one entry on
                        // that level.
                        if (Guidedata.current_level == 236)
                        {
                            SpriteRenderer[] renderers = tempBoard.panel.backPanel.gameObject.GetComponentsInChildren<SpriteRenderer>();
                            foreach (SpriteRenderer backPanelSprite in renderers)
                            {
                                if (backPanelSprite)
                                {
                                    backPanelSprite.sortingOrder = tag;
                                }
                            }
                        }
                    }

                    if (tempBoard != null && tempBoard.panel != null && tempBoard.panel.frontPanel != null)
                    {
                        SpriteRenderer renderer = tempBoard.panel.frontPanel.gameObject.GetComponent<SpriteRenderer>();
                        if (renderer)
                        {
                            renderer.sortingOrder = tag;
                        }

                        if (Guidedata.current_level == 236)
                        {
                            SpriteRenderer[] renderers = tempBoard.panel.frontPanel.gameObject.GetComponentsInChildren<SpriteRenderer>();
                            foreach (SpriteRenderer frontPanelSprite in renderers)
                            {
                                if (frontPanelSprite)
                                {
                                    frontPanelSprite.sortingOrder = tag;
                                }
                            }

                            SpriteRenderer[] monsterRenderers = JMFUtils.wc.snowMonsterObjectList[0].GetComponentsInChildren<SpriteRenderer>();
                            foreach (SpriteRenderer frontPanelSprite in monsterRenderers)
                            {
                                if (frontPanelSprite)
                                {
                                    frontPanelSprite.sortingOrder = tag;
                                }
                            }
                        }
                    }
                }
        }
        else
        {
            // Up to 10 highlighted cells per page, each read as x then y; the first -1 ends the
            // list. For example, a row (3,4), (3,5), (-1,-1) raises two cells.
            for (int k = 0; k < 10; k++)
            {
                int current_x = 0;
                int current_y = 0;

                // Levels inside the tables use guidegamelnewplay_point even when they are listed
                // in have_guide_level; a later listed level uses guidegamelnewplay_point1 at its
                // list position.
                if (Guidedata.current_level < GuideTypeData.levels)
                {
                    current_x = GuideTypeData.guidegamelnewplay_point[current_level, Guidedata.current_guide_level, k, 0];
                    current_y = GuideTypeData.guidegamelnewplay_point[current_level, Guidedata.current_guide_level, k, 1];
                }
                else
                {
                    if (GuideTypeData.have_guide_level.Contains(Guidedata.current_level))
                    {
                        current_x = GuideTypeData.guidegamelnewplay_point1[GuideTypeData.have_guide_level.IndexOf(Guidedata.current_level), Guidedata.current_guide_level, k, 0];
                        current_y = GuideTypeData.guidegamelnewplay_point1[GuideTypeData.have_guide_level.IndexOf(Guidedata.current_level), Guidedata.current_guide_level, k, 1];
                    }
                }

                if (current_x == -1 || current_y == -1)
                {
                    break;
                }

                Board tempBoard = gm.board[current_x, current_y];

                if (tempBoard != null && tempBoard.piece != null && tempBoard.piece.thisPiece != null)
                {
                    tk2dSprite sprite_temp = tempBoard.piece.thisPiece.gameObject.GetComponent<tk2dSprite>();
                    if (sprite_temp)
                    {
                        sprite_temp.SortingOrder = tag;
                    }
                }

                if (tempBoard != null && tempBoard.panel != null && tempBoard.panel.defaultPanel != null)
                {
                    SpriteRenderer renderer = tempBoard.panel.defaultPanel.gameObject.GetComponent<SpriteRenderer>();
                    if (renderer)
                    {
                        renderer.sortingOrder = tag;
                    }
                }

                if (tempBoard != null && tempBoard.panel != null && tempBoard.panel.backPanel != null)
                {
                    SpriteRenderer renderer = tempBoard.panel.backPanel.gameObject.GetComponent<SpriteRenderer>();
                    if (renderer)
                    {
                        renderer.sortingOrder = tag;
                    }

                    if (Guidedata.current_level == 236)
                    {
                        SpriteRenderer[] renderers = tempBoard.panel.backPanel.gameObject.GetComponentsInChildren<SpriteRenderer>();
                        foreach (SpriteRenderer backPanelSprite in renderers)
                        {
                            if (backPanelSprite)
                            {
                                backPanelSprite.sortingOrder = tag;
                            }
                        }
                    }
                }

                if (tempBoard != null && tempBoard.panel != null && tempBoard.panel.frontPanel != null)
                {
                    SpriteRenderer renderer = tempBoard.panel.frontPanel.gameObject.GetComponent<SpriteRenderer>();
                    if (renderer)
                    {
                        renderer.sortingOrder = tag;
                    }

                    // Same level-236 extension as in the whole-board pass.
                    if (Guidedata.current_level == 236)
                    {
                        SpriteRenderer[] renderers = tempBoard.panel.frontPanel.gameObject.GetComponentsInChildren<SpriteRenderer>();
                        foreach (SpriteRenderer frontPanelSprite in renderers)
                        {
                            if (frontPanelSprite)
                            {
                                frontPanelSprite.sortingOrder = tag;
                            }
                        }

                        SpriteRenderer[] monsterRenderers = JMFUtils.wc.snowMonsterObjectList[0].GetComponentsInChildren<SpriteRenderer>();
                        foreach (SpriteRenderer frontPanelSprite in monsterRenderers)
                        {
                            if (frontPanelSprite)
                            {
                                frontPanelSprite.sortingOrder = tag;
                            }
                        }
                    }
                }
            }

            // Zero-based level 6, page 1 also raises every piece that matches the piece at
            // board[5,5] in both slotNum and pd, so board[5,5] must hold a piece. A cell whose
            // piece does not match is skipped whole by continue, panels included, while cells
            // without a piece still get their panels raised.
            if (Guidedata.current_level == 6 && Guidedata.current_guide_level == 1)
            {
                Board sampleBoard = gm.board[5, 5];

                for (int i = 0; i < gm.boardWidth; i++)
                    for (int j = 0; j < gm.boardHeight; j++)
                    {
                        Board tempBoard = gm.board[i, j];

                        if (tempBoard != null && tempBoard.piece != null && tempBoard.piece.thisPiece != null)
                        {
                            if (sampleBoard.piece.slotNum != tempBoard.piece.slotNum || sampleBoard.piece.pd != tempBoard.piece.pd)
                            {
                                continue;
                            }

                            tk2dSprite sprite_temp = tempBoard.piece.thisPiece.gameObject.GetComponent<tk2dSprite>();
                            if (sprite_temp)
                            {
                                sprite_temp.SortingOrder = tag;
                            }
                        }

                        if (tempBoard != null && tempBoard.panel != null && tempBoard.panel.defaultPanel != null)
                        {
                            SpriteRenderer renderer = tempBoard.panel.defaultPanel.gameObject.GetComponent<SpriteRenderer>();
                            if (renderer)
                            {
                                renderer.sortingOrder = tag;
                            }
                        }

                        if (tempBoard != null && tempBoard.panel != null && tempBoard.panel.backPanel != null)
                        {
                            SpriteRenderer renderer = tempBoard.panel.backPanel.gameObject.GetComponent<SpriteRenderer>();
                            if (renderer)
                            {
                                renderer.sortingOrder = tag;
                            }
                        }

                        if (tempBoard != null && tempBoard.panel != null && tempBoard.panel.frontPanel != null)
                        {
                            SpriteRenderer renderer = tempBoard.panel.frontPanel.gameObject.GetComponent<SpriteRenderer>();
                            if (renderer)
                            {
                                renderer.sortingOrder = tag;
                            }
                        }
                    }
            }

            // Zero-based level 26, page 0 also raises rows 0 to 4 across the full board width.
            if (Guidedata.current_level == 26 && Guidedata.current_guide_level == 0)
            {
                for (int i = 0; i < gm.boardWidth; i++)
                    for (int j = 0; j < 5; j++)
                    {
                        Board tempBoard = gm.board[i, j];

                        if (tempBoard != null && tempBoard.piece != null && tempBoard.piece.thisPiece != null)
                        {
                            tk2dSprite sprite_temp = tempBoard.piece.thisPiece.gameObject.GetComponent<tk2dSprite>();
                            if (sprite_temp)
                            {
                                sprite_temp.SortingOrder = tag;
                            }
                        }

                        if (tempBoard != null && tempBoard.panel != null && tempBoard.panel.defaultPanel != null)
                        {
                            SpriteRenderer renderer = tempBoard.panel.defaultPanel.gameObject.GetComponent<SpriteRenderer>();
                            if (renderer)
                            {
                                renderer.sortingOrder = tag;
                            }
                        }

                        if (tempBoard != null && tempBoard.panel != null && tempBoard.panel.backPanel != null)
                        {
                            SpriteRenderer renderer = tempBoard.panel.backPanel.gameObject.GetComponent<SpriteRenderer>();
                            if (renderer)
                            {
                                renderer.sortingOrder = tag;
                            }
                        }

                        if (tempBoard != null && tempBoard.panel != null && tempBoard.panel.frontPanel != null)
                        {
                            SpriteRenderer renderer = tempBoard.panel.frontPanel.gameObject.GetComponent<SpriteRenderer>();
                            if (renderer)
                            {
                                renderer.sortingOrder = tag;
                            }
                        }
                    }
            }

            // On level 236, page 1, only silver-coin cells are raised.
            if (Guidedata.current_level == 235 && Guidedata.current_guide_level == 0)
            {
                for (int i = 0; i < gm.boardWidth; i++)
                    for (int j = 0; j < gm.boardHeight; j++)
                    {
                        Board tempBoard = gm.board[i, j];

                        if (tempBoard != null && tempBoard.piece != null && tempBoard.piece.thisPiece != null && tempBoard.pd is SilverCoinPiece)
                        {
                            // The coin is raised through its SpriteRenderer rather than a
                            // tk2dSprite, and its cell's panels are raised with it.
                            SpriteRenderer coinRenderer = tempBoard.piece.thisPiece.gameObject.GetComponent<SpriteRenderer>();
                            coinRenderer.sortingOrder = tag;

                            if (tempBoard != null && tempBoard.panel != null && tempBoard.panel.defaultPanel != null)
                            {
                                SpriteRenderer renderer = tempBoard.panel.defaultPanel.gameObject.GetComponent<SpriteRenderer>();
                                if (renderer)
                                {
                                    renderer.sortingOrder = tag;
                                }
                            }

                            if (tempBoard != null && tempBoard.panel != null && tempBoard.panel.backPanel != null)
                            {
                                SpriteRenderer renderer = tempBoard.panel.backPanel.gameObject.GetComponent<SpriteRenderer>();
                                if (renderer)
                                {
                                    renderer.sortingOrder = tag;
                                }
                            }

                            if (tempBoard != null && tempBoard.panel != null && tempBoard.panel.frontPanel != null)
                            {
                                SpriteRenderer renderer = tempBoard.panel.frontPanel.gameObject.GetComponent<SpriteRenderer>();
                                if (renderer)
                                {
                                    renderer.sortingOrder = tag;
                                }
                            }
                        }
                    }
            }

        }
    }

    /// <summary>
    /// Only raises a flag that GuideUpdate consumes on its next 0.2 s tick, so repeated calls
    /// before that tick count as one.
    /// </summary>
    public void ShowNextGuide()
    {
        Guidedata.guide_state_wait = true;
    }
}
