/// <summary>
/// A checkpoint where world objects spawn, kept clear while a player is within range of it.
/// </summary>
public class CheckDistanceFromPlayers : CheckPlayerPosition
{
}
