/*
 * Keeps a five-page horizontal ScrollRect, its Scrollbar and the bottom buttons in step through
 * the BtmBtnEvent message, whose parameters are {page index, sender}. A button message tweens both
 * controls to that page over 0.4 seconds. A drag kills the running tweens and mirrors the scroll
 * position into the bar in Update. On release it snaps to a page chosen from the drag direction
 * and position, then broadcasts that page with sender 1. The registration made in Awake is undone
 * in OnDestroy.
 */
using DG.Tweening;
using MyFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
//绑定在H_ScrollView上
public class ScrollContorl : MonoBehaviour, IMsgSender, IBeginDragHandler, IEndDragHandler, IMsgReceiver
{
    public Scrollbar m_Scrollbar;
    public ScrollRect m_ScrollRect;
    Vector3 startPoint = new Vector3(0f, 0f, 0);
    Vector3 endPoint = new Vector3(0f, 0f, 0);
    private float mTargetValue;
    bool IsMoving = false;
    Tween tween0;
    Tween tween1;
    public void Awake()
    {
        MsgDispatcher.RegisterLogicMsg(this, SysDefine.Events.BtmBtnEvent, new VoidDelegate.WithParams(ChangeButton));
    }
    /// <summary>
    /// 切换scrollbar 左右滑动
    /// </summary>
    void ChangeButton(object[] paramList)
    {

        int sender = (int)paramList[1];
        // OnEndDrag sends its own broadcasts with sender 1, so they are ignored here instead of
        // restarting the tweens.
        if (sender == 1) return;

        // Five pages at equal steps: indexes 0 to 4 map to 0, 0.25, 0.5, 0.75 and 1.
        int index = (int)paramList[0];
        switch (index)//受到底部按钮情况下变化
        {
            case 0:
                mTargetValue = 0f;
                break;
            case 1:

                mTargetValue = 1 / 4f;
                break;
            case 2:
                mTargetValue = 1 / 2f;
                break;
            case 3:
                mTargetValue = 1f / 4f + 1f / 2f;
                break;
            case 4:
                mTargetValue = 1f;
                break;
            default:
                // An unknown index is logged, and the tween still runs to the previous target.
                Debug.LogError("!!!!!");
                break;
        }
        // Both tweens are kept so OnBeginDrag can stop them when the user grabs the view
        // mid-animation.
        tween1 = m_ScrollRect.DOHorizontalNormalizedPos(mTargetValue, 0.4f);
        tween0 = DOTween.To(() => m_Scrollbar.value, x => m_Scrollbar.value = x, mTargetValue, 0.4f);

    }



    /// <summary>
    /// 移动scroll bar的Value受到scroll rect的影响
    /// </summary>
    void Update()
    {
        // This runs only while a drag is in progress; between drags, tween0 moves the bar.
        if (IsMoving)
            m_Scrollbar.value = m_ScrollRect.horizontalNormalizedPosition;
    }
    /// <summary>
    /// 开始拖动
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (tween0 != null)//打断动画
            tween0.Kill();
        if (tween1 != null)//打断动画
            tween1.Kill();
        IsMoving = true;
        // Start and end points come from Input.mousePosition, not from eventData.
        startPoint = Input.mousePosition;
    }
    /// <summary>
    /// 结束拖动 界面滚到指定位置
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        endPoint = Input.mousePosition;
        // Stays -1 when the drag moved 10 pixels or less in x. In that case mTargetValue keeps its
        // previous target and no message is sent, unless the game state is Matching.
        int index = -1;//从底部条开始变化
        // A leftward drag rounds up: ending at 0.6 passes the 0.55 test and snaps to 0.75, page 3.
        // A rightward drag ending at 0.6 passes the 0.7 test and snaps to 0.5, page 2.
        if (startPoint.x - endPoint.x > 10)//当向左拉伸时
        {
            if (m_ScrollRect.horizontalNormalizedPosition >= 0.8f)
            {
                mTargetValue = 1f;
                index = 4;
            }
            else if (m_ScrollRect.horizontalNormalizedPosition >= 0.55f)
            {
                mTargetValue = 0.75f;
                index = 3;

            }
            else if (m_ScrollRect.horizontalNormalizedPosition >= 0.3f)
            {
                mTargetValue = 0.5f;
                index = 2;
            }
            else if (m_ScrollRect.horizontalNormalizedPosition >= 0.05f)
            {
                mTargetValue = 0.25f;
                index = 1;
            }
            else
            {
                mTargetValue = 0f;
                index = 0;
            }
        }
        else if (endPoint.x - startPoint.x > 10)//向右
        {
            if (m_ScrollRect.horizontalNormalizedPosition <= 0.2f)
            {
                mTargetValue = 0f;
                index = 0;

            }
            else if (m_ScrollRect.horizontalNormalizedPosition <= 0.45f)
            {
                mTargetValue = 0.25f;
                index = 1;
            }
            else if (m_ScrollRect.horizontalNormalizedPosition <= 0.7f)
            {
                mTargetValue = 0.5f;
                index = 2;

            }
            else if (m_ScrollRect.horizontalNormalizedPosition <= 0.95f)
            {
                mTargetValue = 0.75f;
                index = 3;

            }
            else
            {
                mTargetValue = 1f;
                index = 4;
            }
        }
        IsMoving = false;

        // While matching, every release lands on page 2 and announces it, even after a short drag.
        if (MonoSingleton<App>.Instance().gmState == GameState.Matching)
        {
            mTargetValue = 1 / 2f;
            index = 2;
        }
        tween0 = DOTween.To(() => m_Scrollbar.value, x => m_Scrollbar.value = x, mTargetValue, 0.4f);
        tween1 = m_ScrollRect.DOHorizontalNormalizedPos(mTargetValue, 0.4f);
        if (index != -1)
            MsgDispatcher.SendLogicMsg(this, SysDefine.Events.BtmBtnEvent, new object[] { index, 1 });

    }
    void OnDestroy()
    {
        // Pairs with the registration in Awake for the same handler and message.
        MsgDispatcher.LogoutLogicMsg(this, SysDefine.Events.BtmBtnEvent, new VoidDelegate.WithParams(ChangeButton));
    }
}
