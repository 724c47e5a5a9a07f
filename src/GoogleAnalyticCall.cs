using UnityEngine;

/// <summary>
/// Every callback here is empty, so attaching this component does no work.
/// </summary>
public class GoogleAnalyticCall : MonoBehaviour
{
  
     void Start () 
     {
	     
     }
	
	// Update is called once per frame
	void Update () 
    {
	
	}

  

    void OnEnable ()
    {
       
    }
}
