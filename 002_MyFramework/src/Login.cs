/*
 * Login screen. The button sends the typed username and password as a SendLoginInfo message, and
 * Update polls the login reply held by MqttData every frame until its Error is "0000", then stores
 * the credentials in AppData once.
 */
using UnityEngine;
using MyFramework;
using UnityEngine.UI;

public class Login : MonoBehaviour,IMsgSender,IMsgReceiver
{
    public Button LoginBtn;
    public InputField UsernameInput;
    public InputField PasswordInput;

    private bool loginSuccess = false;
    // Use this for initialization
    void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
        // loginSuccess stops the polling. Until a "0000" reply arrives, LoginFailure runs on every
        // frame.
        if (!loginSuccess)
        {
            if (Singleton<MqttData>.Instance()._loginCallback.Error == "0000")
            {
                LoginSuccess(null);
                loginSuccess = true;
            }
            else
            {
                LoginFailure(null);
            }
        }
    }

    public void LoginBtnOnClick()
    {     
        MsgDispatcher.SendLogicMsg(this, SysDefine.Events.SendLoginInfo, UsernameInput.text, PasswordInput.text);
    }

    void LoginSuccess(params object[] paramsList)
    {
        AppData.Instance().Username = UsernameInput.text;
        AppData.Instance().Password = PasswordInput.text;
    }

    void LoginFailure(params object[] paramsList)
    {
   
    }

    void OnDisable()
    {

    }
}
