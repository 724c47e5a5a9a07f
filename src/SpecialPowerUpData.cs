using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The shop's tabs, in the order of its select buttons
public enum SelectableType
{
    hoverBoard,
    headStart,
    megaHeadStart,
    characters
}

public enum SpecialPowerUpSelectionStates
{
    locked,
    unLocked
}

[Serializable]
public class SpecialPowerUps
{
    public string displayName;
    public string description;
    public SpecialPowerUpSelectionStates status;
    public int currentLevel;
    public int unlockCost;
    public float[] upgradeCost;
}

[Serializable]
public class SpecialPowerUpsData
{
    public SpecialPowerUps[] hoverBoards;
    public SpecialPowerUps[] headStarts;
    public SpecialPowerUps[] megaHeadStarts;
}

/// <summary> The hoverboards, head starts and mega head starts from the CDN file (else its Resources copy), with the player's levels and unlocks </summary>
[CreateAssetMenu(menuName = "Config/SpecialPowerUpData", fileName = "SpecialPowerUpData")]
public class SpecialPowerUpData : ScriptableObject
{
    public SpecialPowerUpsData data;

    public void ReadDataFromPlugin()
    {
        data = SyncManager.ReadDataFromPlugin<SpecialPowerUpsData>("SpecialPowerUpData.txt");
    }

    public void LoadAllCurrentLevels()
    {
        foreach (SpecialPowerUps item in All())
            item.currentLevel = DataManager.instance.GetUpgradeLevel(Id(item));
    }

    public void LoadAllStatus()
    {
        foreach (SpecialPowerUps item in All())
            item.status = (SpecialPowerUpSelectionStates)PlayerPrefs.GetInt(Id(item) + "_Status", (int)item.status);
    }

    public void SaveLevel(SpecialPowerUps item)
    {
        DataManager.instance.SetUpgradeLevel(Id(item), item.currentLevel);
    }

    public void SaveStatus(SpecialPowerUps item)
    {
        PlayerPrefs.SetInt(Id(item) + "_Status", (int)item.status);
    }

    IEnumerable<SpecialPowerUps> All()
    {
        return data.hoverBoards.Concat(data.headStarts).Concat(data.megaHeadStarts);
    }

    string Id(SpecialPowerUps item)
    {
        int i = Array.IndexOf(data.hoverBoards, item);
        if (i >= 0)
            return "hoverBoard_" + i;
        i = Array.IndexOf(data.headStarts, item);
        return i >= 0 ? "headStart_" + i : "megaHeadStart_" + Array.IndexOf(data.megaHeadStarts, item);
    }
}
