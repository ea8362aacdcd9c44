/// <summary>
/// The plain tile: pieces fall through it, swap and match on it.
/// </summary>
public class BasicPanel : PanelDefinition {
}
