/*
 * A serializable group of obstacle indices with its own group index. Copy overwrites both from
 * another group.
 */
using System.Collections.Generic;
using UnityEngine.Serialization;

[System.Serializable]
public class ObstacleGroupData
{
    public int groupIndex = -1;
    public List<int> obstacles = new List<int>();

    public void Copy(ObstacleGroupData data)
    {
        groupIndex = data.groupIndex;
        // Keeps this list instance and copies the elements, so later edits to the source list
        // don't affect it.
        obstacles.Clear();
        obstacles.AddRange(data.obstacles);
    }
}
