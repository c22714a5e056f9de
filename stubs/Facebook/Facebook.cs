// Stands in for the Facebook SDK for Unity (Facebook.Unity). A plain stand-in written from the
// game's calls: init, share link and log in succeed at once, each reported as one line.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);

    public interface IShareResult
    {
        bool Cancelled { get; }
        string PostId { get; }
    }

    public interface ILoginResult
    {
        bool Cancelled { get; }
        AccessToken AccessToken { get; }
    }

    public class AccessToken
    {
        public AccessToken(string userId)
        {
            UserId = userId;
        }

        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; private set; }
    }

    public static class FB
    {
        static int posts;

        static FB()
        {
            EngineHost.OnReset += () =>
            {
                IsInitialized = false;
                IsLoggedIn = false;
                AccessToken.CurrentAccessToken = null;
                posts = 0;
            };
        }

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get; private set; }

        public static void Init()
        {
            IsInitialized = true;
            EngineHost.Say("facebook initialized");
        }

        /// <summary>
        /// Unlike the SDK's ActivateApp, which logs an app activation event, this one does nothing.
        /// </summary>
        public static void ActivateApp()
        {
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
        {
            EngineHost.Say("shared link: " + contentTitle + " | " + contentDescription);
            posts++;
            callback?.Invoke(new Result { PostId = posts.ToString() });
        }

        // The local user logs in; the permissions asked for are all granted.
        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            IsLoggedIn = true;
            // The token's user id here is the local account name, not the Facebook user id the SDK
            // gives.
            AccessToken.CurrentAccessToken = new AccessToken(Environment.UserName);
            EngineHost.Say("logged in");
            callback?.Invoke(new Result { AccessToken = AccessToken.CurrentAccessToken });
        }

        class Result : IShareResult, ILoginResult
        {
            public bool Cancelled { get; set; }
            public string PostId { get; set; }
            public AccessToken AccessToken { get; set; }
        }
    }
}
