/*
 * Loads game-design XML text and copies each record into manager singletons by position.
 * ReadMissionXML fills MissionManager.instance.missions and ReadLevelUpXML fills
 * LevelUpManager.instance.gameLevels. The i-th matching element always writes slot i, so each
 * target array must already exist and be at least as long as the element count. Mission text is
 * chosen by the language from DataManager. When the device has network reachability, text from
 * ZalreLia.PluginsManager.GetFileData replaces the bundled asset if that text is non-empty.
 */
using UnityEngine;
using System;
using System.Xml;

public class MissionXMLReader  {

	public MissionXMLReader ()
	{
	
	}
	
	/// <summary>
	/// The switch only picks the Resources name; any language other than English or Arabic falls
	/// back to the English file.
	/// </summary>
	public static void ReadMissionXML ()
	{
		string kPath ;
		TextAsset kTASave;
		// The language value is cast to LanguageSelectionType and compared by its enum name
		// string, here and again below.
		LanguageSelectionType m_Language = ((LanguageSelectionType)DataManager.instance.getLanguage ());
		switch (m_Language.ToString())
		{
				case "English":
				kPath= "GD_Missions";
				kTASave = Resources.Load(kPath, typeof(TextAsset)) as TextAsset;
				break;
				
				case "Arabic":
				kPath= "GD_Missions_Arabic";
				kTASave = Resources.Load(kPath, typeof(TextAsset)) as TextAsset;
				break;
				
				default:
				kPath= "GD_Missions";
				kTASave = Resources.Load(kPath, typeof(TextAsset)) as TextAsset;
				break;
		
		
		}
		XmlDocument kXmlDoc = new XmlDocument ();
		// The bundled asset is read before any download is tried, so it must exist even when
		// downloaded text will replace it.
		string xmlString = kTASave.text;
		
		
		string FullText = null;
		// A download is attempted only for English or Arabic, so other languages keep FullText
		// null and use the bundled text.
		if (Application.internetReachability != NetworkReachability.NotReachable) 
		{
			if(m_Language.ToString()=="English")
			{
				FullText = ZalreLia.PluginsManager.GetFileData("GD_Missions.txt");
			}
			else if(m_Language.ToString()=="Arabic")
			{
				FullText = ZalreLia.PluginsManager.GetFileData("GD_Missions_Arabic.txt");
			}
		}
		
		// A null or empty download leaves the bundled text in place.
		if(FullText != null && FullText != string.Empty)
		{
			xmlString= FullText;
		}

		kXmlDoc.LoadXml(xmlString);
		// GetElementsByTagName matches Mission elements at any depth, in document order, and that
		// order sets the slot index.
		XmlNodeList _XmlNodeGameMissionList = kXmlDoc.GetElementsByTagName("Mission");
		
		for (int i=0; i<_XmlNodeGameMissionList.Count; i++)
		{
			//create a new one
			if(MissionManager.instance.missions[i]==null)
			{
				MissionManager.instance.missions[i]= new Mission ();
			}
			XmlNode missionNode = _XmlNodeGameMissionList[i];
			
			XmlNode kNodeMissionType = missionNode.SelectSingleNode ("MissionType");
			// SelectSingleNode returns null for an absent child, so every child element read below
			// is required. int.Parse throws on non-numeric text, as it also does for SkipCost.
			MissionManager.instance.missions[i].SetMissionType (int.Parse(kNodeMissionType.InnerText));
			
			XmlNode kNodeMissionName = missionNode.SelectSingleNode ("MissionName");
			// Names are stored uppercased, while Diff, Star, descriptions and Goal are passed on
			// as raw strings.
			MissionManager.instance.missions[i].SetName (kNodeMissionName.InnerText.ToUpper());
			
			XmlNode kNodeMissinID = missionNode.SelectSingleNode ("UniqueId");
			MissionManager.instance.missions[i].SetId (kNodeMissinID.InnerText);
			
			XmlNode kNodeDifficulty = missionNode.SelectSingleNode ("Diff");
			MissionManager.instance.missions[i].SetDifficulty (kNodeDifficulty.InnerText);
			
			XmlNode kNodeNunStars = missionNode.SelectSingleNode ("Star");
			MissionManager.instance.missions[i].SetNumOfStars (kNodeNunStars.InnerText);
		
			XmlNode kNodeMissionDes = missionNode.SelectSingleNode ("MissionDes");
			MissionManager.instance.missions[i].SetMissionDescription (kNodeMissionDes.InnerText);
			
			XmlNode kNodeConcatDes = missionNode.SelectSingleNode ("ConcatDes");
			MissionManager.instance.missions[i].SetMissionConcatDescription (kNodeConcatDes.InnerText);
					
			XmlNode kNodeMissionGoal = missionNode.SelectSingleNode ("Goal");
			MissionManager.instance.missions[i].SetMissionGoal (kNodeMissionGoal.InnerText);
			
			XmlNode kNodeSkipCost = missionNode.SelectSingleNode ("SkipCost");
			MissionManager.instance.missions[i].SetMissionSkipCost (int.Parse(kNodeSkipCost.InnerText));
			
			// The base icon is a fixed value and is never read from the XML.
			MissionManager.instance.missions[i].SetIconBaseImage ("Indian-patch");
			
			XmlNode kIconImage = missionNode.SelectSingleNode ("Icon");
			MissionManager.instance.missions[i].SetIconImage (kIconImage.InnerText);

			
			
		}
		
	}

	/// <summary>
	/// Always reads the single bundled GD_LevelUp asset, with no language choice and no download.
	/// </summary>
	public static void ReadLevelUpXML ()
	{
			string kPath= "GD_LevelUp";
			TextAsset kTASave = Resources.Load(kPath, typeof(TextAsset)) as TextAsset;
		XmlDocument kXmlDoc = new XmlDocument ();
		kXmlDoc.LoadXml(kTASave.text);
		XmlNodeList levelUpNodes = kXmlDoc.GetElementsByTagName("LevelUp");
		
		for (int i=0; i<levelUpNodes.Count; i++)
		{
			// Unlike missions, every slot is replaced with a fresh LevelUp on each read.
			LevelUpManager.instance.gameLevels[i]= new LevelUp ();
			XmlNode levelNode = levelUpNodes[i];
			
			XmlNode kNodeStarsRequired = levelNode.SelectSingleNode ("StarsRequired");
			LevelUpManager.instance.gameLevels[i].SetNumberOfStars (int.Parse(kNodeStarsRequired.InnerText));
			
			XmlNode kNodeBonusCoins = levelNode.SelectSingleNode ("BonusCoins");
			LevelUpManager.instance.gameLevels[i].SetBonusCoins (int.Parse(kNodeBonusCoins.InnerText));
			
			
		}	
		
		
	}
}
