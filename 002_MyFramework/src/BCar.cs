/*
 * A control panel for aim, speed and size levels. Each level has an Image array, an int level and
 * reset and up buttons. The only behaviour here is the reset click, which sends BUI_OpenResetPanel
 * through MsgDispatcher with this component as sender and a null payload.
 */
using MyFramework;
using UnityEngine;
using UnityEngine.UI;

public class BCar : MonoBehaviour, IMsgReceiver, IMsgSender
{


    [Header("瞄准线栏")]
    public Image[] AimLvlImg;
    int aimLvl;
    public Button ResetAimLvl;
    public Button UpAimLvl;
    
    [Header("速度栏")] [Space(5)]
    public Image[] SpeedLvlImg;
    int speedLvl;
    public Button ResetSpeedLvl;
    public Button UpSpeedLvl;
    
    [Header("大小栏")] [Space(5)]
    public Image[] SizeLvlImg;
    int sizeLvl;
    public Button ResetSizeLvl;
    public Button UpSizeLvl;
    
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    
    void SetLvlImg(params object[] paramList)
    {
    }


    public void OnClickResetBtn()
    {
        MsgDispatcher.SendLogicMsg(this, SysDefine.Events.BUI_OpenResetPanel, null);
    }

    private void OnDisable()
    {
    }
}
