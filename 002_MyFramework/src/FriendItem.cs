/*
 * Fills one friend row from an AppData.FriendDetail, and raises OnmouseDown with that detail when
 * its button is clicked while still enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendItem : MonoBehaviour
{
    public Text pname;
    public Text exp;
    public Text lv;
    public Button btn_askFright;

    public AppData.FriendDetail mdetail { get; set; }

    private void Awake()
    {
        // Hooked in Awake, so the click handler exists before InitData binds any detail.
        EventTriggerListener.Get(btn_askFright.gameObject).onClick += OnClick;
    }

    public void InitData(AppData.FriendDetail detail)
    {
        mdetail = detail;
        pname.text = detail.Nickname;
        exp.text = detail.Exp.ToString();
        lv.text = "LV:" + detail.Lv.ToString();

        // An IsOnline of -1 disables the button and relabels its child named Text. OnClick checks
        // that disabled state, so such rows raise no event.
        if (detail.IsOnline == -1)
        {
            btn_askFright.enabled = false;
            btn_askFright.transform.Find("Text").GetComponent<Text>().text = "离线";
        }
    }

    public delegate void MouseDownEvent(AppData.FriendDetail detail);
    public event MouseDownEvent OnmouseDown;
    /// <summary>
    /// Passes the detail bound by InitData, not the clicked object; nothing while the button is disabled.
    /// </summary>
    public void OnClick(GameObject obj)
    {
        if (OnmouseDown != null && btn_askFright.enabled)
        {
            OnmouseDown(mdetail);
        }
    }


}
