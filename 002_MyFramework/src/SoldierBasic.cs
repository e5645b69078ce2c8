/*
 * Drives a soldier's motion and animation from an action phase. Update reads keys that set
 * _ActionPhase and raise ChangePhase, then runs the injury knockback. FixedUpdate calls the
 * handler for the current phase; on the handler's first step, when ChangePhase is true, it sets up
 * animator flags and jump values and clears the flag. The jump handlers share velocityVertical,
 * jumpTimer and JumpDown through Jump, while ZoomIn scales the model by its height. Separate
 * methods copy server data into the stat fields and the transform.
 */
using UnityEngine;
using MyFramework;
using System;

public class SoldierBasic : MonoBehaviour
{
    [Header("士兵的属性")]
    [Space(5)]
    public int SoldierID;
    public int SoldierType;
    public int SoldierLvl;
    public float HPMaxValue;
    public float CurrHPValue;
    public int SoldierStateType;
    public Vector3 Position;
    public Quaternion Direction;
    [Space(5)]
    [Header("动作状态")]
    public ActionPhase _ActionPhase;
    /// <summary>
    /// Marks the first fixed step of a newly chosen phase; handlers initialize on that step and
    /// then clear the flag.
    /// </summary>
    protected bool ChangePhase = false;
    #region 参数
    [Header("模拟抛物线运动")]
    public float Gravity = -9.8f;
    public float ExploreDuration = 1.1f;
    #endregion
    [Space(10)]
    public Animator Ani;
    public AnimatorStateInfo AniStateInfo;
    public Rigidbody Rid;
    public bool jumpLock = false;
    public bool initCardOnce = false;

    #region target
    public Transform target;
    public Transform exploreTarget;
    public Transform WatchTarget;
    #endregion
    protected float distance;

    #region 需要赋值
    public float exploreSpeed;
    public float pickupSpeed;
    public float SecondDistance;
    public float PickedUpDuration;
    public float ZoomInDelta;
    #endregion
    /// <summary>
    /// Launch speed of the current arc, kept so Jump can detect when the fall speed equals it.
    /// </summary>
    protected float InitVelocityVertical;
    /// <summary>
    /// Despite the name, this is a displacement per fixed step that is added directly to the
    /// position, not a speed per second.
    /// </summary>
    protected Vector3 VelocityHorizental;
    protected float VHFactor;
    protected float Distance;

    #region HIT
    public bool StartInjuredAction;
    public float InjuredActionTime;
    float InjuredTimer = 0.0f;
    bool duringInjuredAction = false;
    Vector3 injuredPos;
    Vector3 currentVel;
    #endregion

    #region 重力模拟变量
    protected float velocityVertical = 0.0f;
    protected float jumpTimer = 0.0f;
    protected int stepsLeft = 0;
    protected bool JumpDown = true;
    #endregion

    public Material BloodMat;
    #region protected function
    protected virtual void Start()
    {
        Ani = GetComponent<Animator>();
    }

    #region 每帧调用
    protected virtual void Update()
    {
        if (AniStateInfo.IsName("JumpRoll"))
        {
            Debug.Log(AniStateInfo.length);
        }
        // Each key picks a phase and raises ChangePhase, so the next FixedUpdate runs that phase's
        // setup.
        if (Input.GetKeyDown(KeyCode.A))
        {
            _ActionPhase = ActionPhase.PickedUp;
            ChangePhase = true;
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            JumpDown = true;
            _ActionPhase = ActionPhase.CrashExplore;
            ChangePhase = true;

        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            // DieWatchBattle's setup does not set JumpDown, so its arc only runs because of this
            // line.
            JumpDown = true;
            _ActionPhase = ActionPhase.DieWatchBattle;
            ChangePhase = true;

        }
        if (Input.GetKeyDown(KeyCode.F))
        {
            _ActionPhase = ActionPhase.Run;
            ChangePhase = true;

        }
        if (Input.GetKeyDown(KeyCode.G))
        {
            _ActionPhase = ActionPhase.Attack;
            ChangePhase = true;

        }
        if (Input.GetKeyDown(KeyCode.Q))
        {
            _ActionPhase = ActionPhase.Idle;
            ChangePhase = true;

        }
        // W starts the knockback only when none is running, so repeated presses are ignored until
        // it ends.
        if (Input.GetKeyDown(KeyCode.W))
        {
            if (!duringInjuredAction)
            {
                StartInjuredAction = true;
            }

        }
        Injured();

    }
    protected virtual void FixedUpdate()
    {
        if (_ActionPhase == ActionPhase.PickedUp)
        {
            PickedUp(target.position, new Vector3(0, 60, 90));
        }
        if (_ActionPhase == ActionPhase.CrashExplore)
        {
            CrashExplore(exploreTarget.position);
        }
        if (_ActionPhase == ActionPhase.DieWatchBattle)
        {
            DieWatchBattle(WatchTarget.position);
        }
        if (_ActionPhase == ActionPhase.Run)
        {
            Run();
        }
        if (_ActionPhase == ActionPhase.Attack)
        {
            Attack(Vector3.zero);
        }
        if (_ActionPhase == ActionPhase.Idle)
        {
            Idle();
        }
        // Applied on every fixed step in all phases, overwriting any scale set elsewhere.
        ZoomIn(transform.position.y);
    }
    protected virtual void PickedUp(Vector3 target, Vector3 direction)
    {

        Vector3 oldPos = transform.position;
        if (ChangePhase)
        {

            Ani.SetBool("IdleToJump", true);
            // Launch speed for an arc that lands after the duration, e.g. Gravity -9.8 and 1 s
            // give 4.9, with the peak at 0.5 s.
            InitVelocityVertical = Convert.ToSingle(-0.5 * Gravity * PickedUpDuration);
            velocityVertical = InitVelocityVertical;
            // Number of fixed steps for the horizontal glide, e.g. 1 s at 0.02 s per step gives
            // 50.
            stepsLeft = (int)(PickedUpDuration / Time.fixedDeltaTime);
            JumpDown = true;

            ChangePhase = false;
        }

        if (JumpDown)
        {
            float deltaY = Jump(PickedUpDuration);
            transform.position += new Vector3(0, deltaY, 0);
        }

        // Distance is measured from the pre-jump position and includes height, while the move
        // direction is horizontal only.
        distance = Vector3.Distance(oldPos, target);
        if (distance >= 0.2f && stepsLeft > 0)
        {//水平面的思想
            Vector3 direct = (new Vector3(target.x - oldPos.x, 0, target.z - oldPos.z)).normalized;
            // Each step covers the remaining distance divided by the steps left, then decrements
            // the count. On level ground, 10 units with 50 steps moves 0.2, then 9.8 units with 49
            // steps moves 0.2 again.
            float deltaSpeed = distance / (stepsLeft--);
            Vector3 deltaHorPos = direct * deltaSpeed;
            transform.position += deltaHorPos;
        }
        else
        {
            // Once the soldier is close or out of steps, it is pinned to the target on every step,
            // including the target's height.
            transform.position = target;
        }

    }

    protected virtual void CrashExplore(Vector3 exploretarget)
    {
        //原来的位置
        Vector3 oldPos = transform.position;
        if (ChangePhase)
        {
            InitVelocityVertical = Convert.ToSingle(-0.5 * Gravity * ExploreDuration);
            velocityVertical = InitVelocityVertical;
            Distance = (exploretarget - oldPos).magnitude;
            // Per-step displacement that covers the whole distance over the duration, e.g. 11
            // units over 1.1 s at 0.02 s per step gives 55 steps of 0.2.
            VHFactor = Distance / (ExploreDuration / Time.fixedDeltaTime);
            VelocityHorizental = (exploretarget - oldPos).normalized * VHFactor;

            Ani.SetBool("Fly", false);
            Ani.SetBool("IdleToJump", false);
            JumpDown = true;
            ChangePhase = false;
        }

        if (JumpDown)
        {
            float deltaY = Jump(ExploreDuration);
            transform.position += new Vector3(0, deltaY, 0) + VelocityHorizental;
        }
        else
        {
            if (oldPos.y != 0)
            {
                transform.position = new Vector3(oldPos.x, 0, oldPos.z);
            }
        }

    }
    protected virtual void DieWatchBattle(Vector3 target)
    {
        Vector3 oldPos = transform.position;
        if (ChangePhase)
        {

            InitVelocityVertical = Convert.ToSingle(-0.5 * Gravity * ExploreDuration);
            velocityVertical = InitVelocityVertical;
            Distance = (target - oldPos).magnitude;
            VHFactor = Distance / (ExploreDuration / Time.fixedDeltaTime);
            VelocityHorizental = (target - oldPos).normalized * VHFactor;
            Ani.SetTrigger("DieWatchBattle");
            Ani.SetBool("Die", true);
            ChangePhase = false;
        }

        if (JumpDown)
        {
            float deltaY = Jump(ExploreDuration);
            transform.position += new Vector3(0, deltaY, 0) + VelocityHorizental;
        }
    }
    #endregion
    #region helper
    /// <summary>
    /// Advances the arc by one fixed step and returns the height change, v·dt + ½g·dt², then
    /// updates v by g·dt. With v 5.39 and dt 0.02, the change is about 0.1058. The arc ends when
    /// the timer reaches the duration or the fall speed equals the launch speed; the timer then
    /// resets and y is set to 0 before the caller adds the returned change.
    /// </summary>
    protected float Jump(float duration)
    {
        jumpTimer += Time.fixedDeltaTime;
        float deltaY = Convert.ToSingle(velocityVertical * Time.fixedDeltaTime + Gravity * Time.fixedDeltaTime * Time.fixedDeltaTime * 0.5);
        velocityVertical += Gravity * Time.fixedDeltaTime;

        if (jumpTimer >= duration || velocityVertical + InitVelocityVertical <= 0)
        {
            JumpDown = false;
            jumpTimer = 0.0f;
            transform.position = new Vector3(transform.position.x, 0, transform.position.z);
        }
        return deltaY;
    }
    protected void Run()
    {
        if (ChangePhase)
        {
            Ani.SetTrigger("Run");
            Ani.ResetTrigger("Idle");
            ChangePhase = false;
        }
    }
    protected virtual void Attack(Vector3 target)
    {
        if (ChangePhase)
        {
            // Attack starts only from the Idle or Run state of layer 0. In any other state nothing
            // fires, yet the flag is still cleared, so the request is dropped.
            AniStateInfo = Ani.GetCurrentAnimatorStateInfo(0);
            if (AniStateInfo.IsName("Idle"))
            {
                Ani.SetTrigger("Attack");
                Ani.ResetTrigger("Idle");
            }
            if (AniStateInfo.IsName("Run"))
            {
                Ani.SetTrigger("Attack");
            }

            ChangePhase = false;
        }
    }
    protected void Idle()
    {
        if (ChangePhase)
        {
            Ani.SetTrigger("Idle");
        }
    }
    protected void ZoomIn(float height)
    {
        // Scale grows linearly with height, e.g. height 2 with ZoomInDelta 0.1 gives 1.2, and
        // height 0 gives 1.
        float factor = 1 + height * ZoomInDelta;
        transform.localScale = Vector3.one * factor;
    }
    protected virtual void PhaseManager()
    {
    }
    #region 服务端提供的数据
    /// <summary>
    /// Reads array entries 1 to 6: level, max HP, state type, x, z, and a heading in radians that
    /// is converted to degrees for yaw. Height and the other rotation axes keep the transform's
    /// values, and the transform itself is not moved. The Parse calls throw on malformed text.
    /// </summary>
    public virtual void InitData(string[] dataArray, int key)
    {
        SoldierID = key;
        SoldierLvl = int.Parse(dataArray[1]);
        HPMaxValue = float.Parse(dataArray[2]);
        SoldierStateType = int.Parse(dataArray[3]);
        Position = new Vector3(float.Parse(dataArray[4]), transform.position.y, float.Parse(dataArray[5]));
        Direction = Quaternion.Euler(transform.eulerAngles.x, Mathf.Rad2Deg * float.Parse(dataArray[6]), transform.eulerAngles.z);

    }
    //部队未上车前
    public void UpdateDataOffCar(M_SoldierInfo info)
    {
        SoldierStateType = info.SoldierState.SoldierStateType;
        // The server position is 2D: its X becomes world x, its Y becomes world z, and the height
        // is a fixed value. Direction is a yaw already in degrees.
        Position = new Vector3(info.SoldierState.Position.X, SysDefine.Value.Y_Value, info.SoldierState.Position.Y);
        Direction = Quaternion.Euler(new Vector3(0, info.SoldierState.Direction, 0));
        CurrHPValue = info.SoldierState.CurrHPValue;
        transform.position = Position;
        transform.rotation = Direction;
    }
    public void UpdateDataBelongSomeone(M_SoldierInfo info)
    {

        Position = new Vector3(info.SoldierState.Position.X, SysDefine.Value.Y_Value, info.SoldierState.Position.Y);
        SoldierStateType = info.SoldierState.SoldierStateType;
        Direction = Quaternion.Euler(new Vector3(0, info.SoldierState.Direction, 0));
        CurrHPValue = info.SoldierState.CurrHPValue;
        // The transform follows the server position only while jumpLock is set.
        if (!jumpLock)
        {

        }
        else
        {
            transform.position = Position;
        }
        // Creates the soldier's card once, at its screen position as seen by the main camera.
        if (!initCardOnce)
        {
            initCardOnce = true;
            var screenPosition = (Vector2)Camera.main.WorldToScreenPoint(transform.position);
            MonoSingleton<FightUI>.Instance().InitCard(SoldierType, screenPosition);

        }
        transform.rotation = Direction;
    }
    #endregion

    #region 受伤
    public void Injured()
    {
        if (StartInjuredAction && !duringInjuredAction)
        {
            injuredPos = transform.position;
            duringInjuredAction = true;
            StartInjuredAction = false;
        }
        if (duringInjuredAction)
        {

            if (InjuredTimer >= InjuredActionTime)
            {
                // After the push phase, eases back with a 0.1 s smoothing time and snaps home
                // within 0.2 units, which ends the action.
                transform.position = Vector3.SmoothDamp(transform.position, injuredPos, ref currentVel, 0.1f);
                if (Vector3.Distance(transform.position, injuredPos) <= 0.2f)
                {
                    transform.position = injuredPos;
                    InjuredTimer = 0;
                    duringInjuredAction = false;

                }
            }
            else
            {
                InjuredTimer += Time.deltaTime;
                // Pushes back 0.1 units along the soldier's local back each frame for
                // InjuredActionTime seconds.
                transform.Translate(Vector3.back * 0.1f, Space.Self);
            }


        }
    }
    #endregion
    public void ActionStopJumpRoll()
    {
        // Only in the PickedUp phase does this switch the animator to Fly.
        if (_ActionPhase == ActionPhase.PickedUp)
        {
            Ani.SetBool("Fly", true);
        }
    }
    #endregion
    #endregion
}
