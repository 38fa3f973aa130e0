/// <summary>
/// Weather particles of a level, passed on through GlobalMultiplayerValues. No caller names a
/// value, so this is the plainest set: NONE (no particles, the default), RAIN, SNOW. The dust
/// storm is a separate flag (solneNiaLevel.m_DustStormEnabled).
/// </summary>
public enum WeatherParticles
{
    NONE,
    RAIN,
    SNOW
}
