using System.Collections.Generic;
// 雪球任務獎勵
public class SnowMissionGameData 
{
	// 雪球任務獎勵物件ID.
	public static List<int> rewardSprite = 	new List<int>(){5, 0, 1, 2, 3, 4, 0, 5, 1, 2, 3, 4, 0, 5, 1, 2};
	// 雪球任務當前關卡雪球數量
	public static List<int> snowNumber = 	new List<int>(){21, 40, 65, 100, 150, 200, 254, 290, 340, 390, 440, 495, 550, 600, 660, 705};
	// 雪球任務當前關卡獎勵數量
	public static List<int> spriteNumber =  new List<int>(){1, 800, 1, 1, 1, 1, 2500, 3, 3, 3, 3, 3, 5000, 4, 4, 4};
}
