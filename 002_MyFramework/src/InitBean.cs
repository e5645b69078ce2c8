/// <summary>
/// Plain settable records for a map, a chariot and a soldier: ids and levels, chariot size and
/// length, soldier maxHP, and for both unit kinds a state type, X/Z position and direction.
/// </summary>
public class MapData
{
    public MapData()
    {

    }
    public int mapID { get; set; }
    public int mapLvl { get; set; }
}

public class ChariotData
{
    public ChariotData()
    {

    }
    public int chariotID { get; set; }
    public int chariotLvl { get; set; }
    public float sizeX { get; set; }
    public float sizeZ { get; set; }
    public float length { get; set; }

    /// <summary>
    /// stateType, posX, posZ and dir repeat in SoldierData, so both unit kinds carry the same
    /// placement fields.
    /// </summary>
    public int stateType { get; set; }
    public float posX { get; set; }
    public float posZ { get; set; }
    public float dir { get; set; }
}

public class SoldierData
{
    public SoldierData()
    {
    }
    public int soldierID { get; set; }
    public int soldierType { get; set; }
    public int soldierLvl { get; set; }

    public float maxHP { get; set; }

    public int stateType { get; set; }
    public float posX { get; set; }
    public float posZ { get; set; }
    public float dir { get; set; }
}
