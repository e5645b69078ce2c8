/*
 * Holds a map's ID and level, parsed from two strings by InitMapData; int.Parse throws on
 * non-numeric input.
 */
using UnityEngine;

public class Map : MonoBehaviour {


    public int MapID
    {
        get;
        set;
    }
    public int MapLvl
    {
        get;
        set;
    }
    public float Width
    {
        get;
        set;
    }
    public float Height
    {
        get;
        set;
    }


    void Start()
    {


    }



    void Update()
    {



    }

    public void InitMapData(string id,string lvl)
    {
        this.MapID = int.Parse(id);
        this.MapLvl = int.Parse(lvl);
    }
}
