/*
 * A countdown bomb piece offered for spawning when weightedSpawn is set or the winning conditions
 * allow one, with its skin chosen by weighted random roll. On creation it writes BoomMoves into
 * its CountDownText child. Each player move parses that text, subtracts one and writes it back, so
 * the label is the only stored count. At zero it flies forward and grows, notifies the winning
 * conditions, plays the COUNTDOWNBOOM animation and removes itself when the move tween ends. Being
 * destroyed instead plays COUNTDOWNMATCH at its master board.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class CountDownBoom : PieceDefinition
{

    public bool weightedSpawn;

    [Range(0, 100)]
    public List<int> weights = new List<int>(9);

    int totalWeight;

    int selected;
    int addedWeight;


    private WinningConditions wc { get { return JMFUtils.wc; } }
    private TextMesh countdownText;

    /// <summary>
    /// totalWeight covers only the first NumOfActiveType weights, which bounds the roll in
    /// skinToUseDuringSpawn.
    /// </summary>
    void Start()
    {
        totalWeight = 0;
        for (int a = 0; a < gm.NumOfActiveType; a++)
        {
            if (a < weights.Count)
            {
                totalWeight += weights[a];
            }
        }
    }

    public override PieceDefinition chanceToSpawnThis(int x, int y)
    {
        if (weightedSpawn||wc.canSpawnCountdownBoom())
        {
            return this;
        }
        else
        {
            return null;
        }
    }

    public override int skinToUseDuringSpawn(int x, int y)
    {
        selected = UnityEngine.Random.Range(1, totalWeight + 1);
        addedWeight = 0;
        for (int a = 0; a < weights.Count; a++)
        {
            addedWeight += weights[a];
            if (weights[a] > 0 && addedWeight >= selected)
            {
                return a;
            }
        }
        return 0;
    }

    public override bool performPower(int[] arrayRef)
    {

        return false;
    }

    public override bool powerMatched(int[] posA, int[] posB, bool execute, GamePiece thisGp, GamePiece otherGp)
    {

        return false;
    }

    public override bool matchConditions(int xPos, int yPos, List<Board> linkedCubesX, List<Board> linkedCubesY, List<Board> linkedCubesTRBL, List<Board> linkedCubesTLBR)
    {

        return false;
    }

    public override void onPieceCreated(GamePiece gp)
    {
        countdownText = gp.thisPiece.transform.Find("CountDownText").GetComponent<TextMesh>();
        countdownText.text = wc.BoomMoves.ToString();
        countdownText.fontSize = 150;
        countdownText.fontStyle = FontStyle.Bold;
    }

    public override void onPlayerMove(Board board)
    {
        
       countdownText = board.piece.thisPiece.transform.Find("CountDownText").GetComponent<TextMesh>();
       // For example, "5" becomes "4"; the label must hold an integer or parsing fails.
       countdownText.text = (int.Parse(countdownText.text) - 1).ToString();

       if (int.Parse(countdownText.text) == 0 && board.piece.thisPiece != null)
       {
           BoomFireEffect(board);
           wc.CountDownBoomTriger();
           gm.animScript.doAnim(animType.COUNTDOWNBOOM, 0,0);
           gm.DotCheckGravity = false;
           gm.DotCheckBoard = false;
       }
    }

    public override void onPieceDestroyed(GamePiece gp, float waittiem)
    {
        gm.animScript.doAnim(animType.COUNTDOWNMATCH, gp.master.arrayRef[0], gp.master.arrayRef[1]);
 
        gm.DotCheckGravity = false;
        gm.DotCheckBoard = false;
    }
    void BoomFireEffect(Board board)
    {
        // Checked because the piece may already have been removed before the countdown effect
        // starts.
        if (board.piece != null && board.piece.thisPiece != null)
        {
            // Moves toward x 0 and y 0 while shifting 15 units in negative z, and scales x and y
            // to 10. Only the move tween calls onCompelet with the board.
            iTween.MoveTo(board.piece.thisPiece, iTween.Hash("position", new Vector3(0, 0, board.piece.thisPiece.transform.position.z - 15f), "speed", 15f, "easetype", iTween.EaseType.linear, "oncomplete", "onCompelet", "oncompletetarget", gameObject, "oncompleteparams", board));
            iTween.ScaleTo(board.piece.thisPiece, iTween.Hash("scale", new Vector3(10, 10, 1), "speed", 15f, "easetype", iTween.EaseType.linear));
        }
       
    }

    void onCompelet(Board board)
    {
        // Removes the piece only if its object still exists when the tween completes.
        if (board.piece.thisPiece != null)
        {
            board.piece.removePiece();
        }
    }
}
