/*
 * Holds three persisted selections, caching each in a backing field and writing through to
 * PlayerPrefs. Awake registers the static instance, then runs plugin reading, selection loading,
 * level loading and status loading in that order.
 */
using UnityEngine;

public class SpecialPowerUpManager : MonoBehaviour {

	public SpecialPowerUpData specialPowerUpData;

	public static SpecialPowerUpManager instance;

	public int activeHoverBoard
	{
		get 
		{
			// -1 means not yet read, so the first get loads the stored value, defaulting to 0.
			if(_activeHoverBoard==-1)
			{
				_activeHoverBoard = PlayerPrefs.GetInt("activeHoverBoard",0);
			}

			return _activeHoverBoard;
		}

		set 
		{
			_activeHoverBoard = value ;
			PlayerPrefs.SetInt("activeHoverBoard",value);
		}
	}
	public int activeHeadStart
	{
		get 
		{
			if(_activeHeadStart==-1)
			{
				_activeHeadStart = PlayerPrefs.GetInt("activeHeadStart",0);
			}
			
			return _activeHeadStart;
		}
		
		set 
		{
			_activeHeadStart = value ;
			PlayerPrefs.SetInt("activeHeadStart",value);
		}
	}
	public int activeMegaHeadStart
	{
		get 
		{
			if(_activeMegaHeadStart==-1)
			{
				_activeMegaHeadStart = PlayerPrefs.GetInt("activeMegaHeadStart",0);
			}
			
			return _activeMegaHeadStart;
		}
		
		set 
		{
			_activeMegaHeadStart = value ;
			PlayerPrefs.SetInt("activeMegaHeadStart",value);
		}
	}

	public int _activeHoverBoard = -1;
	public int _activeHeadStart = -1;
	public int _activeMegaHeadStart = -1;
	
	void Awake()
	{
		instance = this;
		specialPowerUpData.ReadDataFromPlugin();
		LoadAllSelections();
		specialPowerUpData.LoadAllCurrentLevels();
		specialPowerUpData.LoadAllStatus();
	}
	
	public void SaveAllSelections()
	{
		// Writes the backing fields directly, so a field still at -1 is stored as -1.
		PlayerPrefs.SetInt("activeHoverBoard",_activeHoverBoard);
		PlayerPrefs.SetInt("activeHeadStart",_activeHeadStart);
		PlayerPrefs.SetInt("activeMegaHeadStart",_activeMegaHeadStart);
	}
	public void LoadAllSelections()
	{
		// Each setter also writes the value back to PlayerPrefs; a missing key gives 0.
		activeHoverBoard = PlayerPrefs.GetInt("activeHoverBoard");
		activeHeadStart = PlayerPrefs.GetInt("activeHeadStart");
		activeMegaHeadStart = PlayerPrefs.GetInt("activeMegaHeadStart");
	}
	
}
