/*
 * Spawns copies of Prefab under SpawnParent on a timer: the first after FirstSpawnTime seconds,
 * then one every NextSpawnTime seconds while KeepSpawning is set. Each copy has its GameBehaviours
 * activated and receives MSG_ResetState, and then MessageReceiver, if set, is sent Message.
 * Pausing turns the next spawn time into time remaining and resuming turns it back, so paused time
 * does not count.
 */
using UnityEngine;

public class PrefabSpawner : GameBehaviour
{
    public GameObject Prefab;
    public GameObject MessageReceiver;
    public string Message;
    public GameObject SpawnParent;

    public float FirstSpawnTime = 1;
    public float NextSpawnTime = 5;
    public bool KeepSpawning = true;
    public bool SpawnOnStart = true;
    public bool AddRandomness;

    float _nextSpawnTime;
    bool _shouldSpawn;


    public override void OnStart()
    {
        if (SpawnOnStart)
        {
            StartSpawning();
        }
    }

    public override void OnParlourGameReset()
    {
        if (SpawnOnStart)
        {
            StartSpawning();
        }
    }

    void StartSpawning()
    {
        _shouldSpawn = true;
        _nextSpawnTime = Time.time + FirstSpawnTime;
    }

    /// <summary>
    /// Example: a spawn due at 12 s, paused at 10 s, stores 2. If resumed at 30 s, the next spawn
    /// falls at 32 s.
    /// </summary>
    public override void OnPause()
    {
        _nextSpawnTime = _nextSpawnTime - Time.time;
    }

    public override void OnResume()
    {
        _nextSpawnTime = Time.time + _nextSpawnTime;
    }

    public override void OnUpdate()
    {
        if (!_shouldSpawn)
            return;

        if (Time.time < _nextSpawnTime)
            return;

        SpawnPrefab();

        if (KeepSpawning)
        {
            _shouldSpawn = true;
            // Adds to the scheduled time rather than to Time.time, so spawns keep a fixed spacing.
            // With FirstSpawnTime 1 and NextSpawnTime 5, starting at time 0, they fall at 1, 6 and
            // 11.
            _nextSpawnTime += NextSpawnTime;
        }
        else
        {
            _shouldSpawn = false;
        }
    }

    public GameObject SpawnPrefab()
    {
        if (Prefab == null)
        {
            Debug.LogWarning("PrefabSpawner::SpawnPrefab - Prefab is null");
            return null;
        }

        // Get position
        var pos = transform.position;

        // Add some randomness
        if (AddRandomness)
        {
            // Offsets use world axes: up to 2 sideways, up to 3 forward or back, and from 3 below
            // to 10 above.
            var y = UnityEngine.Random.Range(-3f, 10f);
            var horizontal = UnityEngine.Random.Range(-2f, 2f);
            var forward = UnityEngine.Random.Range(-3f, 3f);
            pos += new Vector3(horizontal, y, forward);
        }

        // Spawn it in
        var spawned = (GameObject)Instantiate(Prefab, pos, transform.rotation);
        // SpawnParent must be assigned.
        spawned.transform.parent = SpawnParent.transform;

        // Activate all game behaviours in it's hierarchy
        var gbs = spawned.GetComponentsInChildren<GameBehaviour>(true);
        foreach (var gb in gbs)
            gb.Activate();

        // Send it the message to reset itself
        spawned.BroadcastMessage("MSG_ResetState", SendMessageOptions.DontRequireReceiver);

        // Call the Method
        if (MessageReceiver != null)
        {
            MessageReceiver.SendMessage(Message, SendMessageOptions.DontRequireReceiver);
        }

        return spawned;
    }

    protected void OnDrawGizmos()
    {
        Gizmos.DrawSphere(transform.position, 1f);
    }
}
