/*
 * A piece definition whose hooks do nothing or return neutral values. Power, power-merge and match
 * checks return false, the spawn skin is index 0, and the spawn chance is null, so this piece
 * never fires effects through these hooks. Only getSkin and checkPattern do work: one indexes the
 * inherited skin array, and the other passes straight through to the base class.
 */
using UnityEngine;
using System.Collections.Generic;
public class APieceTemplate : PieceDefinition {
    public override bool performPower (int[] arrayRef) {
        return false;
    }
    
    public override bool powerMatched (int[] posA, int[] posB, bool execute, GamePiece thisGp, GamePiece otherGp) {
        return false;
    }
    
    public override bool matchConditions (int xPos, int yPos, List<Board> linkedCubesX, List<Board> linkedCubesY, List<Board> linkedCubesTRBL, List<Board> linkedCubesTLBR) {
        return false;
    }
    
    public override void onGameStart (Board board) {
        
    }
    
    public override void onPieceCreated (GamePiece gp) {
        
    }
    
    public override void onPieceDestroyed (GamePiece gp) {
        
    }
    
    public override void onPieceClicked (GamePiece gp) {
        
    }
    
    public override void onPlayerMove (Board board) {

    }
    
    public override void onBoardStabilize (Board board) {
        
    }
    
    public override void splashDamage (Board board) {
        
    }

    public override GameObject getSkin(int num)
    {
        // No clamping is done here, so num must be a valid index into the inherited skin array.
        return skin[num];
    }

    public override int skinToUseDuringSpawn (int x, int y) {
        return 0;
    }
    
    public override PieceDefinition chanceToSpawnThis (int x, int y) {
        return null;
    }
    
    public override void extraPiecePositioning (GameObject thisPiece) {
        
    }
    
    public override bool checkPattern (int xPos, int yPos, int checkNum) {
        return base.checkPattern(xPos, yPos, checkNum);
    }
}
