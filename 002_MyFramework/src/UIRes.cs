/*
 * Loads a Resources asset as a GameObject; the cast throws when the asset is of another type.
 */
using UnityEngine;

public static class UIRes 
{
    public static GameObject LoadPrefab(string path)
    {
        return (GameObject)Resources.Load(path);
    }
}
