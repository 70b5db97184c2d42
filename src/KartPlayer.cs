/// <summary>
/// The player's kart: its controls and the coins it takes in the race.
/// </summary>
public class KartPlayer : KartControls
{
    public int coins;
}
