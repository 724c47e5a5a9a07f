/*
 * Declares a UnityEvent that also serializes a name string, and a component that only holds
 * references to a character card's labels, sprites, progress bar and objects.
 */
using UnityEngine;

[System.Serializable]
public class SerializaleEvent : UnityEngine.Events.UnityEvent
{
	public string name;
}

public class CharactersUI : MonoBehaviour 
{
	public UILabel displayName;
	public UILabel description;
	public UISprite selected;
	public UISprite locked;
	public UISprite background;
	public UISprite greyedImage;
	public UIProgressBar progress;
	public UILabel progressLabel;
	public UISprite image, powerupImage;
	public UILabel powerupDesc;
	public GameObject notification;
	public GameObject characterProfileHolder;
	public GameObject comingSoonPatch;
	public GameObject gridObject;
}
