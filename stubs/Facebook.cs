// Stand-in for the Facebook SDK (Facebook.Unity): no sign-in or sharing service is reached; a
// login always succeeds and a share prints what it would post.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public interface IShareResult
    {
        bool Cancelled { get; }

        string Error { get; }

        string PostId { get; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get; private set; }

        public static void Init(Action onInitComplete, Action<bool> onHideUnity, string authResponse)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp()
        {
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions)
        {
            IsLoggedIn = true;
            Console.WriteLine("facebook: logged in with " + string.Join(", ", permissions));
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, Action<IShareResult> callback)
        {
            Console.WriteLine("facebook: shared \"" + contentTitle + "\" \"" + contentDescription + "\" " + contentURL);
            callback?.Invoke(new ShareResult());
        }

        class ShareResult : IShareResult
        {
            public bool Cancelled => false;

            public string Error => null;

            public string PostId => null;
        }
    }
}
