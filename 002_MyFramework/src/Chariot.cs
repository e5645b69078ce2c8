/*
 * Holds one chariot's parsed stats and placement and decides, on the TellWhichCarIsMine message,
 * whether it is the local player's chariot. Fight calls InitData right after instantiating it, so
 * Start can then place it at Position. Start subscribes DecideView and OnDestroy unsubscribes it.
 */
using UnityEngine;
using MyFramework;

public class Chariot : MonoBehaviour, IMsgReceiver {
    public int ChariotID
    {get;set;
    }
    public int ChariotLevel
    {get;set;
    }
    public float SizeX
    {get;set;
    }
    public float SizeY
    {get;set;
    }
    public float ChariotLineLength
    {get;set;
    }
    public int ChariotStateType{get;set;
    }
    public Vector3 Position
    {get;set;
    }
    public Quaternion Direction{get;set;
    }
    //是否有我的视角
    public bool MyCards
    { get; set; }
    public Vector3 OriginalDrection
    { get; set; }
    //是否是我的车子
    public bool IsMine
    { get; set; }

    void Start()
    {
        MsgDispatcher.RegisterLogicMsg(this, SysDefine.Events.TellWhichCarIsMine, DecideView);

        transform.position = Position;

    }

    void OnDestroy()
    {
        MsgDispatcher.LogoutLogicMsg(this, SysDefine.Events.TellWhichCarIsMine, DecideView);
    }

    public void InitData(string[] dataArray,int id)
    {
        this.ChariotID = id;
        // dataArray is read by fixed index: 0 level, 1 and 2 size, 3 aim line length, 4 state
        // type, 5 and 6 x and z, 7 heading; a short array or a bad number throws.
        this.ChariotLevel = int.Parse(dataArray[0]);
        this.SizeX = float.Parse(dataArray[1]);
        this.SizeY = float.Parse(dataArray[2]);
        this.ChariotLineLength = float.Parse(dataArray[3]);
        this.ChariotStateType = int.Parse(dataArray[4]);
        // Only x and z come from the data; y keeps Position's current value.
        this.Position = new Vector3(float.Parse(dataArray[5]), this.Position.y, float.Parse(dataArray[6]));
        // The heading arrives in radians and becomes a yaw in degrees, e.g. 1.5708 gives about 90;
        // x and z tilt keep the transform's current values.
        this.Direction = Quaternion.Euler(transform.eulerAngles.x,Mathf.Rad2Deg * float.Parse(dataArray[7]), transform.eulerAngles.z);

    }


    //判断当前的车子是否是主动出击的车子
    private void DecideView(params object[] paramList)
    {
        Log.Debug("判断谁的车");

        // Needs an Aim component on the same object; its line length comes from this chariot's
        // data.
        Aim aim = GetComponent<Aim>();
        aim.Length = ChariotLineLength;

        // With MainView the chariot whose ID matches MainChariotID is ours and faces forward;
        // otherwise every other chariot is ours and faces backward. Each call overwrites Fight's
        // MyChariot or RivalChariot, so with more than two chariots the last one handled is kept.
        if (MonoSingleton<AppData>.Instance().MainView)
        {
            if (ChariotID == MonoSingleton<Fight>.Instance().MainChariotID)
            {
                aim.isMatch = true;
                this.MyCards = true;
                MonoSingleton<Fight>.Instance().MyChariot = this;
                this.gameObject.name = "MyChariot";
                OriginalDrection = Vector3.forward;
            }
            else
            {
                gameObject.name = "RivalChariot";
                MonoSingleton<Fight>.Instance().RivalChariot = this;
            }
        }
        else
        {
            if (ChariotID != MonoSingleton<Fight>.Instance().MainChariotID)
            {
                aim.isMatch = true;
                this.MyCards = true;
                MonoSingleton<Fight>.Instance().MyChariot = this;
                this.gameObject.name = "MyChariot";
                OriginalDrection = -Vector3.forward;
            }
            else
            {
                gameObject.name = "RivalChariot";
                MonoSingleton<Fight>.Instance().RivalChariot = this;
            }
        }

    }

  
    private void OnCollisionEnter(Collision collision)
    {

    }

}
