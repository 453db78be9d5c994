/// <summary>
/// The seat a choose menu token stands for.
/// </summary>
public enum PlayerType
{
    Player1,
    Player2,
    AI
}
