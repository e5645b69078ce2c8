/*
 * Ranged soldier that spawns its Weapon through Fight's weapon pool from one of two hand points;
 * Start and Attack defer to SoldierBasic.
 */
using UnityEngine;
using MyFramework;

public class CroissantSoldier : SoldierBasic ,ILongRangeSoldier
{
    [Header("生成武器")]
    [Space(5)]
    public Transform CreateWeaponRight;
    public Transform CreateWeaponLeft;
    public GameObject Weapon;
   
	protected override void Start () {
		base.Start();
	}

    protected override void Attack(Vector3 target)
    {
       
        base.Attack(target);

    }


   

    /// <summary>
    /// 1 spawns from CreateWeaponLeft, 0 from CreateWeaponRight; any other value spawns nothing.
    /// </summary>
    public void ThrowWeapons(int f)
    {
        if (f == 1)
        {
            //投掷武器（1次）

            MonoSingleton<Fight>.Instance().ManageWeaponPool(WeaponCommand.Create, SoldierType, CreateWeaponLeft, Weapon);
 
        }
        else if(f==0)
        {
            //投掷武器（1次）

            MonoSingleton<Fight>.Instance().ManageWeaponPool(WeaponCommand.Create, SoldierType, CreateWeaponRight, Weapon);

        }
    }
}
