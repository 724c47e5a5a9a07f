/*
 * Holds leaderboard, profile and weekly challenge data in static fields, so any script can read or
 * write them without an instance. Parallel arrays keep the name, score, rank and picture for each
 * slot of the local, global and weekly challenge lists. Integer counts and boolean flags sit
 * alongside the arrays.
 */
using UnityEngine;

public class FacebookUserData : MonoBehaviour
{
    public static float PlayerID = 0;
    public static float Playerpoints = 0;

	public static int Local_Friends = 0;
    public static int Global_Friends = 0;

    /// <summary>
    /// Each of these arrays has 20 slots, so valid indexes run from 0 to 19. A larger index throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static string[] Global_name = new string[20];
    public static string[] Local_name = new string[20];
    public static long[] Local_Score = new long[20];
    public static long[] Global_Score = new long[20];
    public static int[] Global_rank = new int[20];
    public static int[] Local_rank = new int[20];

    public static string UserPic;
    public static string UserName;

    public static bool isFriendList = false;
    public static bool isGlobalList = false;
    public static bool isLoggedin = false;

    public static string[] LocalUsersPic = new string[20];
    public static string[] GlobalUserPic = new string[20];

    public static int playersCount_WC = 0;
    public static int WinnersCount_WC = 0;

    // weekly challenge
    public static string[] playerName_WC = new string[20];
    /// <summary>
    /// The winner arrays are parallel by index. The name, start week, end week, score, rank and
    /// picture of one winner share the same slot.
    /// </summary>
    public static string[] winnerName_WC = new string[20];
    public static string[] winnerStartWeek_WC = new string[20];
    public static string[] winnerEndWeek_WC = new string[20];
    public static long[] playerScore_WC = new long[20];
    public static long[] winnerScore_WC = new long[20];
    public static int[] playerRank_WC = new int[20];
    public static int[] winnerRank_WC = new int[20];
    public static bool isPlayersList_WC = false;
    public static bool isWinnersList_WC = false;
    public static string[] playersPics_WC = new string[20];
    public static string[] winnersPic_WC = new string[20];  
}
