using UnityEngine;
using MyFramework;

public class BResetPanel : MonoBehaviour, IMsgReceiver, IMsgSender
{


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnClickNoBtn()
    {
        // The "No" button closes the panel through a message.
        MsgDispatcher.SendLogicMsg(this, SysDefine.Events.BUI_CloseResetPanel, null);
    }
}
