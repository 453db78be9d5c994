/// <summary>
/// GamePlayer.side stores the name of Demons or Wizards as a string, so those names must stay.
/// </summary>
public enum PlayerSide
{
    NoChosen,
    Demons,
    Wizards,
    Random
}
