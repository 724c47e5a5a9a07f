using System;
using System.Collections.Generic;
using Facebook.Unity;

/// <summary> The game's side of the Facebook SDK: sign-in, graph requests, feed share and invites, each result raised as an event </summary>
public class FacebookSDKManager
{
    public static readonly FacebookSDKManager Instance = new FacebookSDKManager();

    public static event Action<IResult> OnLoginSucceded, OnLoginFailed, OnLinkShareSucceded, OnLinkShareFailed, OnGraphApiSucceded, OnGraphApiFailed;
    public static event Action<IResult> OnFeedShareSucceded, OnFeedShareFailed, OnAppRequestSucceded, OnAppRequestFailed;

    public bool IsSessionValid()
    {
        return FB.IsLoggedIn;
    }

    public void Login()
    {
        FB.LogInWithReadPermissions(new List<string> { "public_profile", "user_friends" }, result => Raise(result, OnLoginSucceded, OnLoginFailed));
    }

    public void GraphAPI(string query, HttpMethod method, Dictionary<string, string> formData)
    {
        FB.API(query, method, result => Raise(result, OnGraphApiSucceded, OnGraphApiFailed), formData);
    }

    // Shares the game's store page on the player's feed
    public void FeedShare()
    {
        FB.FeedShare(link: new Uri("https://play.google.com/store/apps/details?id=" + LeaderBoardManager.packageName), callback: result => Raise(result, OnFeedShareSucceded, OnFeedShareFailed));
    }

    // Invites the player's friends to the game
    public void Invite()
    {
        FB.AppRequest("Come and run with me!", callback: result => Raise(result, OnAppRequestSucceded, OnAppRequestFailed));
    }

    static void Raise(IResult result, Action<IResult> succeeded, Action<IResult> failed)
    {
        Action<IResult> handler = string.IsNullOrEmpty(result.Error) && !result.Cancelled ? succeeded : failed;
        if (handler != null)
            handler(result);
    }
}
