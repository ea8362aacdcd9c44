/*
 * A balloon piece that shows a move countdown on a child text mesh named CountDownText, starting
 * from the winning conditions' BoomMoves value. The displayed text is the only stored count: each
 * player move parses it, subtracts one and writes it back. At zero the piece is tweened upward and
 * removed when the tween completes. Destroying it grants five extra allowed moves and refreshes
 * the remaining-moves label.
 */
using UnityEngine;
using System.Collections.Generic;
public class BalloonPiece : PieceDefinition
{

    private int selected;
    private int addedWeight;
    private TextMesh countdownText;



    private WinningConditions wc { get { return JMFUtils.wc; } }

    public override PieceDefinition chanceToSpawnThis(int x, int y)
    {
        return null;
    }
    public override int skinToUseDuringSpawn(int x, int y)
    {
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
        // The label must hold an integer. For example, "3" becomes "2" after one move.
        countdownText.text = (int.Parse(countdownText.text) - 1).ToString();
        // The check uses the value just written, so only the move that brings the count to exactly
        // 0 starts the fly-away.
        if (int.Parse(countdownText.text) == 0 && board.piece.thisPiece != null)
        {
            BalloonFlyAway(board);
            gm.DotCheckGravity = false;
            gm.DotCheckBoard = false;
        }
    }

   void  BalloonFlyAway(Board board)
   {
      // Moves the piece to x 0 and 30 units above its current height at linear speed 15. On
      // completion iTween calls onCompelet on this object with the board.
      iTween.MoveTo(board.piece.thisPiece, iTween.Hash("position", new Vector3(0, board.piece.thisPiece.transform.position.y + 30f, 0), "speed", 15f, "easetype", iTween.EaseType.linear, "oncomplete", "onCompelet", "oncompletetarget", gameObject, "oncompleteparams", board));
   }
    public override void onPieceDestroyed(GamePiece gp, float waittiem)
    {
        Debug.Log("--Balloon--onPieceDestroyed------");
        // The label shows allowed moves minus moves made. For example, 20 allowed and 12 made
        // gives 8, which becomes 13 after the bonus of 5.
        wc.allowedMoves += 5;
         gm.gum.updateMovedLable(wc.allowedMoves - gm.moves);

         gm.DotCheckGravity = false;
         gm.DotCheckBoard = false;
    }

    void BallonFireEffect(Board board)
    {
        iTween.MoveTo(board.piece.thisPiece, iTween.Hash("position", new Vector3(0,0,board.piece.thisPiece.transform.position.z - 15f), "speed", 15f, "easetype", iTween.EaseType.linear, "oncomplete", "onCompelet", "oncompletetarget", gameObject, "oncompleteparams", board));
        iTween.ScaleTo(board.piece.thisPiece, iTween.Hash("scale",new Vector3(10,10,1),"speed", 15f, "easetype",iTween.EaseType.linear));
    }

   void onCompelet(Board board)
    {
        // The piece object can already be gone by the time the tween ends, and then nothing is
        // removed.
        if (board.piece.thisPiece != null)
        {
            board.piece.removePiece();
        }
    }
}
