using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SliderSmooth : UnityEngine.UI.Slider
{
    public override float value
    {
        get
        {
            return base.value;
        }
        set
        {
            // While the slider is inactive, assigning a value is ignored.
            if (this.IsActive())
                StartCoroutine(SmoothChange(value));
        }
    }

    IEnumerator SmoothChange(float _value)
    {
        // Steps up from 0 in 0.1 increments, one per frame, then lands on the target. For 0.75,
        // i runs from 0 to 7 and the slider ends at 0.75. Every assignment restarts from 0.
        for (int i = 0; i < _value * 10; i++)
        {
            base.value = i / 10f;
            yield return new WaitForEndOfFrame();
        }
        base.value = _value;
        yield return 0;
    }
}
