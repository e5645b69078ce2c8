/*
 * Drives the Slider on the same object from 0.01 toward 1 in 0.01 steps, one step per frame,
 * starting in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class LoadTest : MonoBehaviour
{
    Slider slider;
    void Awake()
    {

        slider = this.gameObject.GetComponent<Slider>();
        StartCoroutine("Run");
    }

    IEnumerator Run()
    {
        for (float i = 0.01f; i <= 1.00f; i += 0.01f)
        {
            yield return new WaitForEndOfFrame();
            slider.value = i;
        }
    }
}
