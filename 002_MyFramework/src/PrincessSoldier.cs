/*
 * A SoldierBasic subclass that adds no members of its own.
 */
using UnityEngine;

public class PrincessSoldier : SoldierBasic {

}
