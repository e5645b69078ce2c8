/*
 * Drives one fighter's battle HUD: name, health bar and text, a turn countdown and a skill
 * countdown bar. A System.Timers timer ticks once a second off the main thread and only decrements
 * curTimeCountdown. Update, on the main thread, reads that value to redraw the number, the fill
 * bar and the last-five-seconds warning. Damage is eased in: SetDamage records a start and a drop,
 * and Update lerps the health toward it. The countdown moves between run, store and over through
 * the start, store, restore and over methods.
 */
using MyFramework;
using System.Collections;
using System.Timers;
using UnityEngine;
using UnityEngine.UI;

public class BattleTip : MonoBehaviour, IMsgReceiver
{
    /// <summary>
    /// run means the timer ticks, store means it is paused and can resume, and over means it is
    /// stopped and reset.
    /// </summary>
    public enum e_rtimeCountDown
    {
        run,
        store,
        over,
    }

    //玩家名字
    public Text roleName;
    //玩家倒计时
    public Text countDownText;
    //玩家倒计时条
    public Image countDownImg;
    //玩家血条
    public Slider Hpslider;
    //玩家血量
    public Text HpText;

    //技能倒计时
    public Image skillCountdownImg;

    public AudioClip time;

    //存储当前血量
    private float curhp;
    //存储扣血前血量
    private float startHp;
    //存储血条值
    private float damage;

    //设置最大血量
    private float maxhp = 200;
    //倒计时间
    private int timeOut = 100;
    //倒计时赋值变量
    private int curTimeCountdown;
    //倒计时开关
    private bool bReady = false;
    //倒计时计时器的状态
    public e_rtimeCountDown rtimeState = e_rtimeCountDown.over;
    //用来扣血的倒计时
    private float tempTime = 0;
    //技能倒计时所需变量
    private System.Timers.Timer timer = new System.Timers.Timer(1000.0);
    /// <summary>
    /// Ticks every 100 ms and removes 0.1 per tick, so skillCountdown tracks seconds left. Both
    /// skill values start at -1, so before any skill the bar reads -1 / -1 = 1.
    /// </summary>
    private System.Timers.Timer skillTimer = new System.Timers.Timer(100.0);

    private float skillCountdown = -1;
    private float maxSkillTime = -1;

    //初始化数据
    public void InitSet(float _maxhp, int _timeout, string _name)
    {
        roleName.text = _name;
        maxhp = _maxhp;
        this.curhp = maxhp;
        startHp = maxhp;
        this.timeOut = _timeout;
        HpText.text = this.curhp.ToString();
        tempTime = 0;
        damage = 0;
        curTimeCountdown = timeOut;
        Debug.Log("HpText: " + HpText.text);
        rtimeState = e_rtimeCountDown.over;
    }

    private void Awake()
    {      
    }

    private void SKILL_SeeBegin(params object[] paramList)
    {
        SkillBase skill = (SkillBase)paramList[0];
        maxSkillTime = skill.DurationTime;
        skillCountdown = maxSkillTime;
        skillCountdownImg.gameObject.SetActive(true);
        skillTimer.Start();
    }

    private void SKILL_SeeOver(params object[] paramList)
    {
        skillCountdownImg.gameObject.SetActive(false);
        skillTimer.Stop();
    }

    void Start()
    {
        //血量参数初始化
        this.curhp = maxhp;
        startHp = maxhp;
        damage = 0;

        // Enabling and then stopping at once attaches the tick handler without starting ticks.
        // bReady then lets a waiting delayCounDown go on.
        timer.Enabled = true; //是否触发Elapsed事件
        timer.Elapsed += new ElapsedEventHandler(CountDown);
        timer.Stop();
        bReady = true;

        skillTimer.Enabled = true;
        skillTimer.Elapsed += new ElapsedEventHandler(SkillCountDown);
        skillTimer.Stop();

        if (skillCountdownImg.gameObject.activeSelf)
        {
            skillCountdownImg.gameObject.SetActive(false);
        }
    }

    private void SkillCountDown(object sender, ElapsedEventArgs e)
    {
        if (skillCountdown > 0)
        {
            skillCountdown -= 0.1f;
        }
    }

    private void CountDown(object sender, ElapsedEventArgs e)
    {
        try
        {
            // The lock pairs with the one in OverTimeCountDown, so a reset and a decrement cannot
            // interleave. The Enabled check drops a tick that arrives after Stop.
            lock (timer)
            {
                if (timer.Enabled && curTimeCountdown > 0)
                {
                    curTimeCountdown--;
                }
            }
        }
        catch (System.Exception ee)
        {
            Debug.Log("执行定时器事件失败:" + ee.Message);
        }
    }
    //开始倒计时
    public void StartTimeCountDown(params object[] paramList)
    {
        // The coroutine waits for bReady, so a call made before this component's Start still
        // begins only after the timer is set up.
        StartCoroutine("delayCounDown");
    }

    IEnumerator delayCounDown()
    {
        yield return new WaitUntil(() => { return bReady; });
        rtimeState = e_rtimeCountDown.run;
        curTimeCountdown = timeOut;
        countDownText.text = timeOut.ToString();
        countDownImg.fillAmount = 1;
        timer.Start();
    }

    //停止倒计时
    public void OverTimeCountDown(params object[] paramList)
    {
        rtimeState = e_rtimeCountDown.over;
        lock (timer)
        {
            timer.Stop();
            curTimeCountdown = timeOut;
        }
        countDownText.text = timeOut.ToString();
        countDownImg.fillAmount = 1;
    }

    //恢复倒计时
    public void RestoreCountDown()
    {
        // Only a paused countdown resumes, from the value it stopped at.
        if (rtimeState == e_rtimeCountDown.store)
        {
            timer.Start();
            rtimeState = e_rtimeCountDown.run;
        }        
    }
    //停止倒计时（战斗控制屏蔽玩家操控
    public void StoreCountDown()
    {
        if (rtimeState == e_rtimeCountDown.run)
        {
            timer.Stop();
            rtimeState = e_rtimeCountDown.store;
        }     
    }

    //扣血
    public void SetDamage(params object[] paramList)
    {
        // paramList[0] must be a boxed int. The drop starts from the health shown now. Capping
        // damage at that value keeps health at zero or above: at 30 health a hit of 50 becomes 30.
        int _damage = (int)paramList[0];
        startHp = curhp;
        damage = _damage;
        if (damage > startHp)
        {
            damage = startHp;
        }
        tempTime = 0;
    }

    void Update()
    {
        //平滑扣血
        curhp = Mathf.Lerp(startHp, startHp - damage, tempTime);
        tempTime += Time.deltaTime;

        HpText.text = (int)curhp + "";

        Hpslider.value = curhp / maxhp;
        Animator animator = countDownText.transform.parent.GetComponent<Animator>();
        // In the last five seconds (1 to 5), the animator and the sound start once. The enabled
        // check stops them from restarting every frame.
        if (curTimeCountdown <= 5 && curTimeCountdown > 0)
        {
            if (!animator.enabled)
            {
                animator.enabled = true;
                MonoSingleton<MusicManagerEx>.Instance().PlayMusic(time, 5, false, true);
            }   
        }
        else
        {
            if (countDownText.transform.parent.localScale != Vector3.one)
            {
                countDownText.transform.parent.localScale = Vector3.one;
            }
            if (animator.enabled)
            {
                animator.enabled = false;
            }   
        }

        countDownText.text = curTimeCountdown + "";
        // Example: 15 of 30 seconds left gives a half-full bar.
        countDownImg.fillAmount = (float)curTimeCountdown / timeOut;
        
        skillCountdownImg.fillAmount = skillCountdown / maxSkillTime;
    }

    void OnDestroy()
    {
        timer.Dispose();
        skillTimer.Dispose();
    }
}
