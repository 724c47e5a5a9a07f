/*
 * Builds the weekly challenge player rows under this object, instantiating one Achievement prefab
 * per player from the parallel FacebookUserData _WC arrays. It then copies profile pictures from
 * SocialManager into the rows. Rows are kept by index in the static players_Dic so that
 * WeeklyChallengeTabEventListener can destroy them. The names, scores, ranks and pictures must
 * each hold at least playersCount_WC entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WeeklyChallengePlayersList : MonoBehaviour {

	public static WeeklyChallengePlayersList instance = null;
		
		public static int PlayersCount;
		public GameObject[] Achievements;
		public GameObject Achievement;

		public GameObject NameLabel;
		public GameObject SerielNumberLabel;
		public GameObject Score;
		
		public static Dictionary<int,GameObject> players_Dic= new Dictionary<int,GameObject>();
		 
	 
	void Awake()
	{
		instance = this;
	}
	 
		public void ShowPlayersList()
		 {
			
			PlayersCount = FacebookUserData.playersCount_WC;
			Achievements = new GameObject[PlayersCount];
			// Rows from an earlier call are destroyed first so repeated calls do not stack
			// duplicate rows; Unity carries out Destroy at the end of the frame.
			foreach (GameObject shown in players_Dic.Values)
				Destroy(shown);
			players_Dic.Clear();
			
			for( int i=0; i< PlayersCount ; i++)
			{
				Achievements[i] = GameObject.Instantiate(Achievement) as GameObject;
				Achievements[i].transform.parent = gameObject.transform;
				Achievements[i].transform.localScale = transform.localScale;
				// Rows stack downward 300 units apart: row 0 sits at y 0 and row 2 at y -600.
				Achievements[i].transform.localPosition = new Vector3(0,-i*300,0);
				///nameLabel
				Achievements[i].gameObject.transform.Find("FriendName").GetComponent<UILabel>().text = FacebookUserData.playerName_WC[i].NoLang();
				Achievements[i].gameObject.transform.Find("Score").GetComponent<UILabel>().text = FacebookUserData.playerScore_WC[i].ToString();
				Achievements[i].gameObject.transform.Find("Serial Number").GetComponent<UILabel>().text = FacebookUserData.playerRank_WC[i].ToString();
				// Keys run from 0 to PlayersCount - 1, which lets Destroydata in the tab listener
				// walk them by index.
				players_Dic.Add(i,Achievements[i]);
				
			}
			
			 					
			StopCoroutine(AssignProfilePics());
			StartCoroutine(AssignProfilePics());
			
			 
		}
		
		
		
		void  OnEnable () 
		{
		 
		}
		
		
		/// <summary>
		/// All pictures are assigned in the first step; the single yield only ends the coroutine.
		/// </summary>
		IEnumerator AssignProfilePics()
		{
			for( int i=0; i< Achievements.Length ; i++)
			{
			 	Achievements[i].gameObject.transform.Find("Texture").GetComponent<UITexture>().mainTexture = SocialManager.instance.playersProfilePics_WC[i];
			}

			yield return null;
		}
}
