/// <summary>
/// The challenge of a level. Levels store one but no caller reads a value, so only the plain
/// default is given: NONE, a race as set by the level's laps, rivals and traffic.
/// </summary>
public enum Level_Challenge
{
    NONE
}
