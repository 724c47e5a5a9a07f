using System.Collections;
using System.Collections.Generic;
using ArabicSupport;
using MiniJSON;
using UnityEngine;

/// <summary> The weekly challenge's players and winners: parsed into FacebookUserData, then their pictures loaded </summary>
public class SocialManager : MonoBehaviour
{
    public static SocialManager instance;

    [HideInInspector]
    public bool isWeeklyChallengeParsingDone;
    [HideInInspector]
    public bool PlayerPicsLoaded_WC;
    [HideInInspector]
    public bool WinnerPicsLoaded_WC;
    [HideInInspector]
    public Texture2D[] playersProfilePics_WC = new Texture2D[20];
    [HideInInspector]
    public Texture2D[] winnersProfilePics_WC = new Texture2D[20];

    void Awake()
    {
        instance = this;
    }

    const string GET_WEEKLY_CHALLENGE_API = "https://leaderboard.example/api/getWeeklyChallenge";

    /// <summary> Asks the leaderboard server for the weekly challenge, as LeaderBoardManager asks for its boards; a failed
    /// request ends with both lists empty </summary>
    public IEnumerator GetWeeklyChallenge()
    {
        isWeeklyChallengeParsingDone = PlayerPicsLoaded_WC = WinnerPicsLoaded_WC = false;
        Dictionary<string, object> postData = new Dictionary<string, object>();
        postData.Add("id", GameManager.instance.m_userID);
        postData.Add("gameId", LeaderBoardManager.gameId);
        postData.Add("count", FacebookUserData.playerName_WC.Length);
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Content-Type", "application/json");
        WWW response = new WWW(GET_WEEKLY_CHALLENGE_API, System.Text.Encoding.UTF8.GetBytes(Json.Serialize(postData)), headers);
        yield return response;
        if (response.error == null)
            ParseWeeklyChallenge(response.text);
        else
        {
            FacebookUserData.playersCount_WC = FacebookUserData.WinnersCount_WC = 0;
            isWeeklyChallengeParsingDone = true;
        }
    }

    /// <summary> A weekly challenge answer {"players": [...], "winners": [...]}, each row as the leaderboard server's
    /// (id, point, rank, userDetail: name, pic), a winner's also with its "startWeek" and "endWeek" </summary>
    public void ParseWeeklyChallenge(string response)
    {
        Dictionary<string, object> data = (Dictionary<string, object>)Json.Deserialize(response);
        List<object> winners = (List<object>)data["winners"];
        FacebookUserData.playersCount_WC = ParseRows((List<object>)data["players"], FacebookUserData.playerName_WC, FacebookUserData.playerScore_WC, FacebookUserData.playerRank_WC, FacebookUserData.playersPics_WC);
        FacebookUserData.WinnersCount_WC = ParseRows(winners, FacebookUserData.winnerName_WC, FacebookUserData.winnerScore_WC, FacebookUserData.winnerRank_WC, FacebookUserData.winnersPic_WC);
        for (int i = 0; i < FacebookUserData.WinnersCount_WC; i++)
        {
            Dictionary<string, object> row = (Dictionary<string, object>)winners[i];
            FacebookUserData.winnerStartWeek_WC[i] = (string)row["startWeek"];
            FacebookUserData.winnerEndWeek_WC[i] = (string)row["endWeek"];
        }
        isWeeklyChallengeParsingDone = true;
        StartCoroutine(LoadPics(FacebookUserData.playersPics_WC, FacebookUserData.playersCount_WC, playersProfilePics_WC, true));
        StartCoroutine(LoadPics(FacebookUserData.winnersPic_WC, FacebookUserData.WinnersCount_WC, winnersProfilePics_WC, false));
    }

    static int ParseRows(List<object> rows, string[] names, long[] scores, int[] ranks, string[] pics)
    {
        int count = Mathf.Min(rows.Count, names.Length);
        for (int i = 0; i < count; i++)
        {
            Dictionary<string, object> row = (Dictionary<string, object>)rows[i];
            Dictionary<string, object> user = (Dictionary<string, object>)row["userDetail"];
            names[i] = (string)user["name"];
            scores[i] = long.Parse(row["point"].ToString());
            ranks[i] = int.Parse(row["rank"].ToString());
            pics[i] = (string)user["pic"];
        }
        return count;
    }

    IEnumerator LoadPics(string[] urls, int count, Texture2D[] pics, bool players)
    {
        for (int i = 0; i < count; i++)
        {
            WWW www = new WWW(urls[i]);
            yield return www;
            pics[i] = www.texture;
        }
        if (players)
            PlayerPicsLoaded_WC = true;
        else
            WinnerPicsLoaded_WC = true;
    }
}

public static class SocialText
{
    /// <summary> A player's name as the screen shows it whatever the player's language: Arabic letters shaped, others as they are </summary>
    public static string NoLang(this string text)
    {
        return ArabicFixer.Fix(text, false, false);
    }
}
