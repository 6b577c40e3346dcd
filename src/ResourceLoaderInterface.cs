/*
 * Static access to the ResourceLoader component on the scene object named "ResourceLoader"; that
 * object is cached after the first successful search.
 */
using UnityEngine;

public class ResourceLoaderInterface
{
    private static UnityEngine.GameObject resourceLoader;

    public static UnityEngine.GameObject GetResourceLoader()
    {
        // Unity's null check also counts a destroyed object as null, so a replaced loader is
        // searched for again.
        if (resourceLoader == null)
        {
            resourceLoader = UnityEngine.GameObject.Find("ResourceLoader");
        }


        return resourceLoader;

    }

    public static UnityEngine.Object LoadFromDb(string type, string name)
    {
        return GetResourceLoader().transform.GetComponent<ResourceLoader>().LoadFromDb(type, name);
    }

    public static UnityEngine.Object[] LoadAllFromDb(string type)
    {
        return GetResourceLoader().transform.GetComponent<ResourceLoader>().LoadAllFromDb(type);
    }
}
