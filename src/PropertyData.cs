/// <summary>
/// Pairs static counters for property kinds with constant name strings; all counters start at 0,
/// and property_num_ref has no matching name constant.
/// </summary>
public class PropertyData
{

    public static int property_num_one = 0;
    public static int property_num_nine = 0;
    public static int property_num_h = 0;
    public static int property_num_v = 0;
    public static int property_num_ref = 0;

    public const string property_name_one = "pro_one";
    public const string property_name_nine = "pro_nine";
    public const string property_name_h = "pro_h";
    public const string property_name_v = "pro_v";

}
