/*
 * Removes its GameObject one second after the Animator's base-layer state first plays through to
 * its end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimReslase : MonoBehaviour
{
    Animator anima;

    private void Awake()
    {
        anima = GetComponent<Animator>();
    }

    void Start()
    {
        StartCoroutine("Run");
    }

    IEnumerator Run()
    {
        // normalizedTime reaches 1 when one full play of the state ends.
        yield return new WaitUntil(() => { return anima.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1; });
        Destroy(gameObject, 1f);
    }
}
