using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
public class M_Button :MonoBehaviour,IPointerDownHandler,IPointerUpHandler
{
    public UnityEvent onClick;
    private float m_Scale;

    public void Awake()
    {
        // Reads only x, so it assumes uniform scale. It is captured before any press so the
        // release tween returns to the resting size.
        m_Scale = transform.localScale.x;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        transform.DOScale(m_Scale * 0.9f, 0.3f);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Unity sends pointer-up to the object that got pointer-down, so onClick fires only when
        // the pointer is still over the button.
        transform.DOScale(m_Scale, 0.3f);
        if (onClick !=null && eventData.hovered.Contains(gameObject))
        {
            onClick.Invoke();
        }
    }
}
