/*
 * A coin piece that is offered for spawning only while the game is finalizing and the winning
 * conditions allow coin drops, with its skin picked by weighted random choice. It has no power or
 * match behaviour. Destroying it by either overload adds one coin to the saved data, refreshes the
 * coin label and clears the two GameManager check flags.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;
[AddComponentMenu("JMF/Pieces/ConiPiece")]
public class ConiPiece : PieceDefinition {

    public bool weightedSpawn;

    [Range(0, 100)]
    public List<int> weights = new List<int>( 9 );

    int totalWeight;

    int selected;
    int addedWeight;

    /// <summary>
    /// Only the first NumOfActiveType weights are summed, while skinToUseDuringSpawn walks the
    /// whole list.
    /// </summary>
    void Start () {
        totalWeight=0;
        for(int a=0; a<gm.NumOfActiveType;a++){
            if(a<weights.Count){
                totalWeight+=weights[a];
            }
        }
    }

    public override PieceDefinition chanceToSpawnThis (int x, int y) {
        if(gm.gameState==GameState.GameFinalizing&&JMFUtils.wc.canSpawCoin()&&!JMFUtils.wc.GameOverWithOutSpecial&&JMFUtils.wc.CanDropCoin){
            return this;
        } else {
            return null;
        }
    }

    public override int skinToUseDuringSpawn (int x, int y) {
        // For example, weights 3, 0, 2 give a total of 5: a roll of 1 to 3 picks skin 0 and 4 to 5
        // picks skin 2. A zero weight is never chosen. With a total of 0 the roll is 1, no slot
        // passes, and 0 is returned.
        selected = UnityEngine.Random.Range(1, totalWeight + 1);
        addedWeight = 0;
        for (int a = 0; a < weights.Count; a++) {
            addedWeight += weights[a];
            if (weights[a] > 0 && addedWeight >= selected) {
                return a;
            }
        }
        return 0;
    }

    public override bool performPower(int[] arrayRef) {
 
        return false;
    }

    public override bool powerMatched(int posX1, int posY1, int posX2, int posY2, bool execute, PieceDefinition thisPd, PieceDefinition otherPd) {
 
        return false;
    }

    public override bool matchConditions(int xPos, int yPos, List<Board> linkedCubesX, List<Board> linkedCubesY, List<Board> linkedCubesTRBL, List<Board> linkedCubesTLBR) {

        return false;
    }

    public override void onPieceDestroyed (GamePiece gp) {
        GameDataManager.Instance.addConin_Count(1);
        gm.gum.changeCoinNumLabel();
 
        gm.DotCheckGravity = false;
        gm.DotCheckBoard = false;
    }

    public override void onPieceDestroyed(GamePiece gp, float waittime)
    {
        GameDataManager.Instance.addConin_Count(1);
        gm.gum.changeCoinNumLabel();
 
        gm.DotCheckGravity = false;
        gm.DotCheckBoard = false;
    }
}
