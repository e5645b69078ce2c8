/*
 * Scroll rect nested in another that decides at drag start which of the two owns the gesture. A
 * touch moving more vertically than horizontally drags this rect, and any other gesture is
 * forwarded to parentScroll. OnDrag and OnEndDrag follow the same choice through isSelf.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VHScrollRect : ScrollRect
{
    [SerializeField]
    public ScrollRect parentScroll;
    private bool isSelf;
    public bool isVertical = true;
    [SerializeField]
    private float itemHight = -120;
  
    [SerializeField]
    private int maxCount = 14;
    float Size = 1;
    void Start()
    {
 
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        Vector2 deltaPos;
        // With no touches, as with mouse input, the delta is zero, the strict comparison fails and
        // the parent takes the drag.
        if (Input.touchCount > 0)
        {
            deltaPos = Input.GetTouch(0).deltaPosition;
        }
        else
        {
            deltaPos = Vector3.zero;
        }
        if (Mathf.Abs(deltaPos.x) < Mathf.Abs(deltaPos.y))
        {
            isSelf = true;
            base.OnBeginDrag(eventData);
        }
        else
        {
            isSelf = false;
            parentScroll.OnBeginDrag(eventData);
        }

        var verticalGroup = content.GetComponent<VerticalLayoutGroup>();
        // With a VerticalLayoutGroup and more than maxCount children, the content's bottom offset
        // becomes itemHight times the extra count: 16 children with the defaults give -120 × 2 =
        // -240. This runs whichever rect took the drag.
        if (verticalGroup && content.transform.childCount - maxCount > 0)
        {
            float BaseSize = content.GetComponent<RectTransform>().offsetMin.y;
            content.GetComponent<RectTransform>().offsetMin = new Vector2(content.GetComponent<RectTransform>().offsetMin.x, itemHight * (content.transform.childCount - maxCount));
            Debug.Log("offsetMin" + content.GetComponent<RectTransform>().offsetMin);
        }
    }
    public override void OnDrag(PointerEventData eventData)
    {
        if (isSelf)
        {
            base.OnDrag(eventData);
        }
        else
        {
            parentScroll.OnDrag(eventData);
        }
    }
    public override void OnEndDrag(PointerEventData eventData)
    {
        if (isSelf)
        {
            base.OnEndDrag(eventData);
        }
        else
        {
            parentScroll.OnEndDrag(eventData);
        }
    }
}
