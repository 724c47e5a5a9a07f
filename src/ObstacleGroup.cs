/*
 * Asset that stores a list of obstacle groups, hidden from the default inspector.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

[CreateAssetMenu(fileName = "ObstacleGroupData", menuName = "Config/ObstacleGroups", order = 0)]
public class ObstacleGroup : ScriptableObject
{


    [HideInInspector]
    public List<ObstacleGroupData> groups = new List<ObstacleGroupData>();
}
