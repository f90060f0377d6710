/// <summary>
/// The nine events. The menu's selector steps through them in this order, so Sprint, the value a
/// first run reads, comes first and None, which no selector reaches, last.
/// </summary>
public enum Discipline
{
    Sprint,
    Hurdles,
    Swimming,
    Javelin,
    LongJump,
    Weightlifting,
    PoleVault,
    MiddleDistanceRunning,
    Rowing,
    None
}
