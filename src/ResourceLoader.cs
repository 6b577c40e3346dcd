/*
 * Builds an in-memory lookup of assets grouped by runtime type. After a two-second delay, InitDB
 * files each entry of resources into a per-type list and records each name's position in a
 * per-type index. The LoadFromDb methods answer from those tables. resources must be filled before
 * the delay ends, either in the inspector or through LoadResources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ResourceLoader : MonoBehaviour
{
    /// <summary>
    /// Keyed by type name, each value a List of objects; databaseIndex maps the same keys to
    /// name-to-position dictionaries.
    /// </summary>
    public Hashtable database = new Hashtable();
    public Hashtable databaseIndex = new Hashtable();
    public UnityEngine.Object[] resources;
    public bool forceReloadResources = false;

    void Start()
    {
        if (forceReloadResources)
        {
            LoadResources();
        }
        StartCoroutine(InitDB());
    }

    public void LoadResources()
    {
        Debug.Log("Loading Resources");
        // An empty path loads everything under every Resources folder.
        resources = Resources.LoadAll("");
    }

    public IEnumerator InitDB()
    {
        yield return new WaitForSeconds(2f);
        Debug.Log("Init DB start");
        for (int i = 0; i < resources.Length; ++i)
        {
            // Type.ToString gives the namespace-qualified name, so lookups must pass
            // "UnityEngine.Sprite", not "Sprite".
            string resourcetype = resources[i].GetType().ToString();
            if (!database.ContainsKey(resourcetype))
            {
                Debug.Log("Key not found: " + resourcetype);
                List<UnityEngine.Object> typeList = new List<UnityEngine.Object>();
                database.Add(resourcetype, typeList);
                Dictionary<string, int> subindex = new Dictionary<string, int>();
                databaseIndex.Add(resourcetype, subindex);
            }
            List<UnityEngine.Object> list = (List<UnityEngine.Object>)database[resourcetype];
            list.Add(resources[i]);

            Dictionary<string, int> index = (Dictionary<string, int>)databaseIndex[resourcetype];
            int placing = list.Count - 1;
            // Both objects with a duplicate name stay in the list, but the index keeps the later
            // one: two sprites named "a" at positions 0 and 1 leave index["a"] at 1.
            index[resources[i].name] = placing;
        }
        Debug.Log("Init DB end");
        yield return null;
    }

    public UnityEngine.Object LoadFromDb(string type, string name)
    {
        Debug.Log("Loading " + name + " - " + type);
        // An unknown type has no table, and ends in the error below.
        List<UnityEngine.Object> table = (List<UnityEngine.Object>)database[type];
        if (table != null) Debug.Log("Found db table " + table.Count);
        Dictionary<string, int> theIndex = (Dictionary<string, int>)databaseIndex[type];
        // The null check short-circuits, so an unknown type's missing index is never used; queries
        // made before InitDB runs also reach the error below.
        if (table != null && theIndex.ContainsKey(name))
        {
            return table[theIndex[name]];
        }

        Debug.LogError("Cannot find " + name + " (" + type + ") in resources db.");
        return null;

    }

    public UnityEngine.Object[] LoadAllFromDb(string type)
    {
        if (database.ContainsKey(type))
        {
            // ToArray builds a new array on each call, so changes to it leave the table as it was.
            return ((List<UnityEngine.Object>)database[type]).ToArray();
        }

        Debug.LogError("Cannot find objects of type " + type + " in resources db.");
        return null;
    }
}
