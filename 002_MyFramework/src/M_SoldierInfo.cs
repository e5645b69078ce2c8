/// <summary>
/// Position
/// </summary>
public class M_Position
{
    public M_Position()
    {

    }
    public float X { get; set; }
    public float Y { get; set; }
}

/// <summary>
/// State
/// </summary>
public class M_SoldierState 
{
    public M_SoldierState()
    {
        
    }

    public int SoldierStateType { get; set; }
    /// <summary>
    /// Position is null until assigned, because the constructor sets nothing.
    /// </summary>
    public M_Position Position { get; set; }
    public float Direction { get; set; }
    public float CurrHPValue { get; set; }
    /// <summary>
    /// The target is held as a string, not as an object reference.
    /// </summary>
    public string AttackedTarget { get; set; }
}

/// <summary>
/// Property
/// </summary>
public class M_SoldierProperty 
{    
    public M_SoldierProperty()
    {
        
    }

    /// <summary>
    /// ID, type and level are ints, matching SoldierData's soldierID, soldierType and soldierLvl.
    /// </summary>
    public int SoldierID { get; set; }
    public int SoldierType { get; set; }
    public int SoldierLvl { get; set; }
    public float SoldierRadius { get; set; }
    public float ATKRange { get; set; }
    public float ATKSprutingRange { get; set; }
    public float ATKValue { get; set; }
    public float ATKSpeed { get; set; }
    public float MVSpeed { get; set; }
    /// <summary>
    /// HPMaxValue is a float, as is SoldierData.maxHP.
    /// </summary>
    public float HPMaxValue { get; set; }
}

/// <summary>
/// Pairs a soldier's property record with its state record. Both fields start null and must be
/// assigned before use.
/// </summary>
public class M_SoldierInfo
{
    public M_SoldierProperty SoldierProperty;
    public M_SoldierState SoldierState;

    public M_SoldierInfo()
    {

    }
}
