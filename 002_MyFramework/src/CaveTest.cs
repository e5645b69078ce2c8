/*
 * Picks a CanvasScaler match mode by comparing the screen's shape with a 720x1280 portrait design.
 */
using UnityEngine;

public class CaveTest : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
        float width = 720f;
        float height = 1280f;

        float heightNew = 0f;
        float widthNew = 0f;
        float scaleFactor = 0f;

        widthNew = Screen.width;
        heightNew = Screen.height;

        Debug.Log("x" + widthNew + " y " + heightNew);

        float designRatio = width / height;

        float screenRatio = widthNew / heightNew;

        // Only screens narrower than the design set scaleFactor. For example, 1080x2340 gives 0.46
        // < 0.5625, so matching goes to width (0); otherwise scaleFactor stays 0 and matching goes
        // to height (1).
        if (screenRatio < designRatio)
        {
            scaleFactor = designRatio / screenRatio;
        }

        UnityEngine.UI.CanvasScaler scaler =transform.GetComponent<UnityEngine.UI.CanvasScaler>();

        if (scaleFactor == 0)
        {
            scaler.matchWidthOrHeight = 1;
        }
        else
        {
            scaler.matchWidthOrHeight = 0;
        }
	}
}
