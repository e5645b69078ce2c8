/*
 * Shows or hides the shared loading overlay on each LOAD_Loading message; the handler is
 * registered in Awake.
 */
using MyFramework;
using UnityEngine;


/// <summary>
/// 总的一个loading 界面
/// </summary>
public class UI_Loading : MonoBehaviour, IMsgReceiver, IMsgSender
{
    public Animation animation;
    public GameObject loading;

    void Awake()
    {
        MsgDispatcher.RegisterLogicMsg(this, SysDefine.Events.LOAD_Loading, new VoidDelegate.WithParams(Loading));
    }

    void Loading(params object[] paramList)
    {
        // A first parameter of 0 stops the animation and hides the overlay; any other int plays
        // the animation and shows it.
        if ((int)paramList[0] == 0)
        {
            animation.Stop();
            loading.SetActive(false);
        }
        else
        {
            animation.Play();
            loading.SetActive(true);
        }
    }

}
