/*
 * Adds a special attack phase to the base soldier. H selects it after the base key handling, and
 * on each fixed step, after the base phases run, Wrest fires the SpecialAttack trigger only on the
 * phase's first step.
 */
using UnityEngine;
using DG.Tweening;

public class Wrestler : SoldierBasic, IWresterSoldier
{
    protected override void Update()
    {
        base.Update();
        if (Input.GetKeyDown(KeyCode.H))
        {
            _ActionPhase = ActionPhase.SpecialAttack;
            ChangePhase = true;
        }
    }
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if (_ActionPhase == ActionPhase.SpecialAttack)
        {
            Wrest(null);
        }


    }
    public void Wrest(Transform target)
    {

        if (ChangePhase)
        {
            ChangePhase = false;
            Ani.SetTrigger("SpecialAttack");
        }
    }
    public void ThrowOut(Vector3 target)
    {
    }
    public void CaughtUp(Transform target)
    {

    }
}
