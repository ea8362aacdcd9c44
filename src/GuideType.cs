/// <summary>
/// Which tutorial layer a guide step shows: none, the level-select hint, a board page or a booster page.
/// </summary>
public enum GuideType
{
	Guide_null,
	Guide_selectLayer,
	Guide_gameLayer,
	Guide_gameLayerProperty
}
