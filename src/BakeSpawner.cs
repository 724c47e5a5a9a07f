using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// ExecuteInEditMode lets Update run in the editor, so ticking spawn in the inspector bakes the
/// chosen node into the scene without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class BakeSpawner : MonoBehaviour
{
    public InfiniteObjectGenerator infiniteObjectGenerator;
    public InfiniteObjectManager infiniteObjectManager;
    public bool spawn;
    public int nodeIndex;

    public LevelDesignHelper levelDesignHelper;
    public float platformLength = 55.076f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (spawn == true)
        {
            // The flag is cleared before spawning, so a spawn that throws is not retried on every
            // later frame.
            spawn = false;
            // nodeIndex must be a valid index into the canvas nodes, or this throws before
            // anything is spawned.
            var node = levelDesignHelper.levelDesign.platformCanvasData.nodes[nodeIndex];
            SpawnNode(node);
        }
    }

    /// <summary>
    /// Spawns one platform per entry in the node's platform list, using each entry as an index into
    /// the level design's platform data.
    /// </summary>
    public void SpawnNode(PlatformGroupNodeData node)
    {
        for (var i = 0; i < node.platforms.Count; i++)
        {
            var platform = (PlatformObject)infiniteObjectManager.InstantiateObject(1, ObjectType.Platform);

            platform.activate();
            var data = new PlatformData();
            data = levelDesignHelper.levelDesign.platformDatas[node.platforms[i]];

            platform.platformData.name = data.name;
            platform.platformData.coinGroupPositions = data.coinGroupPositions;
            platform.platformData.coinGroups = data.coinGroups;
            platform.platformData.obstacles = data.obstacles;
            platform.platformData.obstaclePositions = data.obstaclePositions;
            platform.platformData.spawnablePositions = data.spawnablePositions;
            // This seeds the pool of free spots that the power-up, collectible and festival item
            // placements draw from and remove from.
            platform.platformData.spawnablePositionsAvailable.AddRange(platform.platformData.spawnablePositions);
            // Platforms are laid end to end along Z from the origin; with the default length, the
            // third platform (i = 2) starts at z = 110.152.
            var position = new Vector3(0, 0, i * platformLength);
            var direction = Vector3.forward;
            var localIndex = 1;
            var activateImmediately = true;
            var location = ObjectLocation.Center;

            platform.transform.position = position;
            // Only obstacles are placed when baking; coins and the other collidable types are not
            // spawned here.
            InstantiateCollidable(ObjectType.Obstacle, position, direction, location, platform, localIndex, activateImmediately);
        }
    }



    /// <summary>
    /// Spawns either one collidable per listed obstacle or coin group, or one attempt for each
    /// single-item type. It parents each one to the platform before setting its local position.
    /// </summary>
    public void InstantiateCollidable(ObjectType objectType, Vector3 position, Vector3 direction, ObjectLocation location, PlatformObject platform, int platformLocalIndex, bool activateImmediately)
    {

        var atLeastupFlag = false;
        var groupSize = 0;
        switch (objectType)
        {
            case ObjectType.Obstacle:
                groupSize = platform.platformData.obstacles.Count;
                break;
            case ObjectType.PowerUp:
                groupSize = 1;
                break;
            case ObjectType.Coin:
                groupSize = platform.platformData.coinGroups.Count;
                break;
            case ObjectType.Word:
                groupSize = 1;
                break;
            case ObjectType.Collectible:
                groupSize = 1;
                break;
            case ObjectType.FestivalItem:
                groupSize = 1;
                break;
        }

        // -1 means nothing to spawn. Single-item types leave it at -1 when no free spot remains,
        // so the attempt is skipped.
        var localIndex = -1;
        for (var i = 0; i < groupSize; i++)
        {
            switch (objectType)
            {
                case ObjectType.Obstacle:
                    localIndex = platform.platformData.obstacles[i];
                    ///GETTING THE RANDOM VARIATION........
                    var temp = LevelDesignHelper.instance.levelDesign.obstacleGroupData.Find(q => q.groupIndex == localIndex);
                    // When no obstacle group matches the stored index, that index is used
                    // directly; otherwise one variant of the group is picked at random.
                    if (temp != null)
                    {
                        // The integer overload excludes the upper bound, so a group of 3 gives 0,
                        // 1 or 2. The group must hold at least one entry.
                        var random_var_index = UnityEngine.Random.Range(0, temp.obstacles.Count);
                        localIndex = temp.obstacles[random_var_index];
                    }
                    break;
                case ObjectType.PowerUp:

                    // A power-up is attempted only while a free spot remains, because placing it
                    // consumes one below.
                    atLeastupFlag = platform.platformData.spawnablePositionsAvailable.Count > 0;
                    if (atLeastupFlag)
                    {
                        localIndex = 4;
                    }
                    break;
                case ObjectType.Coin:
                    // Coin groups carry their own positions, so they never depend on the free-spot
                    // pool.
                    atLeastupFlag = true;
                    localIndex = platform.platformData.coinGroups[i];
                    break;
                case ObjectType.Word:
                    atLeastupFlag = platform.platformData.spawnablePositionsAvailable.Count > 0;
                    if (atLeastupFlag)
                    {
                        localIndex = -1;
                    }
                    break;
                case ObjectType.Collectible:
                    atLeastupFlag = platform.platformData.spawnablePositionsAvailable.Count > 0;
                    if (atLeastupFlag)
                    {
                        localIndex = 1;
                    }
                    break;
                case ObjectType.FestivalItem:

                    atLeastupFlag = platform.platformData.spawnablePositionsAvailable.Count > 0;
                    if (atLeastupFlag)
                    {                       
                        localIndex = 1;
                    }
                    break;
            }
            if (localIndex != -1)
            {
                CollidableObject collidable = null;

                collidable = infiniteObjectManager.InstantiateObject(localIndex, objectType) as CollidableObject;

                var rotation = Quaternion.LookRotation(direction);

                // NOTE: Parenting should come before position changes


                collidable.transform.SetParent(platform.transform);
                // Parenting happens before the position is set, so the positions below are local
                // to the platform.
                InfiniteRunnerStarterPackUtility.ActiveRecursively(collidable.transform, true);


                
                var random_index = -1;
                

                switch (objectType)
                {
                    case ObjectType.Obstacle:
                        // obstaclePositions is indexed in step with obstacles, so both lists need
                        // the same length.
                        collidable.transform.localPosition = platform.platformData.obstaclePositions[i];
                        break;
                    case ObjectType.PowerUp:
                        // The chosen spot is removed after use, so later items on the same
                        // platform never share a position.
                        random_index = UnityEngine.Random.Range(0, platform.platformData.spawnablePositionsAvailable.Count);
                        collidable.transform.localPosition = platform.platformData.spawnablePositionsAvailable[random_index];
                        platform.platformData.spawnablePositionsAvailable.RemoveAt(random_index);
                        break;
                    case ObjectType.Coin:
                        // coinGroupPositions is indexed in step with coinGroups.
                        collidable.transform.localPosition = platform.platformData.coinGroupPositions[i];
                        break;
                    case ObjectType.Word:
                        Mesh mesh = null;

                        collidable.transform.localEulerAngles = new Vector3(0, 180, 0);

                        if (mesh != null)
                        {
                            if (!mesh.name.Contains("MYS_PU_alphabets_A"))
                            {
                                collidable.transform.localScale = Vector3.one;
                            }

                            collidable.GetComponent<MeshFilter>().mesh = mesh;
                        }

                        random_index = UnityEngine.Random.Range(0, platform.platformData.spawnablePositionsAvailable.Count);


                        collidable.transform.localPosition = platform.platformData.spawnablePositionsAvailable[random_index];
                        platform.platformData.spawnablePositionsAvailable.RemoveAt(random_index);
                        break;
                    case ObjectType.Collectible:
                        random_index = UnityEngine.Random.Range(0, platform.platformData.spawnablePositionsAvailable.Count);
                        collidable.transform.localPosition = platform.platformData.spawnablePositionsAvailable[random_index];
                        platform.platformData.spawnablePositionsAvailable.RemoveAt(random_index);
                        break;
                    case ObjectType.FestivalItem:
                        random_index = UnityEngine.Random.Range(0, platform.platformData.spawnablePositionsAvailable.Count);
                        collidable.transform.localPosition = platform.platformData.spawnablePositionsAvailable[random_index];
                        platform.platformData.spawnablePositionsAvailable.RemoveAt(random_index);
                        break;
                }
                var tempint = localIndex;
                // The Obstacle case never sets the flag, so activate() is reached only for the
                // other types.
                if (atLeastupFlag && collidable != null)
                {
                    if (activateImmediately)
                    {
                        collidable.activate();
                    }
                    var translatedLocalIndex = infiniteObjectManager.localIndexToObjectIndex(localIndex, objectType);
                }
            }
        }
    }
}
