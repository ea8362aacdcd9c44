/*
 * A bomb piece that clears the cells around it. It replaces a cell when a match links pieces in
 * two or more directions. When triggered it shakes this object, destroys boards within a radius,
 * and two seconds later blasts again from whatever board the same piece then belongs to. Swapping
 * it with a line piece runs a cross of line sweeps plus a blast; swapping it with another bomb
 * blasts both cells at radius 2 and repeats at radius 1. The static bombPieceNum is raised
 * whenever a blast, merge or merge effect starts, and each raise is paired with a later decrement.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using System.Collections.Generic;
[AddComponentMenu("JMF/Pieces/BombPiece")]
public class BombPiece : PieceDefinition {
    /// <summary>
    /// Static, so every BombPiece instance changes the same count. Each doBombPower call is
    /// preceded by an increment and balanced by the decrement in doBombPowerDelayTime; each
    /// coroutine and merge effect lowers it once more when it ends.
    /// </summary>
    public static int bombPieceNum = 0;
    private WinningConditions wc { get { return JMFUtils.wc; } }
    /// <summary>
    /// Set in doBombPower to this component's own GameObject, so the shake moves that object.
    /// </summary>
    GameObject GMPanel;
    /// <summary>
    /// Indexed by a merged piece's slotNum, so it needs an entry for every slotNum value that can
    /// appear in a match.
    /// </summary>
    public GameObject[] BoomMergeEffect;


    /// <summary>
    /// Lowers SpecialBoomNeed at once, but the blast itself runs later in the coroutine, and this
    /// method returns false.
    /// </summary>
    public override bool performPower(int[] arrayRef)
    {
        JMFUtils.wc.SpecialBoomNeed--;
        StartCoroutine(newDoBombPower(arrayRef));
        return false;
    }

    /// <summary>
    /// Marks the cell to be destroyed in 2.1 s and disables the piece's PieceTracker. It blasts at
    /// radius 1, waits 2 s, blasts again at radius 1 at the piece's current master board, then
    /// waits 2.5 s. The first increment pairs with the final decrement; the other two pair with the
    /// two doBombPower calls.
    /// </summary>
    public IEnumerator newDoBombPower (int[] arrayRef) {
        bombPieceNum++;
        // The piece is captured before the wait, so the second blast follows where this same piece
        // sits two seconds later rather than reusing arrayRef.
        GamePiece thisGp = gm.board[arrayRef[0], arrayRef[1]].piece;
        gm.destroyInTimeMarked(arrayRef, 2.1f, scorePerCube);
        thisGp.thisPiece.GetComponent<PieceTracker>().enabled = false;
        bombPieceNum++;
        doBombPower(arrayRef, 1);
        yield return new WaitForSeconds(2f);
        bombPieceNum++;
        doBombPower(thisGp.master.arrayRef, 1);
        yield return new WaitForSeconds(2.5f);
        bombPieceNum--;
    }

    /// <summary>
    /// With execute false it only reports whether the swap would combine: true for a vertical,
    /// horizontal or bomb partner, and false otherwise. With execute true it also lowers
    /// SpecialBoomNeed by one for a line partner or by two for a bomb pair, raises bombPieceNum,
    /// and starts the matching merge coroutine. That coroutine lowers bombPieceNum again when it
    /// finishes.
    /// </summary>
    public override bool powerMatched(int[] posA, int[] posB, bool execute, GamePiece thisGp, GamePiece otherGp)
	{
        if (otherGp.pd is VerticalPiece || otherGp.pd is HorizontalPiece)
        {
            if (execute)
            {
                JMFUtils.wc.SpecialBoomNeed--;
                bombPieceNum++;
                StartCoroutine(doPowerMergeX(posA, posB, 1));
            }
            return true;
        }
        if (otherGp.pd is BombPiece )
        {
           
            if (execute)
            {
                JMFUtils.wc.SpecialBoomNeed -= 2;
                bombPieceNum++;
                StartCoroutine(doPowerMergeXX(posA,posB, 2,thisGp,otherGp));
            }
            return true;
        }

        return false;
	}
	
	/// <summary>
	/// Counts how many of the four directions have more than one linked cube; two or more make the
	/// cell a bomb. For example, 2 cubes in X and 2 in Y give matchTypes 2 and a bomb, while 4 in X
	/// alone gives 1 and no bomb. Diagonal lists only count toward this test; flying effects are
	/// made only for the X and Y lists.
	/// </summary>
	public override bool matchConditions(int xPos, int yPos, List<Board> linkedCubesX, List<Board> linkedCubesY, List<Board> linkedCubesTRBL, List<Board> linkedCubesTLBR){
        int matchTypes=0;
        if (linkedCubesX.Count > 1){ matchTypes++; }
        if (linkedCubesY.Count > 1){ matchTypes++; }
        if (linkedCubesTLBR.Count > 1){ matchTypes++; }
        if (linkedCubesTRBL.Count > 1){ matchTypes++; }

        if (matchTypes > 1){
            gm.board[xPos, yPos].convertToSpecial(this);
            gm.board[xPos, yPos].panelHit();

            foreach (Board thisCube in linkedCubesX){
                if (thisCube.isFilled && !thisCube.pd.isSpecial){
                    GameObject thisEffectObj;
                    if (gm.usingPoolManager){
                        // Pooled or instantiated according to usingPoolManager, and
                        // onDestroyEffect makes the same choice when cleaning up.
                        thisEffectObj = PathologicalGames.PoolManager.Pools["Particles"].Spawn(BoomMergeEffect[thisCube.piece.slotNum]).gameObject;
                    } else {
                        thisEffectObj = GameObject.Instantiate(BoomMergeEffect[thisCube.piece.slotNum]).gameObject;
                    }
                    Vector3 pos = thisCube.piece.thisPiece.transform.position;
                    pos.z -= 10;
                    thisEffectObj.transform.position = pos;
                    if(gameObject!=null && gm.board[xPos, yPos].panel.defaultPanel!=null)
                    {
                        // Each started tween raises the counter, and onDestroyEffect lowers it
                        // when that tween completes.
                        bombPieceNum++;
                        iTween.MoveTo(thisEffectObj, iTween.Hash("position", gm.board[xPos, yPos].panel.defaultPanel.transform.position, "time", 0.7f, "easetype", iTween.EaseType.linear, "oncomplete", "onDestroyEffect", "oncompletetarget", base.gameObject, "oncompleteparams", thisEffectObj));
                    }
               
                }
            }
            foreach (Board thisCube in linkedCubesY)
            {
                if (thisCube.isFilled && !thisCube.pd.isSpecial)
                {
                    GameObject thisEffectObj;
                    if (gm.usingPoolManager)
                    {
                        thisEffectObj = PathologicalGames.PoolManager.Pools["Particles"].Spawn(BoomMergeEffect[thisCube.piece.slotNum]).gameObject;
                    }
                    else
                    {
                        thisEffectObj = GameObject.Instantiate(BoomMergeEffect[thisCube.piece.slotNum]).gameObject;
                    }
                    Vector3 pos = thisCube.piece.thisPiece.transform.position;
                    pos.z -= 10;
                    thisEffectObj.transform.position = pos;
                    if (gameObject != null && gm.board[xPos, yPos].panel.defaultPanel != null)
                    {
                        bombPieceNum++;
                        // Effects from the Y line reach the bomb's panel in 0.4 s, against 0.7 s
                        // for the X line.
                        iTween.MoveTo(thisEffectObj, iTween.Hash("position", gm.board[xPos, yPos].panel.defaultPanel.transform.position, "time", 0.4f, "easetype", iTween.EaseType.linear, "oncomplete", "onDestroyEffect", "oncompletetarget", base.gameObject, "oncompleteparams", thisEffectObj));
                    }
                }
            }
            gm.lockJustCreated(xPos, yPos, 0.3F);
            return true;
        }
        return false;
    }


    /// <summary>
    /// iTween completion callback for the merge effects. A pooled effect is despawned only while
    /// still active, so an effect that is already inactive is not despawned a second time.
    /// </summary>
    void onDestroyEffect(GameObject go)
    {
        bombPieceNum--;
        if (gm.usingPoolManager){if (go.activeSelf){PathologicalGames.PoolManager.Pools["Particles"].Despawn(go.transform);}}
        else {Destroy(go);}
    
    }

    /// <summary>
    /// Plays the bomb animation, sets isFalling on every board at once, plays the sound, shakes
    /// this object, and schedules each board in range for destruction after 0.1 s. After 0.3 s the
    /// follow-up coroutine clears isFalling and, gemSwitchSpeed later, lowers bombPieceNum once.
    /// Callers raise the counter before each call to pair with that decrement.
    /// </summary>
    public void doBombPower (int[] arrayRef, int radius) {
        gm.animScript.doAnim(animType.BOMB, arrayRef[0], arrayRef[1]);
        StartCoroutine(doBombPowerDelayTime(0f, true));
        gm.audioScript.bombSoundFx.play();

        GMPanel = gameObject.transform.gameObject;
        if (GMPanel != null)
        {
            // Shakes by 0.5 on y for 0.8 s, and iTween sends the named start, update and complete
            // messages to this object.
            iTween.ShakePosition(GMPanel, iTween.Hash("y", 0.5,"time", 0.8, "onstart", "segmentStarted", 
            "onstartparams", "Shake started...", "onstarttarget", base.gameObject, "onupdate", "segmentUpdated", "onupdateparams", "shake","onupdatetarget", base.gameObject,
            "oncomplete", "allComplete", "oncompletetarget", base.gameObject));
        }
        // A flower-panel cell redirects the destroy to the flower board with the largest y index
        // found scanning up and down the same column. For example, flowers at y 2, 3 and 5 give y
        // 5. Because deepest starts at 0, finding none above 0 targets row 0.
        foreach (Board thisCube in gm.getBoardsFromDistance(arrayRef, 1, radius)) {
            if (thisCube.panel.pnd is FlowerPanel) {
                int deepest = 0;
                foreach (Board thisBoard in thisCube.getAllBoardInDirection(BoardDirection.Top)) {
                    if (thisBoard.arrayRef[1] > deepest && thisBoard.panel.pnd is FlowerPanel) {
                        deepest = thisBoard.arrayRef[1];
                    }
                }
                foreach (Board thisBoard in thisCube.getAllBoardInDirection(BoardDirection.Bottom)) {
                    if (thisBoard.arrayRef[1] > deepest && thisBoard.panel.pnd is FlowerPanel) {
                        deepest = thisBoard.arrayRef[1];
                    }
                }
                gm.destroyInTime(gm.board[thisCube.arrayRef[0], deepest], 0.1f, scorePerCube);
            } else {
                gm.destroyInTime(thisCube.arrayRef, 0.1f, scorePerCube);
            }

        }

        gm.isPiecePosui = true;
        StartCoroutine(doBombPowerDelayTime(0.3f, false));
    }

    /// <summary>
    /// With a positive time it waits first, then sets isFalling on every board to fall. The false
    /// call clears the two GameManager check flags, waits gemSwitchSpeed and then lowers
    /// bombPieceNum, giving the one decrement per doBombPower call.
    /// </summary>
    IEnumerator doBombPowerDelayTime (float time, bool fall) {
        if (time > 0) {
            yield return new WaitForSeconds(time);
        }

        foreach (Board thisBoard in gm.board){
            thisBoard.isFalling = fall;
        }
        if (!fall) {
            gm.DotCheckGravity = false;
            gm.DotCheckBoard = false;
            yield return new WaitForSeconds(gm.gemSwitchSpeed);
            bombPieceNum--;
        }
    }

    /// <summary>
    /// Bomb with bomb. It merges the pair, waits gemSwitchSpeed, marks both cells to be destroyed
    /// in 2.1 s and pulses both pieces. It then blasts both positions at the radius passed in,
    /// which is 2 from powerMatched. After 2 s it blasts again at radius 1 from each piece's
    /// current master board.
    /// </summary>
    IEnumerator doPowerMergeXX(int[] posA, int[] posB, int radius, GamePiece thisGp, GamePiece otherGp)
    {
        gm.mergePieces(posA, posB, true);
        yield return new WaitForSeconds(gm.gemSwitchSpeed);
        gm.destroyInTimeMarked(posA, 2.1f, scorePerCube);

        gm.destroyInTimeMarked(posB, 2.1f, scorePerCube);

        // Only x and y are scaled. For example, a local scale of (1,1,1) ping-pongs to
        // (1.45,1.45,1) over 0.5 s legs.
        Vector3 newSize = Vector3.Scale(thisGp.thisPiece.transform.localScale, new Vector3(1.45f, 1.45f, 1f));
        LeanTween.scale(thisGp.thisPiece, newSize, 0.5f).setLoopPingPong();
        LeanTween.scale(otherGp.thisPiece, newSize, 0.5f).setLoopPingPong();
        thisGp.thisPiece.GetComponent<PieceTracker>().enabled = false;
        otherGp.thisPiece.GetComponent<PieceTracker>().enabled = false;
        bombPieceNum++;
        doBombPower(posA, radius);
        bombPieceNum++;

        doBombPower(posB, radius);

        yield return new WaitForSeconds(2f);

        bombPieceNum++;
        doBombPower(thisGp.master.arrayRef, 1);
        bombPieceNum++;
        doBombPower(otherGp.master.arrayRef, 1);

        yield return new WaitForSeconds(2f);
        // The four increments above pair with the four doBombPower decrements, and this decrement
        // pairs with the one raised in powerMatched.
        bombPieceNum--;
    }

    /// <summary>
    /// Bomb with line piece. It merges, waits gemSwitchSpeed, marks both cells and blasts posB at
    /// the given radius. It then sweeps lines out from posB: up and down everywhere, plus the four
    /// diagonals on a hexagon board. On a square board it also sweeps left and right and repeats
    /// the sweeps on posB's top, bottom, left and right neighbours, making three-wide lines.
    /// </summary>
    IEnumerator doPowerMergeX (int[] posA, int[] posB, int radius) {
        gm.mergePieces(posA, posB, false);
        yield return new WaitForSeconds(gm.gemSwitchSpeed);
        
        gm.destroyInTimeMarked(posA, 0.1f, scorePerCube);

        gm.destroyInTimeMarked(posB, 0.1f, scorePerCube);
        
        bombPieceNum++;
        doBombPower(posB, radius);

        // Every sweep skips the first board it returns and adds 0.1 s per step. The second board
        // fires at 0.1 s and the third at 0.2 s, giving a ripple outward.
        float delay = 0;
        float delayIncreament = 0.1f;

        gm.audioScript.arrowSoundFx.play();

        gm.animScript.doAnim(animType.ARROWV, posB);
        bool destroyThis = false;
        foreach (Board thisBoard in gm.iBoard(posB).getAllBoardInDirection(BoardDirection.Top)) {
            if (destroyThis) {
                gm.destroyInTime(thisBoard.arrayRef, delay, scorePerCube);
            }
            destroyThis = true;
            delay += delayIncreament;
        }

        delay = 0;
        destroyThis = false;
        foreach (Board thisBoard in gm.iBoard(posB).getAllBoardInDirection(BoardDirection.Bottom)) {
            if (destroyThis) {
                gm.destroyInTime(thisBoard.arrayRef, delay, scorePerCube);
            }
            destroyThis = true;
            delay += delayIncreament;

        }

        switch (gm.boardType) {
            case BoardType.Hexagon:
                gm.animScript.doAnim(animType.ARROWTLBR, posB);
                gm.animScript.doAnim(animType.ARROWTRBL, posB);

                delay = 0;
                destroyThis = false;
                foreach (Board thisBoard in gm.iBoard(posB).getAllBoardInDirection(BoardDirection.TopLeft)) {
                    if (destroyThis) {
                        gm.destroyInTime(thisBoard.arrayRef, delay, scorePerCube);
                    }
                    destroyThis = true;
                    delay += delayIncreament;
                }

                delay = 0;
                destroyThis = false;
                foreach (Board thisBoard in gm.iBoard(posB).getAllBoardInDirection(BoardDirection.TopRight)) {
                    if (destroyThis) {
                        gm.destroyInTime(thisBoard.arrayRef, delay, scorePerCube);
                    }
                    destroyThis = true;
                    delay += delayIncreament;

                }

                delay = 0;
                destroyThis = false;
                foreach (Board thisBoard in gm.iBoard(posB).getAllBoardInDirection(BoardDirection.BottomLeft)) {
                    if (destroyThis) {
                        gm.destroyInTime(thisBoard.arrayRef, delay, scorePerCube);
                    }
                    destroyThis = true;
                    delay += delayIncreament;

                }

                delay = 0;
                destroyThis = false;
                foreach (Board thisBoard in gm.iBoard(posB).getAllBoardInDirection(BoardDirection.BottomRight)) {
                    if (destroyThis) {
                        gm.destroyInTime(thisBoard.arrayRef, delay, scorePerCube);
                    }
                    destroyThis = true;
                    delay += delayIncreament;

                }
                break;
            case BoardType.Square:
                gm.animScript.doAnim(animType.ARROWVH, posB);

                delay = 0;
                destroyThis = false;
                foreach (Board thisBoard in gm.iBoard(posB).getAllBoardInDirection(BoardDirection.Left)) {
                    if (destroyThis) {
                        gm.destroyInTime(thisBoard.arrayRef, delay, scorePerCube);
                    }
                    destroyThis = true;
                    delay += delayIncreament;

                }

                delay = 0;
                destroyThis = false;
                foreach (Board thisBoard in gm.iBoard(posB).getAllBoardInDirection(BoardDirection.Right)) {
                    if (destroyThis) {
                        gm.destroyInTime(thisBoard.arrayRef, delay, scorePerCube);
                    }
                    destroyThis = true;
                    delay += delayIncreament;

                }
                // Each neighbour sweep runs only when posB has that neighbour, so rows or columns
                // that don't exist are skipped.
                if (gm.iBoard(posB).top != null) {
                    gm.animScript.doAnim(animType.ARROWH, gm.iBoard(posB).top.arrayRef);

                    delay = 0;
                    destroyThis = false;
                    foreach (Board thisBoard in gm.iBoard(posB).top.getAllBoardInDirection(BoardDirection.Left)) {
                        if (destroyThis) {
                            gm.destroyInTime(thisBoard.arrayRef, delay, scorePerCube);
                        }
                        destroyThis = true;
                        delay += delayIncreament;

                    }

                    delay = 0;
                    destroyThis = false;
                    foreach (Board thisBoard in gm.iBoard(posB).top.getAllBoardInDirection(BoardDirection.Right)) {
                        if (destroyThis) {
                            gm.destroyInTime(thisBoard.arrayRef, delay, scorePerCube);
                        }
                        destroyThis = true;
                        delay += delayIncreament;

                    }
                }
                if (gm.iBoard(posB).bottom != null) {
                    gm.animScript.doAnim(animType.ARROWH, gm.iBoard(posB).bottom.arrayRef);

                    delay = 0;
                    destroyThis = false;
                    foreach (Board thisBoard in gm.iBoard(posB).bottom.getAllBoardInDirection(BoardDirection.Left)) {
                        if (destroyThis) {
                            gm.destroyInTime(thisBoard.arrayRef, delay, scorePerCube);
                        }
                        destroyThis = true;
                        delay += delayIncreament;
                    }

                    delay = 0;
                    destroyThis = false;
                    foreach (Board thisBoard in gm.iBoard(posB).bottom.getAllBoardInDirection(BoardDirection.Right)) {
                        if (destroyThis) {
                            gm.destroyInTime(thisBoard.arrayRef, delay, scorePerCube);
                        }
                        destroyThis = true;
                        delay += delayIncreament;

                    }
                }
                if (gm.iBoard(posB).left != null) {
                    gm.animScript.doAnim(animType.ARROWV, gm.iBoard(posB).left.arrayRef);

                    delay = 0;
                    destroyThis = false;
                    foreach (Board thisBoard in gm.iBoard(posB).left.getAllBoardInDirection(BoardDirection.Top)) {
                        if (destroyThis) {
                            gm.destroyInTime(thisBoard.arrayRef, delay, scorePerCube);
                        }
                        destroyThis = true;
                        delay += delayIncreament;

                    }

                    delay = 0;
                    destroyThis = false;
                    foreach (Board thisBoard in gm.iBoard(posB).left.getAllBoardInDirection(BoardDirection.Bottom)) {
                        if (destroyThis) {
                            gm.destroyInTime(thisBoard.arrayRef, delay, scorePerCube);
                        }
                        destroyThis = true;
                        delay += delayIncreament;

                    }
                }
                if (gm.iBoard(posB).right != null) {
                    gm.animScript.doAnim(animType.ARROWV, gm.iBoard(posB).right.arrayRef);

                    delay = 0;
                    destroyThis = false;
                    foreach (Board thisBoard in gm.iBoard(posB).right.getAllBoardInDirection(BoardDirection.Top)) {
                        if (destroyThis) {
                            gm.destroyInTime(thisBoard.arrayRef, delay, scorePerCube);
                        }
                        destroyThis = true;
                        delay += delayIncreament;

                    }

                    delay = 0;
                    destroyThis = false;
                    foreach (Board thisBoard in gm.iBoard(posB).right.getAllBoardInDirection(BoardDirection.Bottom)) {
                        if (destroyThis) {
                            gm.destroyInTime(thisBoard.arrayRef, delay, scorePerCube);
                        }
                        destroyThis = true;
                        delay += delayIncreament;

                    }
                }
                break;
        }
        
        gm.isPiecePosui = true;
        yield return new WaitForSeconds(2f);
        // Pairs with the increment made in powerMatched before this coroutine started.
        bombPieceNum--;
    }


    /// <summary>
    /// Both goal checks can apply to one bomb. In collect-special-boom levels the bomb flies up as
    /// type 11 and counts once. In get-types levels it counts once for each slotList entry equal to
    /// its slotNum, so duplicate entries count it more than once.
    /// </summary>
    public override void onPieceDestroyed(GamePiece gp)
    {
        if (wc.isCollectSpecialBoom)
        {
            gm.PieceFlyup(11, gp.thisPiece.transform.position, gp.slotNum, 0);
            gm.gum.typeCurrentCount++;
        }
        if (wc.isGetTypesGame)
        {
            foreach (int slotNum in gm.slotList)
            {
                if (slotNum == gp.slotNum)//判断是否是当前关卡下的SlotNumber。
                {
                    gm.gum.typeCurrentCount++;
                    gm.PieceFlyup(1, gp.thisPiece.transform.position, gp.slotNum, 0);
                }
            }

        }
    }

    /// <summary>
    /// Same counting as the overload above, but the get-types fly-up is delayed by waittime, while
    /// the special-boom fly-up still uses 0.
    /// </summary>
    public override void onPieceDestroyed(GamePiece gp, float waittime)
    {
        if (wc.isCollectSpecialBoom)
        {
            gm.PieceFlyup(11, gp.thisPiece.transform.position, gp.slotNum, 0);
            gm.gum.typeCurrentCount++;
        }
        if (wc.isGetTypesGame)
        {
            foreach (int slotNum in gm.slotList)
            {
                if (slotNum == gp.slotNum)//判断是否是当前关卡下的SlotNumber。
                {
                    gm.gum.typeCurrentCount++;
                    gm.PieceFlyup(1, gp.thisPiece.transform.position, gp.slotNum, waittime);
                }
            }

        }
    }
}
