/*
 * Casts a 2D ray from the mouse position every frame. On a left click or the start of a first
 * touch that lands over UI, it logs and stops.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickEffer : MonoBehaviour
{
    public GameObject effer;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit2D hasHit = Physics2D.GetRayIntersection(ray);
        // && binds tighter than ||, so this reads as mouse-down or (a touch that just began).
        if (Input.GetMouseButtonDown(0) || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            if (EventSystem.current.IsPointerOverGameObject())
            {
                Debug.Log("当前触摸了UI！");
                return;
            }
            else
            {

            }
        }
    }
}
