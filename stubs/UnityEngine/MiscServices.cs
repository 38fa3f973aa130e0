// Stand-in for the Unity engine's Analytics, Social (with UnityEngine.SocialPlatforms) and WWW
// (engine stand-in; see README). Nothing leaves the machine: analytics events are logged, nobody is
// signed in, and every download fails with "no network".
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok
    }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            List<string> parts = new List<string>();
            if (eventData != null)
            {
                foreach (KeyValuePair<string, object> kv in eventData)
                {
                    parts.Add(kv.Key + "=" + kv.Value);
                }
            }
            // Unity sends the event on to its analytics service; this stub only logs the name and
            // each key=value pair, and returns Ok whatever the input.
            Debug.Log("Analytics : CustomEvent " + customEventName + " {" + string.Join(", ", parts) + "}");
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        // The local player: no account exists here, so sign-in always fails.
        private sealed class LocalUser : ILocalUser
        {
            public Texture2D image { get { return null; } }
            public bool authenticated { get { return false; } }

            public void Authenticate(Action<bool> callback)
            {
                Debug.Log("Social : Authenticate : not signed in");
                if (callback != null)
                {
                    callback(false);
                }
            }
        }

        private static readonly LocalUser s_LocalUser = new LocalUser();

        public static ILocalUser localUser { get { return s_LocalUser; } }

        public static void ShowLeaderboardUI()
        {
            Debug.LogWarning("Social : ShowLeaderboardUI : refused, not signed in");
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.LogWarning("Social : ReportScore " + score + " to " + board + " : refused, not signed in");
            if (callback != null)
            {
                callback(false);
            }
        }
    }

    public class WWW : IDisposable
    {
        private readonly string m_Url;
        private readonly string m_Error = "no network";

        /// <summary>
        /// Unity's WWW starts fetching the URL here; this stub sends no request and only logs the
        /// fixed error.
        /// </summary>
        public WWW(string url)
        {
            m_Url = url;
            Debug.LogWarning("WWW : " + url + " : " + m_Error);
        }

        // The download failed, so the texture keeps what it had.
        public void LoadImageIntoTexture(Texture2D tex)
        {
            Debug.LogWarning("WWW : LoadImageIntoTexture : " + m_Url + " : " + m_Error);
        }

        public void Dispose()
        {
        }
    }
}
