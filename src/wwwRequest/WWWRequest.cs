/*
 * Sends form POSTs with Unity's WWW and handles each reply in a coroutine on this object. POST
 * hands successful text to SocialManager.ParseUserInfo_LB, POST_Friends hands it to
 * GUIManager.AccessFriendsData, and POST_DailyChallenge only logs the result. Each method returns
 * the WWW immediately, before the request finishes, so callers can also yield on it or poll it
 * themselves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace wwwRequest
{
	public class WWWRequest : MonoBehaviour
	{
	
		public static string carrierNameGot = string.Empty;
		public static bool isCarrierNameRead ;	
		public CARRIER_TYPE carrierType = CARRIER_TYPE.NONE;
		
		public string SHORT_CODE_1 = string.Empty;
		public string SHORT_CODE_2 = string.Empty;
		public string SHORT_CODE_3 = string.Empty;
		
		public UILabel Popup_Desc;
		
		void Awake()
		{
		 	// Keeps this object and its running reply coroutines alive across scene loads.
		 	DontDestroyOnLoad(this);
		}
		
		
		public WWW POST_DailyChallenge(string url, Dictionary<string,string> post)
		{
			WWWForm form = new WWWForm();
			
			// Each dictionary entry becomes one form field.
			foreach(KeyValuePair<string,string> post_arg in post)
			{
			    form.AddField(post_arg.Key, post_arg.Value);
			}
		 
			WWW www = new WWW(url, form);
				
			StartCoroutine(WaitForRequest_DailyChallenge(www));
		 
			return www;
		}
		
		private IEnumerator WaitForRequest_DailyChallenge(WWW www)
		{
		  // Resumes once the download completes or fails; the error is null on success.
		  yield return www;
		
		  // check for errors
		  if (www.error == null)
		  { 
		  		Debug.Log("WWW Ok!: " + www.text);
		  }
		  else {
		    	Debug.Log("WWW Error: "+ www.error);
		  }    
		 }
 
		 public WWW POST(string url, Dictionary<string,string> post,string shortCode = null)
		 {
			WWWForm form = new WWWForm();
			
			foreach(KeyValuePair<string,string> post_arg in post)
			{
			    form.AddField(post_arg.Key, post_arg.Value);
			}
		 
			WWW www = new WWW(url, form);
				
			StartCoroutine(WaitForRequest(www,shortCode));
			
		 	// isDone is normally false here because the request has only just started.
		 	Debug.Log("b4 returing www::"+www.isDone);
		     
			return www;
		 }
		 
		 
		public WWW POST_Friends(string url, Dictionary<string,string> post)
		{
			WWWForm form = new WWWForm();
			
			foreach(KeyValuePair<string,string> post_arg in post)
			{
			    form.AddField(post_arg.Key, post_arg.Value);
			}
		 
			WWW www = new WWW(url, form);
				
			StartCoroutine(WaitForRequest_Friends(www));
		 
			return www;
		}
		
		private IEnumerator WaitForRequest_Friends(WWW www)
		{
		  yield return www;
		
		  // check for errors
		  if (www.error == null)
		  { 
		  		// On an error, no handler runs and nothing is logged for the friends request.
		  		GUIManager.instance.AccessFriendsData(www.text);
		  }
		 }
		 
		 
 
		 private IEnumerator WaitForRequest(WWW www, string shortCode = null)
		 {
		  yield return www;
		
		  // check for errors
		  if (www.error == null)
		  {
			// Successful replies from POST are parsed as leaderboard user info.
			SocialManager.instance.ParseUserInfo_LB(www.text);
		  } 
		  else 
		  {
		    Debug.Log("WWW Error: "+ www.error);
		  }    
		 }
	}
}
