/*
 * Fetches leaderboards from a JSON web API: the global list plus either a weekly or a daily list,
 * and a friends list built from the player's Facebook friend ids. Each response is parsed into
 * FBUserData rows. If the player is missing from a list, a placeholder with rank -1 is appended. A
 * coroutine per row then downloads the profile picture. When a list's count reaches the expected
 * total, it is sorted and the panel is refreshed. The fetching flags block overlapping requests,
 * and ResetFetching cancels all work. Score submission, the Graph friends request and the friends
 * fetch run in that order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;
using System.Linq;
using System.Collections;
using Facebook.Unity;
using ZalreLia.Utilities;

public class LeaderBoardManager : MonoBehaviour
{

	/// <summary>
	/// Set in Awake to the most recently woken component.
	/// </summary>
	public static LeaderBoardManager instance = null;
	/// <summary>
	/// Static, so its contents persist across instances; it is cleared and refilled on each friends
	/// parse.
	/// </summary>
	public static List<FBUserData> FacebookFriendDataList = new List<FBUserData>();
	/// <summary>
	/// Sent as "count" in fetch requests and also caps how many friend rows get pictures.
	/// </summary>
	public int fetchCount = 10;
	public LeaderBoardPanel leaderBoardPanel;
	public List<FBUserData> globalUserDataList = new List<FBUserData>();
	public bool GlobalListFetched = false;

	public bool fetchingGlobalList;
	public bool fetchingFriendList;
	/// <summary>
	/// Holds either the weekly or the daily board, depending on
	/// GameManager.instance.DailyLeaderBoard; both types write here.
	/// </summary>
	public List<FBUserData> weeklyUserDataList = new List<FBUserData>();
	public bool fetchingWeeklyList;
	public List<FBUserData> userDataList;

	//API Requirements
	public const string gameId = "YOUR_GAME_ID";
	public const string packageName = "com.ralletec.littlekrishnarunner";
	public string m_friendlist = string.Empty;
	private GameManager gameManager;
	/// <summary>
	/// Kept as fields so ResetFetching can dispose in-flight requests.
	/// </summary>
	private WWW friendsResponse;
	private WWW globalResponse;
	private const string PIC_URL = "https://graph.facebook.com/{0}/picture?type=square";

	/// <summary>
	/// Caps the placeholder name made by InsertUser; names from the server are only cut at the
	/// first space.
	/// </summary>
	private const int MAX_NAME_LENGTH = 13;
	private const int UP_RANK = 2;
	private const int DOWN_RANK = -2;
	private const string SUBMIT_SCORE_API = "https://leaderboard.example/api/submitScore";
	private const string GET_FRIENDS_LEADERBOARDS_API = "https://leaderboard.example/api/getLeaderboardFriends";
	private const string GET_LEADERBOARDS_API = "https://leaderboard.example/api/getLeaderboard";
	private const string GET_LEADERBOARDS_API_MINORS = "https://leaderboard.example/api/getLeaderboardMinors";

	private void Awake()
	{
		LeaderBoardManager.instance = this;
		this.gameManager = base.GetComponent<GameManager>();
	}

	/// <summary>
	/// Deserializes the response and reads result[boardKey] as a list of rows. Non-friend rows are
	/// converted here. Friend rows go to ProcessFriendsData. The target list is cleared first
	/// because ProfilePic_Download appends to it and compares its count to the expected total.
	/// </summary>
	public void ParseResponse_JSON(string response, LeaderBoardType leaderBoardType)
	{
		Dictionary<string, object> answer = Json.Deserialize(response) as Dictionary<string, object>;
		Dictionary<string, object> result = (Dictionary<string, object>)answer["result"];
		FBUserData fBUserData = new FBUserData();
		List<FBUserData> users = new List<FBUserData>();
		string boardKey = string.Empty;
		switch (leaderBoardType)
		{
			case LeaderBoardType.Daily:
				this.weeklyUserDataList.Clear();
				boardKey = "daily";
				break;

			case LeaderBoardType.Weekly:
				this.weeklyUserDataList.Clear();
				boardKey = "weekly";
				break;

			case LeaderBoardType.Global:
				this.globalUserDataList.Clear();
				boardKey = "global";
				break;

			case LeaderBoardType.Friends:
				FacebookFriendDataList.Clear();
				// The friends endpoint returns its rows under the "global" key, since
				// GetFBFriendsScoreData requests only that type.
				boardKey = "global";
				break;
		}

		List<object> rows = (List<object>)result[boardKey];
		// An empty board refreshes the panel at once, since no picture download will finish to
		// trigger the refresh.
		if (rows.Count == 0)
		{
			this.leaderBoardPanel.UpdateLeaderBoard(leaderBoardType);
		}

		if (leaderBoardType != LeaderBoardType.Friends)
		{
			for (int i = 0; i < rows.Count; i++)
			{
				Dictionary<string, object> row = (Dictionary<string, object>)rows[i];
				Dictionary<string, object> userDetail = (Dictionary<string, object>)row["userDetail"];
				// Rows without a userDetail object are skipped, so fewer entries may be built than
				// rows received.
				if (userDetail == null)
				{
					continue;
				}

				fBUserData = new FBUserData();
				fBUserData.id = row["id"].ToString();
				fBUserData.name = (string)userDetail["name"];
				// Keeps only the first word of the name, e.g. "Ann Lee" becomes "Ann".
				if (fBUserData.name.Contains(" "))
				{
					fBUserData.name = fBUserData.name.Substring(0, fBUserData.name.IndexOf(" "));
				}

				fBUserData.score = int.Parse(row["point"].ToString());
				fBUserData.rank = int.Parse(row["rank"].ToString());
				fBUserData.picUrl = (string)userDetail["pic"];
				users.Add(fBUserData);
			}

			int userIndex = 1;
			// Minors are matched by name against m_userID, which GetFacebookData sets to "Me" for
			// them; other players are matched by id.
			if (AgeGate.AgeGateManager.IsMinor)
			{
				userIndex = users.FindIndex((FBUserData x) => x.name == GameManager.instance.m_userID);
			}
			else
			{
				userIndex = users.FindIndex((FBUserData x) => x.id == GameManager.instance.m_userID);
			}

			// When the player is absent, rows are sorted by rank and the last one is dropped so
			// the appended placeholder keeps the list length. With no rows, the list ends up
			// holding only the placeholder.
			if (userIndex == -1)
			{
				users = (from x in users
								orderby x.rank
								select x).ToList();
				if (users.Count > 0)
				{
					users.RemoveAt(users.Count - 1);
				}

				this.InsertUser(users);
			}

			for (int i = 0; i < users.Count; i++)
			{
				// Every coroutine receives the final list size, so the last download to finish
				// triggers the sort and refresh.
				base.StartCoroutine(ProfilePic_Download(users[i], users[i].picUrl, leaderBoardType, users.Count));
			}
		}
		else
		{

			ProcessFriendsData(rows);
		}

	}

	/// <summary>
	/// Builds the friends list, renumbers ranks 1..n after sorting, and makes sure the player is
	/// present. It then picks up to fetchCount rows to download: the top of the list plus a
	/// five-row window around the player.
	/// </summary>
	public void ProcessFriendsData(List<object> leaderBoardObject)
	{
		FBUserData singleFbUserData = new FBUserData();
		userDataList = new List<FBUserData>();
		for (int i = 0; i < leaderBoardObject.Count; i++)
		{

			Dictionary<string, object> row = (Dictionary<string, object>)leaderBoardObject[i];
			Dictionary<string, object> userDetail = (Dictionary<string, object>)row["userDetail"];
			if (userDetail == null)
			{
				continue;
			}

			singleFbUserData = new FBUserData();
			singleFbUserData.id = row["id"].ToString();
			singleFbUserData.name = (string)userDetail["name"];
			if (singleFbUserData.name.Contains(" "))
			{
				singleFbUserData.name = singleFbUserData.name.Substring(0, singleFbUserData.name.IndexOf(" "));
			}

			singleFbUserData.score = int.Parse(row["point"].ToString());
			singleFbUserData.rank = int.Parse(row["rank"].ToString());
			singleFbUserData.picUrl = (string)userDetail["pic"];

			userDataList.Add(singleFbUserData);
		}
		userDataList = (from x in userDataList
						orderby x.rank
						select x).ToList();
		for (int i = 0; i < userDataList.Count; i++)
		{
			// Server ranks are replaced by contiguous positions, e.g. ranks 3, 7, 9 become 1, 2,
			// 3.
			userDataList[i].rank = i + 1;
		}
		int userIndex = userDataList.FindIndex(x => x.id == GameManager.instance.m_userID);
		if (userIndex == -1)
		{
			InsertUser(userDataList);
			// The placeholder is appended at the end, so the player's index is the last one.
			userIndex = userDataList.Count - 1;
		}
		int objCount = Mathf.Min(fetchCount, userDataList.Count);

		List<int> picIndexes = new List<int>();
		// When there are more friends than objCount, only the top objCount-5 rows are taken here;
		// the other five slots go to the window added below.
		if (userDataList.Count > objCount)
		{
			for (int i = 0; i < objCount - 5; i++)
			{
				picIndexes.Add(i);
			}
		}
		else
		{
			for (int i = 0; i < objCount; i++)
			{
				picIndexes.Add(i);
			}
		}
		if (userIndex > objCount - 1)
		{
			// Shifts the five-row window so it stays inside the list. With 30 friends, fetchCount
			// 10 and the player at index 20, the clamp gives 2 and indexes 18..22 are added. With
			// the player at index 29, the clamp gives 0 and indexes 25..29 are added.
			int rowsBelowPlayer = Mathf.Clamp(userDataList.Count - userIndex - 1, -2, 2);
			for (int i = userIndex - 4 + rowsBelowPlayer; i <= userIndex + rowsBelowPlayer; i++)
			{
				picIndexes.Add(i);
			}
		}
		else
		{
			// A player inside the top objCount gets the rows up to objCount-1 instead, e.g.
			// indexes 5..9 for objCount 10.
			for (int i = objCount - 5; i < objCount; i++)
			{
				picIndexes.Add(i);
			}
		}
		// Only the first objCount collected indexes are read, so extra indexes added when the list
		// is short are ignored.
		for (int i = 0; i < objCount; i++)
		{
			base.StartCoroutine(ProfilePic_Download(userDataList[picIndexes[i]], userDataList[picIndexes[i]].picUrl, LeaderBoardType.Friends, objCount));

		}
	}

	/// <summary>
	/// Waits for the picture, stores its texture, then appends the entry to the board's list.
	/// Entries arrive in completion order rather than rank order, which is why each list is
	/// re-sorted once its count reaches leaderBoardObjectCount.
	/// </summary>
	private IEnumerator ProfilePic_Download(FBUserData userData, string url, LeaderBoardType leaderBoardType, int leaderBoardObjectCount)
	{
		WWW www = new WWW(url);
		yield return www;
		userData.profile_pic = www.texture;

		switch (leaderBoardType)
		{
			case LeaderBoardType.Daily:
			case LeaderBoardType.Weekly:
				weeklyUserDataList.Add(userData);

				if (weeklyUserDataList.Count == leaderBoardObjectCount)
				{
					fetchingWeeklyList = false;
					weeklyUserDataList = SortByRank(weeklyUserDataList);

					leaderBoardPanel.UpdateLeaderBoard(leaderBoardType);
				}

				break;
			case LeaderBoardType.Global:
				globalUserDataList.Add(userData);

				if (globalUserDataList.Count == leaderBoardObjectCount)
				{
					fetchingGlobalList = false;
					globalUserDataList = SortByRank(globalUserDataList);

					leaderBoardPanel.UpdateLeaderBoard(leaderBoardType);
				}

				break;

			case LeaderBoardType.Friends:
				FacebookFriendDataList.Add(userData);

				// Runs for every friend entry at or above the local high score, excluding the
				// player, in the order downloads finish.
				if (userData.score >= DataManager.instance.getHighScore() && userData.id != GameManager.instance.m_userID)
				{
					DataManager.instance.SetNextFriendsScore(userData.score);
				}

				if (FacebookFriendDataList.Count == leaderBoardObjectCount)
				{
					fetchingFriendList = false;
					FacebookFriendDataList = SortByRank(FacebookFriendDataList);

					// The friends refresh is skipped while the panel is inactive; the data stays
					// in FacebookFriendDataList.
					if (leaderBoardPanel.gameObject.activeInHierarchy)
						leaderBoardPanel.UpdateLeaderBoard(leaderBoardType);
				}

				break;
		}
	}

	/// <summary>
	/// Appends a zero-score entry for the current player. Rank -1 lets SortByRank recognise it, and
	/// the picture URL is built from the player's id.
	/// </summary>
	public void InsertUser(List<FBUserData> profileList)
	{
		FBUserData _userData = new FBUserData();
		_userData.id = GameManager.instance.m_userID;
		_userData.picUrl = string.Format(PIC_URL, _userData.id);
		_userData.score = 0;
		_userData.name = GameManager.instance.m_username.Split(' ')[0];
		_userData.name = _userData.name.Substring(0, Mathf.Min(_userData.name.Length, MAX_NAME_LENGTH));
		_userData.rank = -1;
		profileList.Add(_userData);
	}

	/// <summary>
	/// A -1 rank would sort ahead of every real rank, so the first such entry is taken out, the
	/// rest are sorted ascending, and it is re-added at the end. Returns a new list rather than
	/// sorting in place.
	/// </summary>
	public List<FBUserData> SortByRank(List<FBUserData> profileList)
	{
		int userIndex = profileList.FindIndex(x => (x.rank == -1));
		FBUserData _userData = new FBUserData();
		if (userIndex != -1)
		{
			_userData = profileList[userIndex];
			profileList.RemoveAt(userIndex);
			profileList = (from x in profileList
						   orderby x.rank
						   select x).ToList();
			profileList.Add(_userData);
		}
		else
		{
			profileList = (from x in profileList
						   orderby x.rank
						   select x).ToList();
		}

		return profileList;
	}

	public void RemoveUser(List<FBUserData> profileList)
	{
		int userIndex = profileList.FindIndex(x => (x.id == GameManager.instance.m_userID));
		if (userIndex != -1)
		{
			profileList.RemoveAt(userIndex);
		}
	}

	/// <summary>
	/// For a player at index i &gt; 0, each pass inserts another copy of the entry above the player
	/// at index i-1, which pushes the player down one slot. For example, index 3 with the default
	/// 20 makes 18 insertions.
	/// </summary>
	public void SetUserPosition(List<FBUserData> profileList, int setRankAt = 20)
	{
		int userIndex = profileList.FindIndex(x => (x.id == GameManager.instance.m_userID));
		if (userIndex > 0)
		{
			for (int i = userIndex - 1; i < setRankAt; i++)
			{
				profileList.Insert(userIndex - 1, profileList[userIndex - 1]);
			}
		}
	}



	/// <summary>
	/// Requests the global board plus the weekly or daily board in one POST, then parses the same
	/// response once for each type. Nothing starts while either flag is set. Both flags are cleared
	/// here only on a network error; otherwise ProfilePic_Download clears them.
	/// </summary>
	public IEnumerator GetFacebookData(bool showLeaderboard)
	{
		if (this.fetchingGlobalList || this.fetchingWeeklyList)
		{
			yield break;
		}
		if (AgeGate.AgeGateManager.IsMinor)
		{
			GameManager.instance.m_userID = "Me";
		}
		this.fetchingGlobalList = true;
		this.fetchingWeeklyList = true;
		Dictionary<string, object> postData = new Dictionary<string, object>();
		postData.Add("id", GameManager.instance.m_userID);
		postData.Add("gameId", LeaderBoardManager.gameId);
		postData.Add("count", this.fetchCount);
		if (GameManager.instance.DailyLeaderBoard == 0)
		{
			postData.Add("lbType", new List<string>
			{
				"global",
				"weekly"
			});
		}
		else
		{
			postData.Add("lbType", new List<string>
			{
				"global",
				"daily"
			});
		}
		if (AgeGate.AgeGateManager.IsMinor)
		{
			// Minors send their high score, presumably because their id is the fixed value "Me".
			postData.Add("userScore", (float)DataManager.instance.getHighScore());
		}
		string JSONString = Json.Serialize(postData);
		UnityEngine.Debug.LogError(JSONString);
		byte[] data = System.Text.Encoding.UTF8.GetBytes(JSONString);
		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers.Add("Content-Type", "application/json");
		if (AgeGate.AgeGateManager.IsMinor)
		{
			this.globalResponse = new WWW(LeaderBoardManager.GET_LEADERBOARDS_API_MINORS, data, headers);
		}
		else
		{
			this.globalResponse = new WWW(LeaderBoardManager.GET_LEADERBOARDS_API, data, headers);
		}
		yield return this.globalResponse;
		if (this.globalResponse.error == null)
		{
			UnityEngine.Debug.LogError("Response Successful:" + this.globalResponse.text);
			this.GlobalListFetched = true;
			this.ParseResponse_JSON(this.globalResponse.text, LeaderBoardType.Global);
			if (GameManager.instance.DailyLeaderBoard == 0)
			{
				this.ParseResponse_JSON(this.globalResponse.text, LeaderBoardType.Weekly);
			}
			else
			{
				this.ParseResponse_JSON(this.globalResponse.text, LeaderBoardType.Daily);
			}
		}
		else
		{
			this.fetchingGlobalList = false;
			this.fetchingWeeklyList = false;
			UnityEngine.Debug.LogError("GLOBAL ERROR:" + this.globalResponse.error);
		}
		yield break;
	}

	/// <summary>
	/// Posts the unsubmitted high score as encrypted JSON. On success it calls OnSuccess first and
	/// then resets the unsubmitted score to 0; on failure the score is kept for a later attempt.
	/// </summary>
	public IEnumerator SetFacebookData(Action OnSuccess = null)
	{
		Dictionary<string, object> postData = new Dictionary<string, object>();
		postData.Add("id", GameManager.instance.m_userID);
		postData.Add("gameId", LeaderBoardManager.gameId);
		postData.Add("point", DataManager.instance.GetUnsubmittedHighScore().ToString());
		postData.Add("userDetail", new Dictionary<string, string>
		{
			{
				"name",
				GameManager.instance.m_username
			},
			{
				"pic",
				string.Empty
			},
			{
				"lan",
				"en"
			}
		});
		string JSONString = Json.Serialize(postData);
		string encryptedString = CryptoUtil.EncryptData(JSONString);
		byte[] data = System.Text.Encoding.UTF8.GetBytes(encryptedString);
		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers.Add("Content-Type", "application/json");
		WWW response = new WWW(LeaderBoardManager.SUBMIT_SCORE_API, data, headers);
		yield return response;
		if (response.error == null)
		{
			if (OnSuccess != null)
			{
				OnSuccess();
			}
			DataManager.instance.SetUnsubmittedHighScore(0);
			UnityEngine.Debug.LogError("SETDATA Completed successfully");
		}
		else
		{
			UnityEngine.Debug.LogError("SETDATA ERROR" + response.error);
		}
		yield break;
	}

	/// <summary>
	/// Posts the comma-separated friend ids and checks the "ok" status. It then looks up the
	/// player's own row in the result. If that row lacks a name, it clears the flag and starts the
	/// Graph friends request, which submits a score and calls this coroutine again later. Otherwise
	/// it parses the friends board.
	/// </summary>
	private IEnumerator GetFBFriendsScoreData()
	{
		if (fetchingFriendList)
			yield break;

		fetchingFriendList = true;

		var postData = new Dictionary<string, object>
			{
				{ "id", GameManager.instance.m_userID},
				{ "gameId", gameId },
				{ "friendList", m_friendlist },
				{ "count", fetchCount},
				{ "lbType", new List<string>{"global"}}
			};

		string JSONString = Json.Serialize(postData);
		Debug.LogError(JSONString);
		var data = System.Text.Encoding.UTF8.GetBytes(JSONString);
		var headers = new Dictionary<string, string>();
		headers.Add("Content-Type", "application/json");
		friendsResponse = new WWW(GET_FRIENDS_LEADERBOARDS_API, data, headers);
		yield return friendsResponse;
		if (friendsResponse != null && friendsResponse.error == null)
		{
			Debug.LogError("Response Succeded:" + friendsResponse.text);
			Dictionary<string, object> dict = (Dictionary<string, object>)Json.Deserialize(friendsResponse.text);
			if (dict == null)
			{
				fetchingFriendList = false;
				// The same message is shown for a null body, a non-ok status, an empty result and
				// a network error, and each path clears fetchingFriendList so a retry can start.
				GameManager.instance.ShowToastmsg("Invalid response from server. Cannot fetch FB friends.");
				Debug.LogError("Null Dictionary recieved");
				yield break;
			}
			string status = dict["status"] as string;
			if (status == "ok")
			{
				Debug.LogError("Facebook --------- isValid");
				Dictionary<string, object> leaderboardData = (Dictionary<string, object>)dict["result"];
				if (leaderboardData == null || leaderboardData.Count == 0)
				{
					fetchingFriendList = false;
					GameManager.instance.ShowToastmsg("Invalid response from server. Cannot fetch FB friends.");
					yield break;
				}
				bool _profileDataCached = true;
				List<object> leaderBoardObject = (List<object>)leaderboardData["global"];
				for (int i = 0; i < leaderBoardObject.Count; i++)
				{
					Dictionary<string, object> row = leaderBoardObject[i] as Dictionary<string, object>;
					if (gameManager.m_userID.Equals(row["id"].ToString()))
					{
						Dictionary<string, object> userDetail = (Dictionary<string, object>)row["userDetail"];
						if (userDetail == null || string.IsNullOrEmpty(userDetail["name"].ToString()))
						{
							_profileDataCached = false;
							if (FacebookSDKManager.Instance.IsSessionValid())
							{
								StartCoroutine(GetFacebookFriendsData());
							}
						}
						break;
					}
				}
				if (_profileDataCached)
					ParseResponse_JSON(friendsResponse.text, LeaderBoardType.Friends);
				else
					fetchingFriendList = false;
				Debug.LogError("##Faceboook result");
				// The rewards prompt runs on any ok status, whether or not the board was parsed.
				if (StorePanel.instance != null && !StorePanel.instance.IsFBClaimed())
				{
					GUIManager.instance.ShowFaceBookRewards();
				}
			}
			else
			{
				fetchingFriendList = false;
				Debug.LogError(friendsResponse.error);
				GameManager.instance.ShowToastmsg("Invalid response from server. Cannot fetch FB friends.");
				yield break;
			}
		}
		else
		{
			fetchingFriendList = false;
			Debug.LogError(friendsResponse.error);
			GameManager.instance.ShowToastmsg("Invalid response from server. Cannot fetch FB friends.");
			yield break;
		}
	}

	/// <summary>
	/// Subscribes before issuing the Graph call so the callback cannot be missed.
	/// </summary>
	public IEnumerator GetFacebookFriendsData()
	{
		FacebookSDKManager.OnGraphApiSucceded += HandleGraphrequest;
		FacebookSDKManager.Instance.GraphAPI("/me/friends", HttpMethod.GET, null);
		yield return 0;
	}

	// Callback Object
	private void HandleGraphrequest(IResult result)
	{
		m_friendlist = string.Empty;
		// Unsubscribes first, so each subscription handles exactly one Graph result.
		FacebookSDKManager.OnGraphApiSucceded -= HandleGraphrequest;
		var dict = Facebook.MiniJSON.Json.Deserialize(result.RawResult) as Dictionary<string, object>;
		var friends = (List<object>)dict["data"];
		for (int i = 0; i < friends.Count; i++)
		{
			var friendId = ((Dictionary<string, object>)friends[i])["id"].ToString();
			// Builds "id1,id2,id3" with no trailing comma; an empty data list leaves m_friendlist
			// empty.
			if (i != (friends.Count - 1))
			{
				m_friendlist = m_friendlist + friendId + ",";
			}
			else
			{
				m_friendlist += friendId;
			}
		}
		// Submits the score first, then fetches friend scores only if the submit succeeds.
		StartCoroutine(SetFacebookData(() => { StartCoroutine(GetFBFriendsScoreData()); }));
	}

	/// <summary>
	/// Clears all flags so new fetches can start. It also disposes pending requests and stops every
	/// coroutine on this component, including picture downloads, so partly filled lists are left as
	/// they are.
	/// </summary>
	public void ResetFetching()
	{
		fetchingGlobalList = false;
		fetchingWeeklyList = false;
		fetchingFriendList = false;
		if (friendsResponse != null)
			friendsResponse.Dispose();
		if (globalResponse != null)
			globalResponse.Dispose();
		StopAllCoroutines();
	}
}
