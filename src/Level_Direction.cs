/// <summary>
/// Which way a level's track is driven; REVERSED turns the NormalReverseSwitchers and uses the
/// reversed spawn points.
/// </summary>
public enum Level_Direction
{
    FORWARD,
    REVERSED
}
