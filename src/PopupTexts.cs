/*
 * Holds inspector-set English and Arabic texts for popups, with one getter per message. Each
 * getter returns the English text unless the current language's enum name is "Arabic"; in that
 * case it returns the Arabic text shaped by ArabicFixer.Fix, or by Fix3dTextCS.Arabic for
 * MissionCompleted and FinishedText. Callers reach the component through the static instance,
 * which exists only after Awake has run.
 */
using UnityEngine;
using ArabicSupport;

public class PopupTexts: MonoBehaviour {

	
	/// <summary>
	/// Null until Awake runs; if several components exist, the last one to wake wins.
	/// </summary>
	public static PopupTexts instance;
	
	/// <summary>
	/// Each message is an English/Arabic pair; the Arabic suffix is spelled out here but shortened
	/// to _Arb for the rest.
	/// </summary>
	public string RenreliaCustomer_Eng;
	public string RenreliaCustomer_Arabic;
	
	public string PurchaseSuccessfull_Eng;
	public string PurchaseSuccessfull_Arb;
	
	public string PurchaseFailed_Eng;
	public string PurchaseFailed_Arb;
	
	public string Store_Offline_Eng;
	public string Store_Offline_Arb;
	
	public string Store_Select_Eng;
	public string Store_Select_Arb;
	
	public string Store_Selected_Eng;
	public string Store_Selected_Arb;
	
	public string MissionCompleted_Eng;
	public string MissionCompleted_Arb;
	
	public string InvalidNumber_Eng;
	public string InvalidNumber_Arb;
	
	public string Level_Eng;
	public string Level_Arb;
	
	public string LowScore_Eng;
	public string LowScore_Arb;
	
	public string MidScore_Eng;
	public string MidScore_Arb;
	
	public string HighScore_Eng;
	public string HighScore_Arb;
	
	public string ProcessText_Eng;
	public string ProcessText_Arb;
	
	public string EnterHere_Eng;
	public string EnterHere_Arb;
	
	public string ValidNumber_Eng;
	public string ValidNumber_Arb;
	
	public string LapCompleteText_Eng;
	public string LapCompleteText_Arb;
	
	public string Finished_Eng;
	public string Finished_Arb;
	
	public string youhave_Eng;
	public string youhave_Arb;
	
	public string NoVideo_Eng;
	public string NoVideo_Arb;

	void Awake () {

		instance = this;
	}

	/// <summary>
	/// Reads the language on every call and caches nothing, so a language switch takes effect on
	/// the next call.
	/// </summary>
	public string RenreliaCustomer ()
	{
		string tRetString;
		string m_Language = ((LanguageSelectionType)DataManager.instance.getLanguage ()).ToString ();
                
		// Any language other than Arabic, including unknown values, gets the English text.
		if (m_Language != "Arabic")
			tRetString = RenreliaCustomer_Eng;
		else
			tRetString = ArabicFixer.Fix (RenreliaCustomer_Arabic, false, false);
		
		return tRetString;
	}
	public string PurchaseSuccessfull ()
	{
		string tRetString;
		string m_Language = ((LanguageSelectionType)DataManager.instance.getLanguage ()).ToString ();
                
		if (m_Language != "Arabic")
			tRetString = PurchaseSuccessfull_Eng;
		else
			tRetString = ArabicFixer.Fix (PurchaseSuccessfull_Arb, false, false);
		
		return tRetString;
	}
	
	public string PurchaseFailed ()
	{
		string tRetString;
		string m_Language = ((LanguageSelectionType)DataManager.instance.getLanguage ()).ToString ();
                
		if (m_Language != "Arabic")
			tRetString = PurchaseFailed_Eng;
		else
			tRetString = ArabicFixer.Fix (PurchaseFailed_Arb, false, false);
		
		return tRetString;
	}
	
	public string Store_Offline ()
	{
		string tRetString;
		string m_Language = ((LanguageSelectionType)DataManager.instance.getLanguage ()).ToString ();
                
		if (m_Language != "Arabic")
			tRetString = Store_Offline_Eng;
		else
			tRetString = ArabicFixer.Fix (Store_Offline_Arb, false, false);
		
		return tRetString;
	}

	/// <summary>
	/// Returns the NoVideo pair, so the method name and field names differ.
	/// </summary>
	public string NoVideoAvailable ()
	{
		string tRetString;
		string m_Language = ((LanguageSelectionType)DataManager.instance.getLanguage ()).ToString ();
		if (m_Language != "Arabic")
			tRetString = NoVideo_Eng;
		else
			tRetString = ArabicFixer.Fix (NoVideo_Arb, false, false);
		
		return tRetString;
	}

	public string Store_Select ()
	{
		string tRetString;
		string m_Language = ((LanguageSelectionType)DataManager.instance.getLanguage ()).ToString ();
                
		if (m_Language != "Arabic")
			tRetString = Store_Select_Eng;
		else
			tRetString = ArabicFixer.Fix (Store_Select_Arb, false, false);
		
		return tRetString;
	}
	public string Store_Selected ()
	{
		string tRetString;
		string m_Language = ((LanguageSelectionType)DataManager.instance.getLanguage ()).ToString ();
                
		if (m_Language != "Arabic")
			tRetString = Store_Selected_Eng;
		else
			tRetString = ArabicFixer.Fix (Store_Selected_Arb, false, false);
		
		return tRetString;
	}
	
	/// <summary>
	/// Uses Fix3dTextCS.Arabic with a null second argument instead of ArabicFixer, unlike most
	/// getters.
	/// </summary>
	public string MissionCompleted ()
	{
		string tRetString;
		string m_Language = ((LanguageSelectionType)DataManager.instance.getLanguage ()).ToString ();
                
		if (m_Language != "Arabic")
			tRetString = MissionCompleted_Eng;
		else
			tRetString = (Fix3dTextCS.Arabic (MissionCompleted_Arb, null));
		
		return tRetString;
	}
	
	public string InvalidNumber ()
	{
		string tRetString;
		string m_Language = ((LanguageSelectionType)DataManager.instance.getLanguage ()).ToString ();
                
		if (m_Language != "Arabic")
			tRetString = InvalidNumber_Eng;
		else
			tRetString = ArabicFixer.Fix (InvalidNumber_Arb, false, false);
		
		return tRetString;
	}
	
	/// <summary>
	/// Returns the Level pair despite the LevelNum name.
	/// </summary>
	public string LevelNum ()
	{
		string tRetString;
		string m_Language = ((LanguageSelectionType)DataManager.instance.getLanguage ()).ToString ();
                
		if (m_Language != "Arabic")
			tRetString = Level_Eng;
		else
			tRetString = ArabicFixer.Fix (Level_Arb, false, false);
		
		return tRetString;
	}
	
	public string LowScore ()
	{
		string tRetString;
		string m_Language = ((LanguageSelectionType)DataManager.instance.getLanguage ()).ToString ();
                
		if (m_Language != "Arabic")
			tRetString = LowScore_Eng;
		else
			tRetString = ArabicFixer.Fix (LowScore_Arb, false, false);
		
		return tRetString;
	}
	
	public string MidScore ()
	{
		string tRetString;
		string m_Language = ((LanguageSelectionType)DataManager.instance.getLanguage ()).ToString ();
                
		if (m_Language != "Arabic")
			tRetString = MidScore_Eng;
		else
			tRetString = ArabicFixer.Fix (MidScore_Arb, false, false);
		
		return tRetString;
	}
	
	public string HighScore ()
	{
		string tRetString;
		string m_Language = ((LanguageSelectionType)DataManager.instance.getLanguage ()).ToString ();
                
		if (m_Language != "Arabic")
			tRetString = HighScore_Eng;
		else
			tRetString = ArabicFixer.Fix (HighScore_Arb, false, false);
		
		return tRetString;
	}
	
	public string ProcessText ()
	{
		string tRetString;
		string m_Language = ((LanguageSelectionType)DataManager.instance.getLanguage ()).ToString ();
                
		if (m_Language != "Arabic")
			tRetString = ProcessText_Eng;
		else
			tRetString = ArabicFixer.Fix (ProcessText_Arb, false, false);
		
		return tRetString;
	}
	
	public string EnterHere ()
	{
		string tRetString;
		string m_Language = ((LanguageSelectionType)DataManager.instance.getLanguage ()).ToString ();
                
		if (m_Language != "Arabic")
			tRetString = EnterHere_Eng;
		else
			tRetString = ArabicFixer.Fix (EnterHere_Arb, false, false);
		
		return tRetString;
	}
	
	public string ValidNumber ()
	{
		string tRetString;
		string m_Language = ((LanguageSelectionType)DataManager.instance.getLanguage ()).ToString ();
                
		if (m_Language != "Arabic")
			tRetString = ValidNumber_Eng;
		else
			tRetString = ArabicFixer.Fix (ValidNumber_Arb, false, false);
		
		return tRetString;
	}
	/// <summary>
	/// Returns the LapCompleteText pair.
	/// </summary>
	public string LapCompleteNotificationText ()
	{
		string tRetString;
		string m_Language = ((LanguageSelectionType)DataManager.instance.getLanguage ()).ToString ();
                
		if (m_Language != "Arabic")
			tRetString = LapCompleteText_Eng;
		else
			tRetString = ArabicFixer.Fix (LapCompleteText_Arb, false, false);
		
		return tRetString;
	}
	
	/// <summary>
	/// Like MissionCompleted, uses Fix3dTextCS.Arabic rather than ArabicFixer.
	/// </summary>
	public string FinishedText ()
	{
		string tRetString;
		string m_Language = ((LanguageSelectionType)DataManager.instance.getLanguage ()).ToString ();
                
		if (m_Language != "Arabic")
			tRetString = Finished_Eng;
		else
			tRetString = (Fix3dTextCS.Arabic (Finished_Arb, null));
		
		return tRetString;
	}
	
	/// <summary>
	/// Returns the youhave pair, whose lowercase field names differ from the method name.
	/// </summary>
	public string YouhaveText ()
	{
		string tRetString;
		string m_Language = ((LanguageSelectionType)DataManager.instance.getLanguage ()).ToString ();
                
		if (m_Language != "Arabic")
			tRetString = youhave_Eng;
		else
			tRetString =( ArabicFixer.Fix (youhave_Arb, false, false));
		
		return tRetString;
	}
}
