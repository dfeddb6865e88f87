// Stand-in for Unity's Social API: no platform; sign-in answers a host-chosen result, user look-ups answer one profile per id, and UI requests are only counted.
using System;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile { }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public class UserProfile : IUserProfile { }

    public class LocalUser : UserProfile, ILocalUser
    {
        // Host-side settable.
        public bool authenticated { get; set; }
        public void Authenticate(Action<bool> callback)
        {
            authenticated = Social.SignInResult;
            callback?.Invoke(authenticated);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static LocalUser user = new LocalUser();
        // Host-side: what sign-in answers (default false), and how often the platform UIs were asked for.
        public static bool SignInResult { get; set; }
        public static int AchievementsUIShown { get; private set; }
        public static int LeaderboardUIShown { get; private set; }
        static Social() { Host.OnReset += () => { user = new LocalUser(); SignInResult = false; AchievementsUIShown = LeaderboardUIShown = 0; }; }

        public static ILocalUser localUser => user;
        public static void LoadUsers(string[] userIds, Action<IUserProfile[]> callback) =>
            callback?.Invoke(userIds.Select(i => (IUserProfile)new UserProfile()).ToArray());
        public static void ShowAchievementsUI() => AchievementsUIShown++;
        public static void ShowLeaderboardUI() => LeaderboardUIShown++;
    }
}
