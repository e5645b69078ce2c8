/*
 * Keeps a static instance. Connect connects MyMqtt to its server, then sends SendLoginInfo with
 * AppData's username and password.
 */
using UnityEngine;
using MyFramework;

public class text : MonoBehaviour, IMsgSender
{
    public static text instance;
    public GameObject Cube;
    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {     
    }

    // Update is called once per frame
    void Update()
    {
    }


    public void Connect()
    {
        Singleton<MyMqtt>.Instance().ConnectServer();
        MsgDispatcher.SendLogicMsg(this, SysDefine.Events.SendLoginInfo, MonoSingleton<AppData>.Instance().Username, MonoSingleton<AppData>.Instance().Password);
    }
}
