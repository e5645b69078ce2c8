/*
 * Clicking this object's collider sends BtmBtnEvent with arguments 0 and 0.
 */
using UnityEngine;
using MyFramework;

public class NodeEx : MonoBehaviour, IMsgSender
{
    public void OnMouseDown()
    {
        MsgDispatcher.SendLogicMsg(this, SysDefine.Events.BtmBtnEvent, 0,0);
    }
}
