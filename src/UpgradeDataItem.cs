/*
 * Holds one upgradeable product's display text and its per-level cost and duration tables. Its
 * current level is read from and written to DataManager, keyed by the product id. Levels run from
 * 0 to UPGRADE_LEVELS - 1. incrementUpgradeLevel stores the raised level in DataManager but leaves
 * the cached currentUpgradeLevel as it was, so SetCurrentUpgradeLevel or getUpgradelevel must run
 * afterwards to refresh it.
 */
using UnityEngine;

public class UpgradeDataItem{
	
	private string id;
	private string name;
	private string description;
	private string[] cost;
	private int[] duration;
	public static int UPGRADE_LEVELS = 6;
	private int currentUpgradeLevel;
	
	
	public UpgradeDataItem(){
		cost = new string[UPGRADE_LEVELS];
		duration = new int[UPGRADE_LEVELS];
		// This runs before setProductID, so id is still null at this read; SetCurrentUpgradeLevel
		// and getUpgradelevel re-read the level by the real id.
		currentUpgradeLevel = DataManager.instance.GetUpgradeLevel(id);
	}
	
	public void setProductName(string pname){
		name = pname.ToUpper();
	}
	
	public void SetCurrentUpgradeLevel()
	{
		currentUpgradeLevel = DataManager.instance.GetUpgradeLevel(id);
	}
	
	public void setProductID(string productId){
		id = productId;
	}
	
	public void setProductDescription(string desc){
		description = desc;
	}
	
	
	public void setCost(int index , string pprice){
		cost[index] = pprice;
	}
	
	public void setDuration(int index , int pduration){
		duration[index] = pduration;
	}

	public string getCost(){
		// Returns the price of the next level: with 6 levels, level 3 returns cost[4], while level
		// 5 returns "-1" as the maxed-out marker.
		if (currentUpgradeLevel < UPGRADE_LEVELS - 1)
		{
			return cost[currentUpgradeLevel+1];
		}
		else
		{
			return "-1";
		}
	}
	
	public string getCost(int index){
		return cost[index];
	}
	
	public string getDescription(){
		return description;
	}
	
	public string getProductName(){
		return name;
	}
	
	public int getDuration(){
		if(currentUpgradeLevel < UPGRADE_LEVELS){
			return duration[currentUpgradeLevel];
		}
		else {
			return 0;
		}
	}
 
	public int GetDuration(int i){
		return duration[i];
	}
	
	public void incrementUpgradeLevel(){
		int currentLevel = DataManager.instance.GetUpgradeLevel(id);
		
		// With 6 levels this caps at 5, and at the top level the call does nothing.
		if(currentLevel < UPGRADE_LEVELS -1 ){
			DataManager.instance.SetUpgradeLevel(id,++currentLevel);
		}
	}
	
	public int getUpgradelevel(){
		return currentUpgradeLevel = DataManager.instance.GetUpgradeLevel(id);
	}
}
