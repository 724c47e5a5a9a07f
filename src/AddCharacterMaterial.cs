/*
 * On start, hands the selected character index from DataManager to SetCharacterMaterial; the
 * three-slot material array is set in the inspector.
 */
using UnityEngine;

public class AddCharacterMaterial : MonoBehaviour
{
    public static Texture SelectedCharacter;
    public Material []CharacterMaterial=new Material[3];

	void Start () 
	{
        SetCharacterMaterial(DataManager.instance.getSelectedCharacter());
	}
	
	void Update ()
    {
	}

    public void SetCharacterMaterial(int num)
    {
    }

    
}
