/*
 * Scrolls the renderer's main texture offset by scrollDir per second each frame, wrapping each
 * axis.
 */
using UnityEngine;

public class ScrollTexture : MonoBehaviour {
	public bool smoothTrans;
	public Vector2 scrollDir;
	public float snapTime=1f;
	private float tempTime=1f;
	public Vector2 offsetvector=new Vector2();
	void Start () {
		tempTime=Time.time;
	}
	void Update () {
		if(Time.timeScale==0)return;
		GetComponent<Renderer>().material.mainTextureOffset+=scrollDir*Time.deltaTime;
		// C# % keeps the sign, so 1.3 wraps to 0.3 and -1.3 to -0.3.
		offsetvector.x=GetComponent<Renderer>().material.mainTextureOffset.x%1;
		offsetvector.y=GetComponent<Renderer>().material.mainTextureOffset.y%1;
		GetComponent<Renderer>().material.mainTextureOffset=offsetvector;
	}
}
