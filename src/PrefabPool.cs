/*
 * Keeps instances of one prefab, moving each between a queue of inactive objects and a list of
 * active ones. Create builds the instances and deactivates them. GetObject hands out an inactive
 * one, or recycles the oldest active one when none is left. ReleaseObject deactivates an object
 * and queues it again, and Destroy removes every instance and empties both collections.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class PrefabPool
{
    private readonly List<GameObject> _aliveObjects = new List<GameObject>();
    private readonly Queue<GameObject> _deadObjects = new Queue<GameObject>();
    private int _count;

    public int Count
    {
        get
        {
            return _count;
        }
    }

    public void Create(GameObject prefab, int count, Transform parentTransform)
    {
        // Count reports the count passed to the latest Create call, not how many objects are
        // pooled or active.
        _count = count;

        for (int i = 0; i < count; i++)
        {
            var instantiatedObject = (GameObject)Object.Instantiate(prefab);
            instantiatedObject.transform.parent = parentTransform;
            // Routing each new instance through ReleaseObject leaves it inactive and queued for
            // GetObject.
            ReleaseObject(instantiatedObject);
        }
    }

    public void ReleaseObject(GameObject obj)
    {
        if (_aliveObjects.Contains(obj))
        {
            _aliveObjects.Remove(obj);
        }

        obj.SetActiveRecursively(false);
        _deadObjects.Enqueue(obj);
    }

    public GameObject GetObject()
    {
        GameObject releasedGo = null;

        if (_deadObjects.Count != 0)
        {
            releasedGo = _deadObjects.Dequeue();
        }
        else
        {
            // all objects are currently alive, so cycle the oldest one.
            if (_aliveObjects.Count != 0)
            {
                // Index zero is the oldest handed-out object, because GetObject appends at the
                // end, so it is taken over while still in use.
                releasedGo = _aliveObjects[0];
                _aliveObjects.Remove(releasedGo);
            }
            else
            {
                Debug.LogError("No Objects In Pool");
                return null;
            }
        }

        _aliveObjects.Add(releasedGo);

        if (releasedGo == null)
        {
            Debug.Log("screw you guys, I'm going home.");
            Debug.Break();
            return null;
        }

        releasedGo.SetActiveRecursively(true);
        return releasedGo;
    }

    public void ReleaseAllObjects()
    {
        // Walking backwards keeps the remaining indices valid while ReleaseObject removes each
        // entry.
        for (int i = _aliveObjects.Count - 1; i >= 0; i--)
        {
            ReleaseObject(_aliveObjects[i]);
        }
    }

    public void Destroy()
    {
        foreach (var go in _deadObjects)
        {
            Object.Destroy(go);
        }

        foreach (var go in _aliveObjects)
        {
            Object.Destroy(go);
        }

        _aliveObjects.Clear();
        _deadObjects.Clear();
    }

    public bool IsObjectAlive(GameObject gameObject)
    {
        return _aliveObjects.Contains(gameObject);
    }

    public bool IsObjectDead(GameObject gameObject)
    {
        return _deadObjects.Contains(gameObject);
    }
}
