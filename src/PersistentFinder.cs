/// <summary>
/// Root of the loading screen and the player's kart.
/// </summary>
public class PersistentFinder : Finder<PersistentFinder> { }
