/*
 * Tracks which set of infinite objects an organiser works on. Assigning a new OrganiserType picks
 * the source array, though only the obstacle type assigns one. It then rebuilds cacheList with
 * each entry's InfiniteObject component and indexList with 0 to n−1. DeepCopy clones a
 * serializable value through a binary round trip, and OrganisableStructure records a name, a count
 * and two indices that default to −1.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;
using UnityEngine.Serialization;



/// <summary>
/// This scripts organised object that sits in the current scene
/// The infinite object sits in the developer created scene and organiser doesnt itself work on it
/// </summary>


public class Organiser : MonoBehaviour
{
    public LevelDesignHelper levelDesign;
    [HideInInspector]
    public InfiniteObject[] organiserList;
    [HideInInspector]
    public List<int> indexList = new List<int>();
    public List<InfiniteObject> cacheList = new List<InfiniteObject>();

    [HideInInspector]
    public ObjectType _organiserType = ObjectType.Last;

    public ObjectType OrganiserType
    {
        get
        {
            return _organiserType;
        }
        set
        {
            // Assigning the same type again does nothing, and the lists stay as they are.
            if (_organiserType != value)
            {
                //whoever using it should call deactivateAll and Initialize after updating type
                ObjectType Otype = value;
                switch (Otype)
                {
                    case ObjectType.Platform: break;
                    case ObjectType.Scene: break;
                    case ObjectType.Obstacle:
                        {
                            organiserList = LevelDesignHelper.instance.infiniteObjectManager.obstacles;
                            break;
                        }
                    case ObjectType.PowerUp: break;
                    case ObjectType.Coin: break;
                    case ObjectType.Word: break;
                    case ObjectType.Collectible: break;
                    case ObjectType.FestivalItem: break;
                    case ObjectType.specialObstacle: break;
                    case ObjectType.Last:
                        break;
                }
                //cache all obstacle for faster reference
                    cacheList.Clear();
                    // For every type other than Obstacle, organiserList keeps whatever it held
                    // before.
                    for (int i = 0; i < organiserList.Length; i++)
                        cacheList.Add(organiserList[i].GetComponent<InfiniteObject>());

                //update index list
                indexList.Clear();
                // For example, 4 objects give an indexList of 0, 1, 2, 3.
                for (int i = 0; i < organiserList.Length; i++)
                    indexList.Add(i);

                // Stored only after both lists have been rebuilt.
                this._organiserType = value;
            }
        }
    }
    public static T DeepCopy<T>(T other)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryFormatter formatter = new BinaryFormatter();
            // Every type in the graph must be serializable, or Serialize throws. The stream is
            // rewound to position 0 so that Deserialize reads from the start.
            formatter.Serialize(ms, other);
            ms.Position = 0;
            return (T)formatter.Deserialize(ms);
        }
    }
}
[Serializable]
public class OrganisableStructure
{
    public string name;
    public int count;
    public int olderIndex = -1;
    public int newerIndex = -1;
}
