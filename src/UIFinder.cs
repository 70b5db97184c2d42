/// <summary>
/// Root of the on-screen controls.
/// </summary>
public class UIFinder : Finder<UIFinder> { }
