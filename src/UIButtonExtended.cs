/// <summary>
/// A UIButton whose four state sprites are set from code (map level buttons, reminder checkbox).
/// </summary>
public class UIButtonExtended : UIButton
{
}
