/// <summary>
/// The items the race HUD can show: the power-ups of the level info panel.
/// </summary>
public enum ItemID
{
    FastKart,
    Shield,
    Magnet
}
