// Stand-in for the Google Play Games plugin's PlayGamesPlatform: nobody is signed in here, so the
// profile answers empty and a leaderboard shown while not signed in is refused and logged (see README).
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static PlayGamesPlatform s_Instance;

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new PlayGamesPlatform();
                }
                return s_Instance;
            }
        }

        public static void Activate()
        {
            Debug.Log("PlayGamesPlatform : Activate");
        }

        // Signed in means the engine stand-in's Social.localUser says so; it answers "not signed in".
        private static bool IsSignedIn()
        {
            return Social.localUser != null && Social.localUser.authenticated;
        }

        // No Play Games account exists here, so there is no name or image to give.
        public string GetUserDisplayName()
        {
            return string.Empty;
        }

        public string GetUserImageUrl()
        {
            return string.Empty;
        }

        public void ShowLeaderboardUI()
        {
            ShowLeaderboardUI(null);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            string board = leaderboardId == null ? "all leaderboards" : "leaderboard " + leaderboardId;
            if (!IsSignedIn())
            {
                Debug.LogWarning("PlayGamesPlatform : ShowLeaderboardUI : refused, not signed in (" + board + ")");
                return;
            }
            Debug.Log("PlayGamesPlatform : ShowLeaderboardUI : " + board + " (nothing is drawn)");
        }
    }
}
