/// <summary>
/// Weather particles of a level, passed on through GlobalMultiplayerValues. No caller names a
/// value, so it holds only NONE (no particles, the default). The dust storm is a separate flag
/// (solneNiaLevel.m_DustStormEnabled).
/// </summary>
public enum WeatherParticles
{
    NONE
}
