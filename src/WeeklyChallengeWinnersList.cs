/*
 * Builds the weekly challenge winner rows under this object, instantiating one Achievement prefab
 * per winner from the parallel FacebookUserData _WC arrays. Each row also gets a week-range label,
 * and profile pictures are then copied in from SocialManager. Rows are kept by index in the static
 * winners_Dic so the tab listener can destroy them. The names, scores, ranks, week values and
 * pictures must each hold at least WinnersCount_WC entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WeeklyChallengeWinnersList : MonoBehaviour {


	public static WeeklyChallengeWinnersList instance = null;
		
		public static int WinnersCount;
		public GameObject[] Achievements;
		public GameObject Achievement;
		
		public static Dictionary<int,GameObject> winners_Dic= new Dictionary<int,GameObject>();
		    
	 
	void Awake()
	{
		instance = this;
	}
	 
		public void ShowWinnersList()
		 {
			 
			WinnersCount = FacebookUserData.WinnersCount_WC;
			Achievements = new GameObject[WinnersCount];
			// Earlier rows are destroyed before rebuilding, so repeated calls do not leave
			// duplicate rows.
			foreach (GameObject shown in winners_Dic.Values)
				Destroy(shown);
			winners_Dic.Clear();
			
			for( int i=0; i< WinnersCount ; i++)
			{
				Achievements[i] = GameObject.Instantiate(Achievement) as GameObject;
				Achievements[i].transform.parent = gameObject.transform;
				Achievements[i].transform.localScale = transform.localScale;
				// Each row sits 300 units below the one before it: row 1 at y -300 and row 3 at y
				// -900.
				Achievements[i].transform.localPosition = new Vector3(0,-i*300,0);
				///nameLabel
				Achievements[i].gameObject.transform.Find("FriendName").GetComponent<UILabel>().text = FacebookUserData.winnerName_WC[i].NoLang();
				Achievements[i].gameObject.transform.Find("Score").GetComponent<UILabel>().text = FacebookUserData.winnerScore_WC[i].ToString();
				Achievements[i].gameObject.transform.Find("Serial Number").GetComponent<UILabel>().text = FacebookUserData.winnerRank_WC[i].ToString();
				// Joins the start and end week with " - ", so start 3 and end 4 show as "3 - 4".
				Achievements[i].gameObject.transform.Find("Week").GetComponent<UILabel>().text = FacebookUserData.winnerStartWeek_WC[i] + " - " + FacebookUserData.winnerEndWeek_WC[i];
				winners_Dic.Add(i,Achievements[i]);
			}
			
			StopCoroutine(AssignProfilePics());
			StartCoroutine(AssignProfilePics());
		}
		
		
		
		void  OnEnable () 
		{
		
		}
		
		/// <summary>
		/// All pictures are set in the first step, and the lone yield just finishes the coroutine.
		/// </summary>
		IEnumerator AssignProfilePics()
		{
			for( int i=0; i< Achievements.Length ; i++)
			{
			 	Achievements[i].gameObject.transform.Find("Texture").GetComponent<UITexture>().mainTexture = SocialManager.instance.winnersProfilePics_WC[i];
			}

			yield return null;
		}
}
