/// <summary>
/// Holds shared game constants for lives, their refill time and price.
/// </summary>
public class ConfigData
{
    public const string level_name = "MathThree_Level_Name";

    public const int maxLife = 5;
    public const int every_heart_need_time = 600;  //单位为秒
    public const int buyHeartCoin = 3000;
}
