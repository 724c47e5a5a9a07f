/*
 * Three shapes of one platform layout: a ScriptableObject asset, a serializable plain class that
 * adds a name, and a wrapper holding an array of those. The obstacles and coinGroups lists hold
 * prefab indices that pair by index with their matching position lists.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "PlatformData",menuName = "LevelDesign/PlatformData", order = 0)]
public class PlatformSOData : ScriptableObject
{
    /// <summary>
    /// Default of 1 is an index into the platform prefab list.
    /// </summary>
    public int platformObject = 1;
    public List<Vector3> obstaclePositions = new List<Vector3>();
    public List<int> obstacles = new List<int>();

    public List<Vector3> coinGroupPositions = new List<Vector3>();
    public List<int> coinGroups = new List<int>();

    public List<Vector3> spawnablePositions = new List<Vector3>();
    public List<Vector3> spawnablePositionsAvailable = new List<Vector3>();
}

[System.Serializable]
public class PlatformData
{
    public string name;
    public int platformObject = 1;
    public List<Vector3> obstaclePositions = new List<Vector3>();
    public List<int> obstacles = new List<int>();

    public List<Vector3> coinGroupPositions = new List<Vector3>();
    public List<int> coinGroups = new List<int>();

    public List<Vector3> spawnablePositions = new List<Vector3>();
    public List<Vector3> spawnablePositionsAvailable = new List<Vector3>();
}

[System.Serializable]
public class PlatformSaveData
{
    public PlatformData[] platformDatas;
}
