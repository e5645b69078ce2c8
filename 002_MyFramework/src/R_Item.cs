/*
 * Shows one friend request row and raises OnmouseOKDown or OnmouseCancleDown with the clicked
 * object and the stored curDetail. Awake wires both buttons through EventTriggerListener.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///请求物品 
/// </summary>
public class R_Item : MonoBehaviour
{
    public Text pname;
    public Text exp;
    public Text lv;
    public Button btn_OK;
    public Button btn_Cancle;
    public AppData.FriendApplyDetail curDetail;

    public delegate void MouseDownEvent(GameObject go, AppData.FriendApplyDetail detail);
    public event MouseDownEvent OnmouseOKDown;
    public event MouseDownEvent OnmouseCancleDown;

    private void Awake()
    {
        EventTriggerListener.Get(btn_OK.gameObject).onClick += OnOKClick;
        EventTriggerListener.Get(btn_Cancle.gameObject).onClick += OnCancleClick;
    }
    public void InitData(AppData.FriendApplyDetail detail)
    {
        // Stored so both click events can pass the request back to subscribers.
        curDetail = detail;
        pname.text = detail.Nickname;
        exp.text = string.Empty;
        lv.text = detail.Lv.ToString();
    }
    /// <summary>
    /// This overload fills only the name and clears the other labels. It does not set curDetail, so
    /// clicks pass whatever detail was stored before, or null if none was.
    /// </summary>
    public void InitData(AppData.OnMatchFriend matchFriend)
    {
        pname.text = matchFriend.Name;
        exp.text = string.Empty;
        lv.text = string.Empty;
    }

    public void OnOKClick(GameObject obj)
    {
        Debug.Log("点到我了，打开");
        if (OnmouseOKDown != null)
        {
            OnmouseOKDown(obj, curDetail);

        }
    }
    public void OnCancleClick(GameObject obj)
    {
        Debug.Log("点到我了，关闭");
        if (OnmouseCancleDown != null)
        {
            OnmouseCancleDown(obj, curDetail);
        }
    }


}
