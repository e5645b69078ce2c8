/*
 * A bottom-bar button that enlarges its child "Image" while pressed and, on release, sends
 * BtmBtnEvent with its index. Awake caches the child's RectTransform. OnPointerDown starts a
 * 0.2-second DOTween scale and keeps the tween. OnPointerUp kills that tween before sending,
 * except during Matching.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using MyFramework;

public class BottomButton : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IMsgSender
{
    /// <summary>
    /// 按钮按下放大
    /// </summary>
    [SerializeField]
    private int index;  //bottombutton顺序
    [SerializeField]
    private Sprite[] pic;
    private RectTransform child;
    private Tween tween;
    
    /// <summary>
    /// True returns pic[0] and false returns pic[1], so pic needs at least two sprites.
    /// </summary>
    public Sprite ChangeImg(bool b){
        if(b){
            return pic[0];
        }else{
            return pic[1];
        }
    }
    
	public void Awake ()
	{
		child = transform.Find ("Image").GetComponent<RectTransform>();
	}
    public void OnPointerDown(PointerEventData eventData)
    {
        //子物体放大
        if (child.localScale.x <= 0.7f)
            tween = child.DOScale(0.6f, 0.2f);
        else
            tween = child.DOScale(0.9f, 0.2f);
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        // While matching, a release returns here, so the scale tween keeps running and no event is
        // sent.
        if (MonoSingleton<App>.Instance().gmState == GameState.Matching)
        {
            return;
        }
        
        if (tween != null)
            tween.Kill();
        
        MsgDispatcher.SendLogicMsg(this, SysDefine.Events.BtmBtnEvent ,index,0);
    }
    
}
