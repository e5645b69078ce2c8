/*
 * An Image that hands its begin-drag and end-drag events to the H_ScrollRect object through
 * ExecuteEvents, so an enclosing scroll view still receives drags that start on the image.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class MyImage : Image, IBeginDragHandler, IEndDragHandler
{
    public GameObject H_ScrollRect;
    protected override void Awake()
    {
        base.Awake();
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        PassEvent(eventData, ExecuteEvents.beginDragHandler);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        PassEvent(eventData, ExecuteEvents.endDragHandler);
    }
    /// <summary>
    ///  拖拽事件往上一层传
    /// </summary>
    public void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function)
            where T : IEventSystemHandler
    {
        // With no target set, the events are dropped.
        if (H_ScrollRect != null)
        {
            ExecuteEvents.Execute(H_ScrollRect.gameObject, data, function);
        }
    }
}
