using UnityEngine;


/// <summary>
/// 近战士兵
/// </summary>
public class KnightSoldier : SoldierBasic {

}
