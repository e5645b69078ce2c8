/*
 * Runs a settings dialog. Start reads the Sound and Music ints from PlayerPrefs to pick each icon,
 * and for Music it also sends a Bgm logic message. On each left mouse-down, Update casts a ray
 * from the camera set by SetCamera against the UI layer and acts on the name of the object it
 * hits. Login raises reload and Close raises close. Sound or music flips the stored value and
 * swaps the icon, and music also sends Bgm again.
 */
using UnityEngine;

using UnityEngine.UI;

using MyFramework;

public class Site : MonoBehaviour, IMsgSender
{
    public delegate void EventHandler();

    [SerializeField]
    private Image Sound;
    [SerializeField]
    private Image Music;
    [SerializeField]
    private Button btn_login;
    [SerializeField]
    private Button btn_close;
    [SerializeField]
    private Sprite img1;
    [SerializeField]
    private Sprite img2;

    public event EventHandler close;

    public event EventHandler reload;

    private Camera camera;

    void Start()
    {
        // GetInt returns 0 for a key never saved, so on a first run both icons show img2 and Bgm
        // is sent with 1.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            Sound.sprite = img2;
        }
        else
        {
            Sound.sprite = img1;
        }

        if (PlayerPrefs.GetInt("Music") == 0)
        {
            Music.sprite = img2;
            MsgDispatcher.SendLogicMsg(this, SysDefine.Events.Bgm, 1);
        }
        else
        {
            Music.sprite = img1;
            MsgDispatcher.SendLogicMsg(this, SysDefine.Events.Bgm, 0);
        }
    }

    public void SetCamera(Camera _camera)
    {
        camera = _camera;
    }

    public void Update()
    {
        // Reacts on mouse-down, while NoticeUI and PushLogin react on mouse-up.
        if (Input.GetMouseButtonDown(0) && camera != null)
        {
            Ray ray = camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("UI")))
            {
                switch (hit.transform.name)
                {
                    case "Login":
                        if (reload != null)
                        {
                            reload();
                        }
                        break;
                    case "Close":
                        if (close != null)
                        {
                            close();
                        }
                        break;
                    case "sound":
                        // The icon shown for the new value is the one Start shows for it.
                        if (PlayerPrefs.GetInt("Sound") == 0)
                        {
                            // Values flip between 0 and 1 and are written at once with SetInt; no
                            // Save call is made here.
                            PlayerPrefs.SetInt("Sound", 1);
                            Sound.sprite = img1;

                        }
                        else
                        {
                            PlayerPrefs.SetInt("Sound", 0);
                            Sound.sprite = img2;
                        }
                        break;
                    case "music":
                        // As in Start: Music 1 is off (Bgm 0), Music 0 on (Bgm 1).
                        if (PlayerPrefs.GetInt("Music") == 0)
                        {
                            PlayerPrefs.SetInt("Music", 1);
                            Music.sprite = img1;
                            MsgDispatcher.SendLogicMsg(this, SysDefine.Events.Bgm, 0);
                        }
                        else
                        {
                            PlayerPrefs.SetInt("Music", 0);
                            Music.sprite = img2;
                            MsgDispatcher.SendLogicMsg(this, SysDefine.Events.Bgm, 1);
                        }
                        break;
                }
                // Every hit on the UI layer is logged, including names that match no case.
                Debug.Log(hit.transform.name);
            }
        }
    }

}
