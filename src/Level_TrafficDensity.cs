/// <summary>
/// Traffic of a level; LevelDefinitionManager spawns 0, 5, 10 or 20 traffic cars.
/// </summary>
public enum Level_TrafficDensity
{
    NILL,
    LOW,
    MEDIUM,
    HIGH
}
