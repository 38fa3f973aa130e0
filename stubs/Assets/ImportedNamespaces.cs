// Stand-in for namespaces of assets that src imports without using any type of them (see README).
// A namespace with no type does not reach the compiled library, so each holds one small internal
// placeholder type.

// namespace imported by src/MenuManager.cs; no type of it is used.
namespace I2.Loc
{
    internal static class I2LocPlaceholder
    {
    }
}

// namespace imported by src/MenuManager.cs; no type of it is used.
namespace Mad
{
    internal static class MadPlaceholder
    {
    }
}

// namespace imported by src/MenuManager.cs; no type of it is used.
namespace MadLevelManager
{
    internal static class MadLevelManagerPlaceholder
    {
    }
}

// namespace imported by src/MenuManager.cs; no type of it is used.
namespace UnityStandardAssets.ImageEffects
{
    internal static class ImageEffectsPlaceholder
    {
    }
}

// namespace imported by src/MenuLobby.cs; no type of it is used.
namespace Stores
{
    internal static class StoresPlaceholder
    {
    }
}

// namespace imported by src/LevelSelectionMenuManger.cs; no type of it is used.
namespace Starter.Bunch.VO
{
    internal static class StarterBunchVOPlaceholder
    {
    }
}
