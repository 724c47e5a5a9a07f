/*
 * Holds one power-up's id, name, goal, description, cost, drop and count, each set or read through
 * its own method; count is exposed as current status.
 */
using UnityEngine;
[System.Serializable]
public class PowerUpData  {

	
		
	string id;
	string name;
	int goal;
	string description;
	int cost;
	float drop;
	int count;
	
	
	public PowerUpData ()
	{
	}
	
	public void setProductName (string pname)
	{
		// The name is stored uppercased, so getProductName returns uppercase text; a null pname
		// throws here.
		name = pname.ToUpper ();
		
	}
	
	public void setGoal(int pgoal)
	{
		goal=pgoal;
	}
	
	public void setProductID (string productId)
	{
		
		this.id = productId;
	
	}
	
	public void setProductDescription (string desc)
	{
		
		this.description = desc;
		
	}
	
	public void setCost (int pcoins)
	{
		
		this.cost = pcoins;
	
	}

	public void setDrop (float pdrop)
	{
		
		this.drop = pdrop;
		
	}

	public float getDrop ()
	{
		return this.drop;

	}
	
	
	public string getDescription ()
	{
		return this.description;
	}	
	
	public string getProductName ()
	{
		return this.name;
	}
	
	public int getCost ()
	{
		return this.cost;
	}

	/// <summary>
	/// Returns the count field set by setCurrentStatus.
	/// </summary>
	public int getCurrentStatus ()
	{
		return this.count;
	}
	
	public void setCurrentStatus (int status)
	{
		
		this.count = status;
	
	}
	
	public int getGoal ()
	{
		return goal;
	}
}
