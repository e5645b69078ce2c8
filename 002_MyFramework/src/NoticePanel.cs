/*
 * Shows the end-of-battle notice. When its button is clicked, it hides the notice and raises
 * excutOver with true.
 */
using UnityEngine;

public class NoticePanel : MonoBehaviour
{
    public delegate void EventHandler(bool b);
    public event EventHandler excutOver;
    public Transform noticeType0;

    /// <summary>
    /// 显示结束公告
    /// </summary>
    public void ShowNotice()
    {
        noticeType0.gameObject.SetActive(true);
        // Removing the listener before adding it keeps one click listener even if ShowNotice runs
        // more than once.
        EventTriggerListener.Get(noticeType0.Find("Button").gameObject).onClick -= NoticeType0Btn;
        EventTriggerListener.Get(noticeType0.Find("Button").gameObject).onClick += NoticeType0Btn;
    }

    void NoticeType0Btn(GameObject btn)
    {
        noticeType0.gameObject.SetActive(false);
        if (excutOver != null)
        {
            excutOver(true);
        }
    }

    public void ShowNotice(string error)
    {
       
    }

    // Use this for initialization
    void Start()
    {
    }
}
