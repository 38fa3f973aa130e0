/// <summary>
/// Exposes a GameObject's activeInHierarchy state as an extension method.
/// </summary>
public static class GameObjectExtensions
{
    public static bool GetActive(this UnityEngine.GameObject target)
    {
        return target.activeInHierarchy;
    }
}
