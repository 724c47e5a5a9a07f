using UnityEngine;

public enum LeaderBoardType
{
    Daily,
    Weekly,
    Global,
    Friends
}

/// <summary> A leaderboard row: the player's id, first name, picture, score and rank (-1: not ranked) </summary>
public class FBUserData
{
    public string id;
    public string name;
    public string picUrl;
    public int score;
    public int rank;
    public Texture2D profile_pic;
    public bool IsMinor;
}
