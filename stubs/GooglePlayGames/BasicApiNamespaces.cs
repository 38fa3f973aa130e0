// Stand-in for the Google Play Games plugin's namespaces GooglePlayGames.BasicApi and
// GooglePlayGames.BasicApi.SavedGame (see README).
// They are imported by src/StartScreen/WndStartScreenMainMenu.cs; no type of them is used. A namespace
// with no type does not reach the compiled library, so each holds one small internal placeholder type.
namespace GooglePlayGames.BasicApi
{
    internal static class BasicApiPlaceholder
    {
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    internal static class SavedGamePlaceholder
    {
    }
}
