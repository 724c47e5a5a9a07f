/*
 * Level-design preview that builds one platform's contents from a PlatformSOData asset under five
 * holder transforms. Awake clears the holders and hides the mesh. SpawnToShow shows the mesh and
 * instantiates obstacles, coin groups, spawnables, an optional scene and the platform. The prefabs
 * come from lists on LevelDesignHelper.instance.infiniteObjectManager, picked by the asset's
 * integer ids. platformData and sceneIndex must be set before SpawnToShow is called, and
 * ClearSpawn empties the holders again.
 */
using UnityEngine;

public class PlatformConfigurator : MonoBehaviour
{
    public InfiniteObjectGenerator infiniteObjectGenerator;

    public Transform obstaclesHolder;
    public Transform coinGroupHolder;
    public Transform spawnableHolder;
    public Transform sceneHolder;
    public Transform platformHolder;

    [HideInInspector]
    public PlatformSOData platformData;


    /// <summary>
    /// -1 means nothing is selected; a sceneIndex of -1 makes SpawnToShow skip the scene.
    /// </summary>
    [HideInInspector]
    public int platformDataIndex = -1;
    [HideInInspector]
    public int sceneIndex = -1;

    private void Awake()
    {
        ClearSpawn();
        GetComponent<MeshRenderer>().enabled = false;
    }

    void Update()
    {
        // Every frame each holder is pinned back to its parent's origin, so moving a holder does
        // not last, while spawned children keep their offsets relative to it.
        obstaclesHolder.transform.localPosition = Vector3.zero;
        coinGroupHolder.transform.localPosition = Vector3.zero;
        spawnableHolder.transform.localPosition = Vector3.zero;
        sceneHolder.transform.localPosition = Vector3.zero;
        platformHolder.transform.localPosition = Vector3.zero;
    }

    public void ClearSpawn()
    {
        ClearChilds(obstaclesHolder);
        ClearChilds(coinGroupHolder);
        ClearChilds(spawnableHolder);
        ClearChilds(sceneHolder);
        ClearChilds(platformHolder);
    }

    /// <summary>
    /// Removes children from the last index down with DestroyImmediate, so childCount drops at once
    /// and the loop ends; a deferred Destroy would leave childCount unchanged inside the loop and
    /// it would never finish.
    /// </summary>
    public static void ClearChilds(Transform parentTransform)
    {
        while (parentTransform.transform.childCount != 0)
        {
            DestroyImmediate(parentTransform.transform.GetChild(parentTransform.transform.childCount - 1).gameObject);
        }
    }

    public void SpawnToShow()
    {
        GetComponent<MeshRenderer>().enabled = true;

        // Spawning Obstacles
        for (int i = 0; i < platformData.obstacles.Count; i++)
        {
            ObstacleObject _tempObstacle = null;
            // A negative id marks an unassigned slot, which is logged and skipped; the position
            // list is read at the same index, so it must be at least as long as the id list.
            if (platformData.obstacles[i] > -1)
            {
                _tempObstacle = Instantiate(LevelDesignHelper.instance.infiniteObjectManager.obstacles[platformData.obstacles[i]]).GetComponent<ObstacleObject>();

                _tempObstacle.transform.parent = obstaclesHolder;
                _tempObstacle.transform.localPosition = platformData.obstaclePositions[i];
            }
            else
            {
                Debug.LogError("Obstacle Index "+i+" is not Set");
            }
        }

        // Spawning Coins
        for (int i = 0; i < platformData.coinGroups.Count; i++)
        {
            CollidableObject _tempCollidable = null;
            if (platformData.coinGroups[i] > -1)
            {
                _tempCollidable = Instantiate(LevelDesignHelper.instance.infiniteObjectManager.coins[platformData.coinGroups[i]]).GetComponent<CollidableObject>();

                _tempCollidable.transform.parent = coinGroupHolder;
                _tempCollidable.transform.localPosition = platformData.coinGroupPositions[i];
            }
            else
            {
                Debug.LogError("CoinGroup Index " + i + " is not Set");
            }
        }

        // Spawning Spawnables
        for (int i = 0; i < platformData.spawnablePositions.Count; i++)
        {
            CollidableObject _tempCollidable = null;

            // Every spawnable uses the first power-up prefab; the loop is driven by the position
            // list alone.
            _tempCollidable = Instantiate(LevelDesignHelper.instance.infiniteObjectManager.powerUps[0]);
            _tempCollidable.transform.parent = spawnableHolder;
            _tempCollidable.transform.localPosition = platformData.spawnablePositions[i];
        }

        // Spawning scene
        GameObject _tempSceneObject = null;

        if(sceneIndex != -1)
        {
            _tempSceneObject = Instantiate(LevelDesignHelper.instance.infiniteObjectManager.scenes[sceneIndex].gameObject);
            _tempSceneObject.transform.parent = sceneHolder;
        }

        // Spawning platform
        GameObject _tempPlatform = null;

        // platformObject indexes the platform prefab list directly, with no -1 test as the scene
        // has.
        _tempPlatform = Instantiate(LevelDesignHelper.instance.infiniteObjectManager.platforms[platformData.platformObject].gameObject);
        _tempPlatform.transform.parent = platformHolder;

    }


    
}
