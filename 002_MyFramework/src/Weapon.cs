/*
 * Moves a pooled projectile toward Target over Duration using MyPhysics, restarting each time it
 * is enabled. Once Duration has elapsed, it hands itself back to the Fight pool.
 */
using UnityEngine;
using MyFramework;

public class Weapon : MonoBehaviour
{
    MyPhysics physic;
    public Vector3 Target;
    public float Duration;
    float Timer;
    public int Type;
    void Start()
    {
    }

    void OnEnable()
    {
        physic = GetComponent<MyPhysics>();
        // Reset here so a reused object starts a fresh flight.
        Timer = 0;
        physic.StartJump(Duration);
    }
    void Update()
    {
    }
    void FixedUpdate()
    {
        if (Timer >= Duration)
        {
            MonoSingleton<Fight>.Instance().ManageWeaponPool(WeaponCommand.Save, Type, null, gameObject);
        }
        Timer += Time.fixedDeltaTime;
        physic.MoveTowardTargetWhinTime(Target, Duration);
        physic.ChangeSizeDependsHeight(transform.position.y);
        physic.RotateOrLookAtIt(Target);
    }
}
