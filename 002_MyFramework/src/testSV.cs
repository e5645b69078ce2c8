/*
 * Each frame, a RectTransform top offset below -50 is set to 50, keeping the x offset.
 */
using UnityEngine;
using UnityEngine.UI;

public class testSV : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        if (GetComponent<RectTransform>().offsetMax.y < -50)
        {
            GetComponent<RectTransform>().offsetMax = new Vector2(GetComponent<RectTransform>().offsetMax.x, 50);
        }
    }
}
