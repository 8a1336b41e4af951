/// <summary>
/// The other games that a MoreGameItem can show.
/// </summary>
public enum MoreGame
{
    Fireworks,
    CatMeow,
    Dice,
    Clock,
    Animal,
    MeowPiano,
}
