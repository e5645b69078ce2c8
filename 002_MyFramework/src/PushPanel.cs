/*
 * Hosts the modal dialogs: loading, nickname login, notice, settings site and the XinShouDao
 * guide. The panel's own Image and its BackgroundImg child form the backdrop. The Show methods and
 * BeginLoading turn both on, and the handlers that leave no dialog open turn both off. Awake gives
 * each dialog the object named Camera and subscribes to their events. A nickname from the form
 * goes out through mqantData; on an error reply the notice handler is swapped so that dismissing
 * the error brings the form back.
 */
using UnityEngine;

using UnityEngine.UI;
using System.Collections.Generic;
using LitJson;
using MyFramework;

public class PushPanel : MonoBehaviour
{
    [SerializeField]
    private GameObject loading;

    [SerializeField]
    public NoticeUI noticUI;
    [SerializeField]
    public PushLogin login;
    [SerializeField]
    public GameObject site;
    /// <summary>
    /// Kept so that these callbacks can be removed from the dialog's event once it finishes. The
    /// lists are never cleared, and removing a delegate that is no longer subscribed does nothing.
    /// </summary>
    private List<NoticeUI.EventHandler> noticeCallbacks = new List<NoticeUI.EventHandler>();
    private List<XinShouDao.EventHandler> xinshouCallbacks = new List<XinShouDao.EventHandler>();

    private Camera camera;
    private XinShouDao xinshou;
    private GameObject backImg;

    void Awake()
    {
        backImg = transform.Find("BackgroundImg").gameObject;

        login.setNiceName += SendNickName;
        noticUI.excutOver += NoticUI_excutOver;
        site.GetComponent<Site>().close += Site_close;

        camera = GameObject.Find("Camera").GetComponent<Camera>();
        if (camera == null)
        {
            Debug.Log("111111111111111111111111111");
        }
        xinshou = transform.Find("XinShou").GetComponent<XinShouDao>();
        xinshou.SetCamera(camera);
        xinshou.excutOver += Xinshou_excutOver;

        login.SetCamera(camera);
        noticUI.SetCamera(camera);
        site.GetComponent<Site>().SetCamera(camera);
    }

    private void Xinshou_excutOver()
    {
        // The event invokes the delegate list it held when it was raised, so callbacks removed
        // here still run once for this finish. This handler, subscribed in Awake, runs before any
        // callback added later.
        foreach (var item in xinshouCallbacks)
        {
            xinshou.excutOver -= item;
        }

        xinshou.gameObject.SetActive(false);
        GetComponent<Image>().enabled = false;
        backImg.SetActive(false);
    }

    private void Site_close()
    {
        site.SetActive(false);
        GetComponent<Image>().enabled = false;
        backImg.SetActive(false);
    }

    private void NoticUI_excutOver(bool b)
    {
        // Same pattern as Xinshou_excutOver; b is not used here, and the callbacks receive it from
        // the same raise.
        foreach (var item in noticeCallbacks)
        {
            noticUI.excutOver -= item;
        }

        backImg.SetActive(false);
        noticUI.gameObject.SetActive(false);
        GetComponent<Image>().enabled = false;
    }

    void SendNickName(string nickName)
    {
        // The reply is handled by ExNickNameCallback, and the form stays open until that reply
        // arrives.
        Singleton<mqantData>.Instance().SendSetNickName(nickName, ExNickNameCallback);
    }


    void OnDestroy()
    {
        login.setNiceName -= SendNickName;
        noticUI.excutOver -= NoticUI_excutOver;
    }

    public void BeginLoading()
    {
        GetComponent<Image>().enabled = true;
        backImg.SetActive(true);
        if (!loading.activeSelf)
        {
            loading.SetActive(true);
        }
    }

    public void CloseLoading()
    {
        if (loading.activeSelf)
        {
            loading.SetActive(false);
        }
        backImg.SetActive(false);
        GetComponent<Image>().enabled = false;
    }

    public void ShowLogin()
    {
        backImg.SetActive(true);
        GetComponent<Image>().enabled = true;
        if (loading.activeSelf)
        {
            loading.SetActive(false);
        }
        login.gameObject.SetActive(true);
    }

    private void ExNickNameCallback(uPLibrary.Networking.M2Mqtt.Messages.MqttMsgPublishEventArgs e)
    {
        JsonData rev = JsonMapper.ToObject(System.Text.Encoding.UTF8.GetString(e.Message));
        if (((string)rev["Error"]) == string.Empty)
        {
            Debug.Log("ExNickNameCallback success");
            login.gameObject.SetActive(false);
            backImg.SetActive(false);
            GetComponent<Image>().enabled = false;
        }
        else
        {
            Debug.Log("ExNickNameCallback  fail " + System.Text.Encoding.UTF8.GetString(e.Message));
            login.gameObject.SetActive(false);
            // Removing before adding keeps exactly one NoticUI_excutOver1Ex attached after
            // repeated failures. Dropping NoticUI_excutOver keeps the backdrop up when the error
            // is dismissed, since the form reopens.
            noticUI.excutOver -= NoticUI_excutOver;
            noticUI.excutOver -= NoticUI_excutOver1Ex;
            noticUI.excutOver += NoticUI_excutOver1Ex;
            ShowNotic("系统提示", (string)rev["Error"]);
        }
    }

    /// <summary>
    /// Undoes the swap made in ExNickNameCallback: the default handler is attached again and the
    /// form reopens on the backdrop that was left on.
    /// </summary>
    private void NoticUI_excutOver1Ex(bool b)
    {
        noticUI.gameObject.SetActive(false);
        noticUI.excutOver -= NoticUI_excutOver1Ex;
        noticUI.excutOver += NoticUI_excutOver;
        login.gameObject.SetActive(true);
    }

    /// <summary>
    /// Closes the notice from outside without raising excutOver, so callbacks added by ShowNotic
    /// stay attached.
    /// </summary>
    public void OutNoticUI_excutOver()
    {
        noticUI.gameObject.SetActive(false);
        GetComponent<Image>().enabled = false;
        backImg.SetActive(false);
    }

    /// <summary>
    /// 显示广播框
    /// </summary>
    public void ShowNotic(string arg1, string arg2)
    {
        backImg.SetActive(true);
        GetComponent<Image>().enabled = true;
        noticUI.gameObject.SetActive(true);
        noticUI.ShowNotic(arg1, arg2);
    }

    public void ShowXinShou(XinShouDao.EventHandler callback)
    {
        backImg.SetActive(true);
        GetComponent<Image>().enabled = true;
        xinshou.excutOver += callback;
        // Show clears the click lock and draws the current page before the guide is activated.
        xinshou.Show();
        xinshou.gameObject.SetActive(true);
        xinshouCallbacks.Add(callback);
    }

    public void ShowNotic(string arg1, string arg2, NoticeUI.EventHandler callback)
    {
        backImg.SetActive(true);
        GetComponent<Image>().enabled = true;
        // Attached after NoticUI_excutOver, so it runs once the box has already been hidden.
        noticUI.excutOver += callback;
        noticUI.gameObject.SetActive(true);
        noticUI.ShowNotic(arg1, arg2);
        noticeCallbacks.Add(callback);
    }

    public void ShowSite()
    {
        backImg.SetActive(true);
        site.SetActive(true);
        GetComponent<Image>().enabled = true;
    }
}
