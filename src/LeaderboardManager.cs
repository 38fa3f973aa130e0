/*
 * A second leaderboard singleton that calls Unity's Social API directly and does not activate Play
 * Games itself. It can open the full board list, signing in first if needed, and report scores for
 * a user who is already signed in.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class LeaderboardManager
{
    private LeaderboardManager()
    {

    }

    private static LeaderboardManager leaderboardInstance = null;

    /// <summary>
    /// The instance is created on the first call and reused afterwards.
    /// </summary>
    public static LeaderboardManager getInstance()
    {
        if (leaderboardInstance == null)
        {
            leaderboardInstance = new LeaderboardManager();
        }
        return leaderboardInstance;
    }

    /* @COMMON FUNCTIONS @START@ */
    // AUTHORIZATION FUNCTIONS
    #region AUTHORIZATION
    private static Action<bool> alu;
    public void showAllLeaderboards()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            // If sign-in fails, no UI opens.
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Social.ShowLeaderboardUI();
                }
            });
        }
    }

    public bool isUserAuthenticated()
    {
        return Social.localUser.authenticated;
    }
    private void authenticateUser()
    {
        bool isAuthenicationSuccessfull = false;
        Social.localUser.Authenticate((bool success) =>
        {
            isAuthenicationSuccessfull = success;
        });
    }
    #endregion AUTHORIZATION

    // COMMON FUNCTION FOR SHOWING LEADERBOARD
    #region LEADERBOARD_SHOW

    public void showLeaderboard(string leaderboardId)
    {
    }
    #endregion LEADERBOARD_SHOW
    /* @COMMON FUNCTIONS @END@ */

    // COMMON FUNCTION FOR SUBMITTING TO LEADERBOARD
    #region SUBMIT_LEADERBOARD
    public void submitToLeaderboard(string leaderboardId, Int64 submitScore, bool showLeaderboardAfterSubmit)
    {
        // Scores of zero or below, and calls made while signed out, are ignored; the report
        // callback does nothing with its result.
        if (submitScore > 0 && Social.localUser.authenticated)
        {
            Social.ReportScore(submitScore, leaderboardId, (bool success) =>
            {
            });
        }
    }
    #endregion SUBMIT_LEADERBOARD
}
