/*
 * Serializable data record that pairs a name with an Animator and a linked prefab, so each entry
 * can be edited in the Unity Inspector.
 */
using UnityEngine;

[System.Serializable]
public class FlyFollowerProfile
{
	public string name;
	public Animator animator;
	public GameObject linkedPrefab;
}
