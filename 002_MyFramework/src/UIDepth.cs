/*
 * Sets draw order on Start. UI objects get their own Canvas with sorting overridden to order, and
 * any other object has every Renderer under it set to order.
 */
using UnityEngine;
using UnityEngine.UI;
using MyFramework;

public class UIDepth : MonoBehaviour 
{
    public int order = 0;
    public bool isUI = true;

	void Start () 
    {
        if (isUI)
        {
            Canvas canvas = GetComponent<Canvas>();
            if (canvas == null)
            {
                canvas = gameObject.AddComponent<Canvas>();
            }
            // Without overrideSorting, a nested Canvas follows its parent's order and the
            // sortingOrder set here has no effect.
            canvas.overrideSorting = true;
            canvas.sortingOrder = order;
        }
        else
        {
            Renderer[] renders = GetComponentsInChildren<Renderer>();
            foreach (var render in renders)
            {
                render.sortingOrder = order;
            }
        }
	}
}
