// Stand-in for Prime31's Twitter plugin (TwitterCombo, TwitterEventListener): a local sign-in; posts are kept and printed, not sent.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class TwitterCombo
{
    /// <summary>The signed-in user, or null; a test may set it back to null to sign out.</summary>
    public static string UserName;
    /// <summary>For tests: while true, every post fails.</summary>
    public static bool FailPostsForTests;
    /// <summary>Every post asked for, sent or not.</summary>
    public static readonly List<(string message, string imagePath, bool sent)> Posts = new List<(string, string, bool)>();
    public static string ConsumerKey { get; private set; }
    public static string ConsumerSecret { get; private set; }

    public static void init(string consumerKey, string consumerSecret) { ConsumerKey = consumerKey; ConsumerSecret = consumerSecret; }

    public static bool isLoggedIn() { return UserName != null; }

    /// <summary>Signs a local user in at once; nothing is posted by it.</summary>
    public static void showLoginDialog()
    {
        UserName = "local-user";
        Debug.Log("Twitter: signed in as " + UserName);
    }

    public static void postStatusUpdate(string status) { postStatusUpdate(status, null); }

    /// <summary>Keeps and prints the post, then tells the enabled listeners' TweetResponse the outcome:
    /// it fails when no one is signed in or the test switch is on.</summary>
    public static void postStatusUpdate(string status, string pathToImage)
    {
        bool sent = isLoggedIn() && !FailPostsForTests;
        Posts.Add((status, pathToImage, sent));
        Debug.Log("Twitter: " + (sent ? "posted" : "post failed" + (isLoggedIn() ? "" : " (not signed in)")) + ": " + status
            + (pathToImage != null ? " [image " + pathToImage + "]" : ""));
        foreach (TwitterEventListener listener in Engine.FindAll<TwitterEventListener>().Where(l => l.isActiveAndEnabled).ToList())
        {
            try { listener.TweetResponse?.Invoke(sent); }
            catch (Exception e) { Engine.Report(e); }
        }
    }
}

/// <summary>Hears the plugin's events; TweetResponse gets whether a post went out.</summary>
public class TwitterEventListener : MonoBehaviour
{
    public Action<bool> TweetResponse;
}
