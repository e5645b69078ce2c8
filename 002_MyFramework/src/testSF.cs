/*
 * A ScrollRect whose three drag overrides are empty and skip the base, so dragging does not scroll
 * it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class testSF : ScrollRect
{
    [SerializeField]
    public int parentScroll = 0;
    public override void OnBeginDrag(PointerEventData eventData)
    {
    }

    public override void OnDrag(PointerEventData eventData)
    {
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
    }
}
