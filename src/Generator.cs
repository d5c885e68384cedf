/*
 * Builds a level that keeps running forward, one step per frame, by moving a cursor transform
 * along z and placing food items or obstacles at it while the object named Objects has few enough
 * children. Food spacing comes from each item's own distance. Obstacles reuse the last food's
 * distance, so an obstacle can only follow a food spawn. When LevelAim reports completion, one
 * finish object is placed and spawning stops. Separately, two platforms leapfrog ahead of the
 * player.
 */
using System;
using UnityEngine;

public class Generator : MonoBehaviour
{
    private const float dBetweenObstacles = 1.8f;

    public GameObject[] obstacles;
    public GameObject finishPrefab;

    public Transform sPosition;

    public Transform player;
    public float dBetweenObjects;
    public int nObjectsLive;

    private Transform _cPosition;

    private Transform _platform1;
    private Transform _platform2;

    private bool _isPlatform1;

    [HideInInspector]
    private bool isObstacleGenerated;

    private float _pLength;

    SliceableData lastGeneratedObject;

    bool stopSpawning;

    private void Start() //Initialization of variables
    {
        // _cPosition is the same Transform as sPosition, so every cursor advance below moves that
        // scene object.
        _cPosition = sPosition;
        _isPlatform1 = true;

        _platform1 = GameObject.Find("Platform1").transform;
        _platform2 = GameObject.Find("Platform2").transform;

        _pLength = _platform2.position.z - _platform1.position.z;

        player = GameObject.Find("Player").transform;

        stopSpawning = false;
    }

    private void Update() //GenerateLevel() is called every frame
    {
        GenerateLevel();
    }

    private void GenerateLevel()
    {
        // The integer upper bound is exclusive, so x is 0 to 9. Values 0 to 6 (70%) spawn food.
        // Values 7 to 9 spawn an obstacle only if the last spawn was not one, so obstacles never
        // come twice in a row.
        int x = UnityEngine.Random.Range(0, 10);

        // At most one spawn happens per frame. With nObjectsLive 5, a spawn still happens at 5
        // children, so up to 6 can exist.
        if (GameObject.Find("Objects").transform.childCount <= nObjectsLive)
        {
            if (x < 7)
            {
                GenerateObjects();
                isObstacleGenerated = false;
            }
            else if (!isObstacleGenerated)
            {
                GenerateObstacle();
                isObstacleGenerated = true;
            }
        }
        GeneratePlatforms();
    }

    private void GenerateObjects()
    {
        if (stopSpawning)
            return;

        if (Singleton<LevelAim>.Instance.Complete)
        {
            // The finish goes 4 units past the cursor and is centred at x 0. stopSpawning makes
            // this branch run once.
            _cPosition.position = new Vector3(_cPosition.position.x, _cPosition.position.y, _cPosition.position.z + 4.0f);

            var _gameobject = Instantiate(finishPrefab, _cPosition.position, Quaternion.identity);
            _gameobject.transform.position = new Vector3(0, _gameobject.transform.position.y, _gameobject.transform.position.z);

            stopSpawning = true;
        }
        else
        {
            // UnlockedFood must be non-empty, because Range(0, 0) returns 0 and indexing an empty
            // list fails.
            int index = UnityEngine.Random.Range(0, Singleton<Assets>.Instance.UnlockedFood.Count);

            _cPosition.position = new Vector3(_cPosition.position.x, _cPosition.position.y, _cPosition.position.z + ((SliceableData)Singleton<Assets>.Instance.UnlockedFood[index]).distance);
            GameObject o = Instantiate(Singleton<Assets>.Instance.UnlockedFood[index].Prefab, _cPosition.position, Quaternion.identity);

            if (o.name == "Meat(Clone)")
            {
                o.transform.Rotate(0, 90, 0);
            }

            o.transform.parent = GameObject.Find("Objects").transform;

            lastGeneratedObject = (SliceableData)Singleton<Assets>.Instance.UnlockedFood[index];
        }
    }

    private void GeneratePlatforms()
    {
        // Only the platform last left behind is checked. Example: platforms at z 0 and 50 give
        // _pLength 50, so once the player passes z 35, platform1 jumps to 100. Once the player
        // passes z 85, platform2 jumps to 150.
        if (_isPlatform1 && player.position.z > _platform1.position.z + (_pLength / 2f) + 10)
        {
            _platform1.position = new Vector3(_platform1.position.x, _platform1.position.y, _platform1.position.z + (2.0f * _pLength));
            _isPlatform1 = false;
            return;
        }
        else if (!_isPlatform1 && player.position.z > _platform2.position.z + (_pLength / 2f) + 10)
        {
            _platform2.position = new Vector3(_platform2.position.x, _platform2.position.y, _platform2.position.z + (2.0f * _pLength));
            _isPlatform1 = true;
        }
    }
    private void GenerateObstacle()
    {
        if (stopSpawning || lastGeneratedObject == null)
        {
            print("GenerateObstacle Failed");
            return;
        }

        int index = UnityEngine.Random.Range(0, obstacles.Length);

        GameObject o = Instantiate(obstacles[index], transform.position, Quaternion.identity);

        // The cursor steps half the last food's distance plus 1, so a distance of 4 advances it by
        // 3.
        _cPosition.position = new Vector3(_cPosition.position.x, _cPosition.position.y, _cPosition.position.z + (lastGeneratedObject.distance / 2f) + 1);

        o.transform.position = new Vector3(0, _cPosition.position.y, _cPosition.position.z);
        o.transform.parent = GameObject.Find("Objects").transform;

    }
}
