/*
 * Ranged soldier whose ThrowWeapons asks the Fight singleton's weapon pool to spawn Weapon at
 * CreateWeaponPos; its int argument is not read.
 */
using UnityEngine;
using MyFramework;

public class Bombread : SoldierBasic, ILongRangeSoldier
{
    //生成武器

    
    [Header("生成武器")]
    [Space(5)]
    public GameObject Weapon;
    public Transform CreateWeaponPos;


    private void CreateWeapon()
    {
    }
   

    public void ThrowWeapons(int i)
    {
        //投掷武器（1次）

        MonoSingleton<Fight>.Instance().ManageWeaponPool(WeaponCommand.Create, SoldierType, CreateWeaponPos, Weapon); 
    }
   
}
