/*
 * SetLab shows one of two assigned labels, and the object destroys itself one second after the
 * Animator's base-layer state first plays through to its end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimSwichRound : MonoBehaviour
{
    [SerializeField]
    GameObject lab1;

    [SerializeField]
    GameObject lab2;

    Animator anima;

    private void Awake()
    {
        anima = GetComponent<Animator>();
    }

    /// <summary>
    /// True shows lab1 and hides lab2; false does the reverse.
    /// </summary>
    public void SetLab(bool b)
    {
        if (b)
        {
            lab1.SetActive(true);
            lab2.SetActive(false);
        }
        else
        {
            lab1.SetActive(false);
            lab2.SetActive(true);
        }
    }

    void Start()
    {
        StartCoroutine("Run");
    }

    IEnumerator Run()
    {
        // Checked once per frame, on layer 0 only.
        yield return new WaitUntil(() => { return anima.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1; });
        Destroy(gameObject, 1f);
    }
}
