/// <summary>
/// Local two players, against the computer, or online over Photon.
/// </summary>
public enum GameType
{
    PvP,
    PvE,
    PvPMultiplayer
}
