/*
 * A solid panel that cannot be switched, matched, filled, stolen or destroyed, tied to snow
 * monster state kept in WinningConditions. bp.durability is used as the index into the blood and
 * inactive lists. A hit or splash on a panel still in SnowPanelList hides its front, moves it to
 * that index's inactive list, lowers that blood and applauds; at zero blood it restores one point
 * and frees the monster. A panel no longer listed is cleared, and true is returned, only when its
 * index's blood is zero.
 */
using UnityEngine;
[AddComponentMenu("JMF/Panels/SnowMonsterPanel")]
public class SnowMonsterPanel : PanelDefinition {
    private WinningConditions wc { get { return JMFUtils.wc; } }
    private GameManager gm { get { return JMFUtils.gm; } }

    public override void onPanelCreate(BoardPanel bp)
    {
        // The Contains check keeps a panel from being listed twice if creation runs again.
        if (!wc.SnowPanelList.Contains(bp))
        {
            wc.SnowPanelList.Add(bp);
        }
    }

    public override bool gotHit(BoardPanel bp){
        if (wc.SnowPanelList.Contains(bp))
        {
            wc.snowMonsterBlood[bp.durability]--;
            bp.frontPanel.SetActive(false);
            wc.SnowPanelList.Remove(bp);
            wc.snowNoActiveList[bp.durability].Add(bp);
            wc.SnowMonsterApplaud(bp.durability);
            if (wc.snowMonsterBlood[bp.durability] <= 0)//当血量为0时，退回层数加上复活
            {
                // For example, blood 1 at index 2 drops to 0, is put back to 1, and
                // SnowMonsterFreedom(2) runs.
                wc.snowMonsterBlood[bp.durability]++;
                wc.SnowMonsterFreedom(bp.durability);
            }
        }
        else
        {
            if (wc.snowMonsterBlood[bp.durability] <= 0)//当血量为0时，释放boss并清楚该格子
            {
                // Durability is zeroed before returning true, so later lookups for this panel use
                // index 0.
                bp.durability = 0;
                gm.DotCheckGravity = false;
                return true;
            }
        }
        return false;
    }

    public override bool splashDamage(BoardPanel bp){
        if (wc.SnowPanelList.Contains(bp))
        {
            wc.snowMonsterBlood[bp.durability]--;
            bp.frontPanel.SetActive(false);
            wc.SnowPanelList.Remove(bp);
            wc.snowNoActiveList[bp.durability].Add(bp);
            wc.SnowMonsterApplaud(bp.durability);
            if (wc.snowMonsterBlood[bp.durability] <= 0)//当血量为0时，退回层数加上复活
            {
                // Splash damage follows exactly the same rules as a direct hit.
                wc.snowMonsterBlood[bp.durability]++;
                wc.SnowMonsterFreedom(bp.durability);
            }
        }
        else
        {
            if (wc.snowMonsterBlood[bp.durability] <= 0)//当血量为0时，释放boss并清楚该格子
            {
                bp.durability = 0;
                gm.DotCheckGravity = false;
                return true;
            }
        }
        return false;
    }

    public override bool allowsGravity (BoardPanel bp){
        return false;
    }
    
    public override bool isMatchable (BoardPanel bp){
        return false;
    }
    
    public override bool isSwitchable (BoardPanel bp){
        return false;
    }

    public override bool isDestructible(BoardPanel bp){
        return false;
    }
    
    public override bool isStealable (BoardPanel bp){
        return false;
    }
    
    public override bool isFillable (BoardPanel bp){
        return false;
    }
    
    public override bool isSolid (BoardPanel bp){
        return true;
    }
    
    public override void playAudioVisuals (BoardPanel bp){
        bp.master.gm.audioScript.rockPanelHitFx.play();
        bp.master.gm.DotCheckGravity = false;
        bp.master.gm.DotCheckBoard = false;
    }
}
