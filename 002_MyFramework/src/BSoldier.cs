using MyFramework;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the selected soldier's picture, type, level, attributes and level images.
/// </summary>
public class BSoldier : MonoBehaviour, IMsgSender
{
    //你选中士兵的基本信息
    public Image SoldierPic;
    public Text SoldierTypeName;
    public Text SoldierLvl;
    public Text SoldierAttribute;
    
    [Header("士兵升级栏")] [Space(5)]
    public Image[] SoldierLvlImg;

    
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    
    public void OnClickResetBtn()
    {
        // This is the same reset-panel event that BCar sends.
        MsgDispatcher.SendLogicMsg(this, SysDefine.Events.BUI_OpenResetPanel, null);
    }
}
