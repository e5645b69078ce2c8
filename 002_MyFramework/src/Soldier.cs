/*
 * Holds one soldier's stats and state from server messages and moves its object to match. InitData
 * fills every field. The two update methods refresh position, state, heading and HP, then either
 * snap the transform or, while jumpLock is false, glide it with CatchUpChariot, which also
 * triggers the landing animation. The first on-car update also opens a UI card at the soldier's
 * screen position.
 */
using UnityEngine;
using DG.Tweening;
using MyFramework;
using UnityEngine.UI;

public class Soldier : MonoBehaviour {

    
    #region 公共属性

    
    #region 士兵数据属性

    [Header("士兵的属性")]
    [Space(5)]

    public int SoldierID;
    public int SoldierType;
    public int SoldierLvl;
    public float ATKRange;
    public float ATKSprutingRange;
    public float ATKValue;
    public float ATKSpeed;
    public string AttackedTarget;
    public float MVSpeed;
    public float HPMaxValue;
    public float CurrHPValue;
    public int SoldierStateType;
    public Vector3 Position;
    public Quaternion Direction;


    #endregion



    [Header("动作状态")]
    [Space(5)]

    public ActionPhase ActionState;


    //获取动画状态机数据
    [Space(10)]
    public Animator Ani;
    public AnimatorStateInfo info;
    public GameObject Target;
    public bool jumpLock = false;
    public bool initCardOnce = false;
    
   
#endregion
    #region 方法
    protected void Start()
    {
        Ani = GetComponent<Animator>();
        // Read here and refreshed in CatchUpChariot before its TopOfJump check.
        info = Ani.GetCurrentAnimatorStateInfo(0);
        OriginalPos = transform.position;

    }
    protected void Update()
    {

    }
    /// <summary>
    /// SmoothDamp velocity kept between CatchUpChariot calls so the motion stays continuous.
    /// </summary>
    Vector3 currentVel = Vector3.zero;
	public int action;
	public Transform target;
     float speed = 0.1f;

    //定义是否接受指示
    bool go = false;

    Vector3 OriginalPos;
    public InputField input;
   

    public void CatchUpChariot(Vector3 target)
    {

        // Measured before this frame's move, so the landing check uses the gap from before the
        // move.
        float distance = (target - transform.position).magnitude;
        if (distance > SysDefine.Value.DistanceToJumpDown)
        { 
        }

        gameObject.transform.LookAt(target);
        // Moves toward the target over roughly CatchUp_SmoothTime seconds, one step per call.
        transform.position = Vector3.SmoothDamp(transform.position, target, ref currentVel, SysDefine.Value.CatchUp_SmoothTime);

        // Landing starts only when close enough and the current state is TopOfJump.
        info = Ani.GetCurrentAnimatorStateInfo(0);
        if (distance < SysDefine.Value.DistanceToJumpDown && info.IsName("TopOfJump"))
        {
            Ani.SetBool("JumpToGround",true);
            
        }

    }

    public void InitData(M_SoldierInfo info,int key)
    {
        this.SoldierID = key;
        this.SoldierType = info.SoldierProperty.SoldierType;
        this.SoldierLvl = info.SoldierProperty.SoldierLvl;
        this.ATKRange = info.SoldierProperty.ATKRange;
        this.ATKSprutingRange = info.SoldierProperty.ATKSprutingRange;
        this.ATKValue = info.SoldierProperty.ATKValue;
        this.ATKSpeed = info.SoldierProperty.ATKSpeed;
        this.MVSpeed = info.SoldierProperty.MVSpeed;
        this.HPMaxValue = info.SoldierProperty.HPMaxValue;
        this.SoldierStateType = info.SoldierState.SoldierStateType;
        // The server's 2D position maps X to world x and Y to world z; height is always
        // SysDefine.Value.Y_Value.
        this.Position = new Vector3(info.SoldierState.Position.X, SysDefine.Value.Y_Value, info.SoldierState.Position.Y);
        // Direction is a yaw in degrees about the vertical axis.
        this.Direction = Quaternion.Euler(new Vector3(0, info.SoldierState.Direction, 0));
        this.CurrHPValue = info.SoldierState.CurrHPValue;

    }
    //如果士兵在车外点状态
    public void UpdateDataOffCar(M_SoldierInfo info)
    {

        this.Position = new Vector3(info.SoldierState.Position.X, SysDefine.Value.Y_Value, info.SoldierState.Position.Y);
        this.SoldierStateType = info.SoldierState.SoldierStateType;
        this.Direction = Quaternion.Euler(new Vector3(0, info.SoldierState.Direction, 0));
        this.CurrHPValue = info.SoldierState.CurrHPValue;

        //如果士兵呆滞在外面，将士兵坐标与当前坐标对齐
        transform.position = Position;
        transform.rotation = Direction;
    }
    //如果士兵还在车上或者有人上将-》更新数据
    public  void UpdateDataBelongSomeone(M_SoldierInfo info)
    {
        this.Position = new Vector3(info.SoldierState.Position.X, SysDefine.Value.Y_Value, info.SoldierState.Position.Y);
        this.SoldierStateType = info.SoldierState.SoldierStateType;
        this.Direction = Quaternion.Euler(new Vector3(0, info.SoldierState.Direction, 0));
        this.CurrHPValue = info.SoldierState.CurrHPValue;
        // jumpLock false glides through CatchUpChariot; true snaps straight to Position.
        if (!jumpLock)
        {
            
            CatchUpChariot(Position);
        }
        else
        {
            transform.position = Position;
            
        }

        //点击士兵回调小卡片(有人点击士兵,为了得到士兵在屏幕坐标的绘制)
        if (!initCardOnce)
        {
            // The flag is set first so the card is built only on the first update, using the
            // position after this frame's move or snap.
            initCardOnce = true;
            Vector2 screenPosition = (Vector2)Camera.main.WorldToScreenPoint(transform.position);
            MonoSingleton<FightUI>.Instance().InitCard(this.SoldierType, screenPosition);
        }
        
        // Set after CatchUpChariot's LookAt, so the server heading replaces facing the target.
        transform.rotation = Direction;
    }


    #endregion
}
