/*
 * Runs a timed skill that moves a marker along a path and traces it with a line. ShowSkill sets up
 * the LineRenderer, marks the skill as executing and starts a 5 second countdown. SkillPlay asks
 * BattleManager for path points, spawns the marker and tweens it along them, while SkillUpdate
 * adds each new marker position to the line. When the countdown ends, OverSkill stops the tween,
 * removes the marker, tells BattleManager and destroys this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using MyFramework;


public class SkillSee : MonoBehaviour,SkillBase,IMsgSender
{
    public enum e_SKLL_SEE_STATE
    {
        wait,//等待
        excute,//执行中
        timeout,//结束
    }
    public int Type{get;set;}
    public float DurationTime { get; set; }
    public float CDtime { get; set; }
    public AppData.Skill skillInfo { get; set; }
    /// <summary>
    /// Path points for the current SkillPlay, as supplied by BattleManager.
    /// </summary>
    List<Vector3> seePoints=new List<Vector3>();
    private Tweener tweenr;
    private LineRenderer line;
    /// <summary>
    /// Positions drawn so far; a position already in the list is not added again.
    /// </summary>
    private List<Vector3> pointsList = new List<Vector3>();
    private GameObject skillSeeCub;

   public e_SKLL_SEE_STATE skillState;
    public virtual void ShowSkill(AppData.Skill skill)
    {
        seePoints=new List<Vector3>();
        skillInfo = skill;
        DurationTime = 5;
        skillState = e_SKLL_SEE_STATE.excute;
     
        if (gameObject.GetComponent<LineRenderer>())
        {
            line = gameObject.GetComponent<LineRenderer>();
            // The previous cast's material is released before a new one is made below.
            Destroy(line.material);
        }
        else
        {
            line = gameObject.AddComponent<LineRenderer>();
        }
       
        line.material = new Material(Shader.Find("Particles/Additive"));
        line.positionCount = 0;
        line.startWidth = 0.1f;
        line.endWidth = 0.1f;
        line.useWorldSpace = true;
        pointsList = new List<Vector3>();
        // Started by name, so the coroutine can also be stopped by this name; a countdown still
        // running from an earlier call is stopped first.
        StopCoroutine("SkillCountDown");
        StartCoroutine("SkillCountDown");
    }

    public void SkillUpdate()
    {
        // Skips a position already in the list, so a marker that has not moved adds no point.
        if (!pointsList.Contains(skillSeeCub.transform.position))
        {
            pointsList.Add(skillSeeCub.transform.position);
        }
       
        line.positionCount = pointsList.Count;
        for (int i = 0; i < pointsList.Count; i++)
        {

            line.SetPosition(i, pointsList[i]);
        }
    }

    void DestroyLine()
    {
        // Clears the list and the drawn line but keeps the same list object.
        pointsList.RemoveRange(0, pointsList.Count);
        line.positionCount = 0;
    }
    //断出路线
    public virtual void SkillPlay(GameObject go)
    {
        seePoints = MyFramework.MonoSingleton<BattleManager>.Instance().SeePointsCollect(go);
        skillCreateSeeCub(go.transform.localPosition);
        DestroyLine();
        if (seePoints.Count>0)
	    {
            // Tween time is 0.2 s per point, so 6 points take 1.2 s; OnUpdate redraws the line on
            // each tween update.
            tweenr = skillSeeCub.transform.DOPath(seePoints.ToArray(), seePoints.Count * 0.2f).OnUpdate(SkillUpdate).OnComplete(TweenOver);
	    }else
	    {
            // With no path, the marker is removed after 0.2 s and nothing is drawn.
            Destroy(skillSeeCub, 0.2f);
	    }
    }

    void TweenOver()
    {
        DestroyLine();
        Destroy(skillSeeCub);
    }

    private void skillCreateSeeCub(Vector3 pos)
    {
        // Only one marker exists at a time; the marker from a previous play is removed first.
        if (skillSeeCub != null)
        {
            Destroy(skillSeeCub);
            skillSeeCub = null;
        }
        skillSeeCub = MonoSingleton<BattleManager>.Instance().CreateSeeCub();
        // z is set to 0; x and y come from the clicked object's local position.
        skillSeeCub.transform.localPosition = new Vector3(pos.x, pos.y, 0);

    }

    void Start()
    {
        skillState = e_SKLL_SEE_STATE.wait;
     
    }

    IEnumerator SkillCountDown()
    {
        // Counting runs only if ShowSkill set the state to excute before starting this coroutine.
        if (skillState == e_SKLL_SEE_STATE.excute)
        {
            while (DurationTime > 0)
            {
                // With DurationTime at 5, this loops five times, so the skill ends about 5 s after
                // ShowSkill.
                yield return new WaitForSeconds(1);
                DurationTime--;
            }
            Debug.Log("技能时间完成");
            OverSkill();
            
        }
        yield return 0;
    }

    void OverSkill()
    {
        skillState = e_SKLL_SEE_STATE.timeout;
        if (tweenr!=null)
        {
            tweenr.Kill();
        }
        Destroy(skillSeeCub);
        MonoSingleton<BattleManager>.Instance().SkillExcuteOver("SkillSee");
        // Destroy takes effect at the end of the frame, so DestroyLine below still runs.
        Destroy(gameObject.GetComponent<SkillSee>());
        DestroyLine();
    }
}
