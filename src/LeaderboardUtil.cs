/// <summary>
/// Google Play leaderboard ids. ScoresCtrl indexes the array by level id and also posts every
/// result to index 0, the board of all levels; level ids start at 1 (id 0 marks a coming-soon
/// level).
/// </summary>
public static class LeaderboardUtil
{
    // PLACEHOLDERS: the real ids are issued by the Google Play console for this game and are not
    // known here. One entry per index used: 0 = all levels, then level ids 1..10.
    public static readonly string[] leaderboardIDArray =
    {
        "PLACEHOLDER_LEADERBOARD_ID_ALL_LEVELS",
        "PLACEHOLDER_LEADERBOARD_ID_LEVEL_1",
        "PLACEHOLDER_LEADERBOARD_ID_LEVEL_2",
        "PLACEHOLDER_LEADERBOARD_ID_LEVEL_3",
        "PLACEHOLDER_LEADERBOARD_ID_LEVEL_4",
        "PLACEHOLDER_LEADERBOARD_ID_LEVEL_5",
        "PLACEHOLDER_LEADERBOARD_ID_LEVEL_6",
        "PLACEHOLDER_LEADERBOARD_ID_LEVEL_7",
        "PLACEHOLDER_LEADERBOARD_ID_LEVEL_8",
        "PLACEHOLDER_LEADERBOARD_ID_LEVEL_9",
        "PLACEHOLDER_LEADERBOARD_ID_LEVEL_10"
    };
}
