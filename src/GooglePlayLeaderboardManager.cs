/*
 * Wraps Google Play Games leaderboards behind a lazily created singleton: the first getInstance
 * call builds it and activates PlayGamesPlatform as Unity's Social backend. The show and submit
 * methods follow one pattern. They act at once when Social.localUser is signed in; otherwise they
 * start sign-in and act from the callback only on success. ScoresCtrl reaches this class through
 * getInstance to post and show boards. It also supplies the player's display name and image URL
 * with fallbacks for signed-out users, and holds a profile texture that other code sets.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class GooglePlayLeaderboardManager
{
    /// <summary>
    /// The constructor is private, so instances come only from getInstance.
    /// </summary>
    private GooglePlayLeaderboardManager()
    {

    }

    private static GooglePlayLeaderboardManager leaderboardInstance = null;

    public static GooglePlayLeaderboardManager getInstance()
    {
        if (leaderboardInstance == null)
        {
            leaderboardInstance = new GooglePlayLeaderboardManager();
            // Activation happens once, together with creating the instance.
            initialisePlayGames();
        }
        return leaderboardInstance;

    }

    static void initialisePlayGames()
    {
        PlayGamesPlatform.Activate();
    }

    public void AutheticateUserIfNotAuthenticated()
    {
        if (!isUserAuthenticated())
        {
            authenticateUser();
        }
    }

    /// <summary>
    /// Starts from the saved player name, or "Player" if none is saved, and replaces it with the
    /// Google display name only when the user is signed in.
    /// </summary>
    public string getUserGoogleDisplayName()
    {
        string retVal = PrefsManager.getInstance().getPlayerName("Player");

        if (isUserAuthenticated())
        {
            retVal = PlayGamesPlatform.Instance.GetUserDisplayName();
        }

        return retVal;
    }

    /// <summary>
    /// Returns an empty string when the user is not signed in.
    /// </summary>
    public string getUserGoogleImageURL()
    {
        string retVal = string.Empty;

        if (isUserAuthenticated())
        {
            retVal = PlayGamesPlatform.Instance.GetUserImageUrl();
        }

        return retVal;
    }

    /// <summary>
    /// The texture is only stored here; this class never loads one itself.
    /// </summary>
    public void SetProfilePicture(Texture2D image)
    {
        userGoogleprofilePicture = image;
    }
    public Texture2D GetProfilePicture()
    {
        return userGoogleprofilePicture;
    }

    private Texture2D userGoogleprofilePicture;

    // AUTHORIZATION FUNCTIONS
    #region AUTHORIZATION

    public bool isUserAuthenticated()
    {
        // A missing local user counts as not signed in.
        if (Social.localUser != null)
            return Social.localUser.authenticated;

        return false;
    }

    private static Action<bool> als;
    /// <summary>
    /// This only starts sign-in; callers must check isUserAuthenticated afterwards to learn the
    /// outcome.
    /// </summary>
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

    public void showAllLeaderboards()
    {
        if (isUserAuthenticated())
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            // If sign-in fails, no UI opens and no error is reported.
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Social.ShowLeaderboardUI();
                }
            });
        }
    }
    /// <summary>
    /// PlayGamesPlatform can open a single board by id, whereas Social.ShowLeaderboardUI opens the
    /// full list.
    /// </summary>
    public void showLeaderboard(string leaderboardId)
    {
        if (isUserAuthenticated())
        {
            if (PlayGamesPlatform.Instance != null)
            {
                PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardId);
            }
        }
        else
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    if (PlayGamesPlatform.Instance != null)
                    {
                        PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardId);
                    }
                }
            });
        }
    }

    #endregion LEADERBOARD_SHOW

    // COMMON FUNCTION FOR SUBMITTING TO LEADERBOARD
    #region SUBMIT_LEADERBOARD
    public void submitToLeaderboard(string leaderboardId, long submitScore, bool showLeaderboardAfterSubmit)
    {
        // Scores of zero or below are dropped without notice, which is why ScoresCtrl sends at
        // least 1.
        if (submitScore > 0 && isUserAuthenticated())
        {
            Social.ReportScore(submitScore, leaderboardId, (bool success) =>
            {
                if (success)
                {
                    // The board opens only after the score report succeeds and only if the caller
                    // asked for it.
                    if (showLeaderboardAfterSubmit)
                    {
                        if (PlayGamesPlatform.Instance != null)
                        {
                            PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardId);
                        }
                    }
                }
            });
        }
    }
    /// <summary>
    /// Behaves like submitToLeaderboard but signs in first when needed; if sign-in fails, the score
    /// is not reported.
    /// </summary>
    public void submitToLeaderboardWithAuth(string leaderboardId, long submitScore, bool showLeaderboardAfterSubmit)
    {
        if (isUserAuthenticated())
        {
            submitToLeaderboard(leaderboardId, submitScore, showLeaderboardAfterSubmit);
        }
        else
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    submitToLeaderboard(leaderboardId, submitScore, showLeaderboardAfterSubmit);
                }
            });
        }
    }
    #endregion SUBMIT_LEADERBOARD
}
