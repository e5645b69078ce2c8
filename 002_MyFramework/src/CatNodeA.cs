/*
 * Represents one cat on the battle grid and animates it. It keeps two copies of its grid data.
 * curNode is the committed position and facing. seeNode is a probe that Skill and NextNodeDir turn
 * to look ahead, and RestSeeNode copies curNode back into it. LightNode plays the hit sound, pops
 * a count number, plays the Spine attack clip and rotates RotaForm a quarter turn, committing the
 * new facing through CurNodeDirFix. When the rotation tween completes, AnimationEnd adds one to
 * Count and raises excuteOver.
 */
using UnityEngine;
using System.Collections;
using System;
using DG.Tweening;
using Spine;
using Spine.Unity;
using MyFramework;

public class CatNodeA : MonoBehaviour,NodeBase
{
   

    /// <summary>
    /// Raised once the rotation after a light finishes. It carries curNode, the incremented Count
    /// and IsOnfire.
    /// </summary>
    public delegate void EventHandler(nodeEventArgs e);
    public event EventHandler excuteOver;

    public delegate void MouseDownEvent(GameObject go);
    //鼠标按下事件的动作
    public event MouseDownEvent OnmouseDown;

    /// <summary>
    /// 猫的类型
    /// </summary>
    public int Type
    {
        get;set;
    }

    /// <summary>
    /// 当前格子
    /// </summary>
    public BattleData.nodes curNode
    {
        get; set;
    }

    /// <summary>
    /// 发生动作的格子数量
    /// </summary>
    public int Count
    {
        get;set;
    }

    public bool IsOnfire
    {
        get;set;
    }

    public BattleData.nodes seeNode
    {
        get; set;
    }

    public AudioClip audio
    {
        get;set;
    }

    /// <summary>
    /// 小猫执行技能
    /// params param[猫的种类]
    /// </summary>
    /// <param name="paramList"></param>
    /// <returns></returns>
    public virtual BattleData.nodes Skill(params object[] paramList)
    {
        // paramList[0] must be a string. Types "1" and "2" turn the probe one step, and other
        // values return it unturned. The returned object is seeNode itself, so later turns or
        // RestSeeNode change what the caller holds.
        switch ((string)paramList[0])
        {
            case "1":
            case "2":
                NextNodeDir();
                break;
               
        }
        return seeNode;
    }

    // Use this for initialization
    void Start()
    {
        
    }

    public virtual void Init(AppData.FosterNodes _node)
    {
        // curNode and seeNode are filled into separate new objects, so turning the probe never
        // changes the committed node. This overload leaves audio unset, so LightNode plays no
        // sound.
        curNode = new BattleData.nodes();
        curNode.Direction_X = _node.Direction_X;
        curNode.Direction_Y = _node.Direction_Y;
        curNode.Type = _node.Type;
        curNode.Pos_X = _node.Pos_X;
        curNode.Pos_Y = _node.Pos_Y;
        Type = _node.Type;

        seeNode = new BattleData.nodes();
        seeNode.Direction_X = _node.Direction_X;
        seeNode.Direction_Y = _node.Direction_Y;
        seeNode.Type = _node.Type;
        seeNode.Pos_X = _node.Pos_X;
        seeNode.Pos_Y = _node.Pos_Y;
    }

    public virtual void Init(BattleData.nodes _node,AudioClip _audio)
    {
        audio = _audio;
        curNode = new BattleData.nodes();
        curNode.Direction_X = _node.Direction_X;
        curNode.Direction_Y = _node.Direction_Y;
        curNode.Type = _node.Type;
        curNode.Pos_X = _node.Pos_X;
        curNode.Pos_Y = _node.Pos_Y;
        Type = _node.Type;

        seeNode = new BattleData.nodes();
        seeNode.Direction_X = _node.Direction_X;
        seeNode.Direction_Y = _node.Direction_Y;
        seeNode.Type = _node.Type;
        seeNode.Pos_X = _node.Pos_X;
        seeNode.Pos_Y = _node.Pos_Y;
    }
   /// <summary>
   /// 下一个格子的方向
   /// </summary>
    public virtual void NextNodeDir()
    {
        // Turns the probe one quarter step through (1,0), (0,-1), (-1,0), (0,1) and back. Any
        // other direction pair is left as is.
        if (seeNode.Direction_X == 1 && seeNode.Direction_Y == 0)
        {
            seeNode.Direction_X = 0;
            seeNode.Direction_Y = -1;
        }
        else if (seeNode.Direction_X == 0 && seeNode.Direction_Y == -1)
        {
            seeNode.Direction_X = -1;
            seeNode.Direction_Y = 0;
        }
        else if (seeNode.Direction_X == -1 && seeNode.Direction_Y == 0)
        {
            seeNode.Direction_X = 0;
            seeNode.Direction_Y = 1;
        }
        else if (seeNode.Direction_X == 0 && seeNode.Direction_Y == 1)
        {
            seeNode.Direction_X = 1;
            seeNode.Direction_Y = 0;
        }

    }
    /// <summary>
    /// 还原检测点
    /// </summary>
    public virtual void RestSeeNode()
    {
        // Copies field by field rather than assigning the reference, which keeps the two nodes
        // separate.
        seeNode.Pos_X = curNode.Pos_X;
        seeNode.Pos_Y = curNode.Pos_Y;
        seeNode.Type = curNode.Type;
        seeNode.Direction_X = curNode.Direction_X;
        seeNode.Direction_Y = curNode.Direction_Y;
    }

    /// <summary>
    /// Unity calls this when the cat's collider is clicked, and the event hands the GameObject to
    /// subscribers.
    /// </summary>
    public virtual void OnMouseDown()
    {
        if (OnmouseDown != null)
        {
            OnmouseDown(this.gameObject);
        }
    }
    /// <summary>
    /// 点燃光效
    /// </summary>
    /// <param name="isOnfire">是否点燃其他火柴</param>
    /// <param name="count">点燃的次数</param>
    public virtual void  LightNode(bool isOnfire,int count)
    {
        // Count is the number shown in the pop-up, and it is raised by one when the rotation ends.
        Count = count;

        if (audio != null)
        {
            MonoSingleton<MusicManagerEx>.Instance().PlayMusic(audio, 2, false, false);
        }
        StartCoroutine(DelayLight(isOnfire));
    }
    /// <summary>
    /// 拓展用的方法--点亮格子不需要播放数字动画
    /// </summary>
    public virtual void LightNodeEx(bool isOnfire,int count)
    {
        Count = count;
        // Runs the same sequence as LightNode without sound or number, and seeNode is not reset
        // afterwards.
        StartCoroutine(DelayLightEx(isOnfire));
    }
    /// <summary>
    /// 获取数字动画的图片
    /// </summary>
    /// <param name="num"></param>
    public virtual void GetNumName( int num )
    {
        // Digits come from tupianzi_1 by index. Below 10, one digit is shown. From 10 to 99 the
        // number is split, so 37 becomes 3 and 7. 100 and above display 99.
        if (num < 10)
        {
            SpriteRenderer sr = transform.Find("Num").transform.Find("Num1").GetComponent<SpriteRenderer>();
            sr.sprite = MonoSingleton<BattleManager>.Instance().GetCanvas().tupianzi_1[num];
            transform.Find("Num").transform.Find("Num2").gameObject.SetActive(false);
        }
        else if (num >= 10 && num < 100)
        {
            int tNum1 = num / 10;
            SpriteRenderer sr = transform.Find("Num").transform.Find("Num1").GetComponent<SpriteRenderer>();
            sr.sprite = MonoSingleton<BattleManager>.Instance().GetCanvas().tupianzi_1[tNum1];
            int tNum2 = num % 10;
            transform.Find("Num").transform.Find("Num2").gameObject.SetActive(true);
            SpriteRenderer sr1 = transform.Find("Num").transform.Find("Num2").GetComponent<SpriteRenderer>();
            sr1.sprite = MonoSingleton<BattleManager>.Instance().GetCanvas().tupianzi_1[tNum2];
        }
        else
        {
            SpriteRenderer sr = transform.Find("Num").transform.Find("Num1").GetComponent<SpriteRenderer>();
            sr.sprite = MonoSingleton<BattleManager>.Instance().GetCanvas().tupianzi_1[9];
            transform.Find("Num").transform.Find("Num2").gameObject.SetActive(true);
            SpriteRenderer sr1 = transform.Find("Num").transform.Find("Num2").GetComponent<SpriteRenderer>();
            sr1.sprite = MonoSingleton<BattleManager>.Instance().GetCanvas().tupianzi_1[9];
        }
    }

    public virtual void CurNodeDirFix()
    {
        if (curNode.Direction_X == 1 && curNode.Direction_Y == 0)
        {
            curNode.Direction_X = 0;
            curNode.Direction_Y = -1;
        }
        else if (curNode.Direction_X == 0 && curNode.Direction_Y == -1)
        {
            curNode.Direction_X = -1;
            curNode.Direction_Y = 0;
        }
        else if (curNode.Direction_X == -1 && curNode.Direction_Y == 0)
        {
            curNode.Direction_X = 0;
            curNode.Direction_Y = 1;
        }
        else if (curNode.Direction_X == 0 && curNode.Direction_Y == 1)
        {
            curNode.Direction_X = 1;
            curNode.Direction_Y = 0;
        }
    }

    public virtual Vector3 CurAngle()
    {
        return transform.Find("RotaForm").eulerAngles - new Vector3(0, 0, 90);
    }

    public virtual void ShowMiss()
    {
        Transform numTrs = transform.Find("Num").transform;
        numTrs.eulerAngles = new Vector3(0,0, transform.eulerAngles.z * -1f);
        Vector3 curTrsScale = numTrs.localScale;
        numTrs.localScale = Vector3.zero;
        numTrs.Find("x").gameObject.SetActive(false);
        numTrs.Find("Num1").gameObject.SetActive(false);
        numTrs.Find("Num2").gameObject.SetActive(false);
        numTrs.Find("Miss").gameObject.SetActive(true);
        numTrs.gameObject.SetActive(true);
        // The label rises by 15% of the sprite width (0.3 / 2): for a width of 2 it moves up 0.3
        // units while growing back from zero to its old scale.
        Vector3 endPos = numTrs.position + Vector3.up * ( GetComponent<SpriteRenderer>().size.x * 0.3f / 2);
        Tweener tweenr = numTrs.DOMove(endPos, 0.42f);
        numTrs.DOScale(curTrsScale, 0.4f);
        // Once the rise ends, MissShowEnd restores the digit children and hides the label.
        tweenr.OnComplete(MissShowEnd);


    }




    IEnumerator DelayLightEx(bool isOnfire)
    {
        transform.Find("RotaForm").transform.Find("CatZhaMao").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        transform.Find("RotaForm").transform.Find("CatZhaMao").gameObject.SetActive(false);
        transform.Find("RotaForm").transform.Find("CatAnimtion").Find("SKAnimtion").GetComponent<SkeletonAnimation>().skeleton.SetSlotsToSetupPose();
        transform.Find("RotaForm").transform.Find("CatAnimtion").Find("SKAnimtion").GetComponent<SkeletonAnimation>().state.ClearTracks();
        transform.Find("RotaForm").transform.Find("CatAnimtion").Find("SKAnimtion").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "attack", false);
        transform.Find("RotaForm").transform.Find("CatAnimtion").Find("SKAnimtion").GetComponent<SkeletonAnimation>().AnimationState.Complete += new Spine.AnimationState.TrackEntryDelegate(AnimationState_Complete);
        IsOnfire = isOnfire;
        Vector3 angle = CurAngle();

        Tweener tweenr = transform.Find("RotaForm").DOLocalRotate(angle, 0.5f, RotateMode.Fast);
        tweenr.OnComplete(AnimationEnd);

        // The facing is committed as soon as the tween starts, not when it ends.
        CurNodeDirFix();
    }

    IEnumerator DelayLight(bool isOnfire)
    {
        transform.Find("RotaForm").transform.Find("CatZhaMao").gameObject.SetActive(true);
        // The number pop runs alongside the flash. It starts at zero scale, rises and grows over
        // about 0.4 s, and then TNumFinish hides it.
        GetNumName(Count);
        Transform tNum = transform.Find("Num").transform;
        tNum.eulerAngles = new Vector3(0,0, transform.eulerAngles.z * -1f);
        Vector3 tempScale = tNum.localScale;
        tNum.localScale = Vector3.zero;
        tNum.gameObject.SetActive(true);
        Vector3 tagPos = tNum.position + Vector3.up * (GetComponent<SpriteRenderer>().size.x * 0.3f / 2);
        Tweener tweener = tNum.DOMove(tagPos, 0.42f);
        tNum.DOScale(tempScale, 0.4f);
        tweener.OnComplete(TNumFinish);
        yield return new WaitForSeconds(0.2f);
        transform.Find("RotaForm").transform.Find("CatZhaMao").gameObject.SetActive(false);
        // Slots return to the setup pose and the tracks are cleared, so the attack does not carry
        // over the previous clip's state.
        transform.Find("RotaForm").transform.Find("CatAnimtion").Find("SKAnimtion").GetComponent<SkeletonAnimation>().skeleton.SetSlotsToSetupPose();
        transform.Find("RotaForm").transform.Find("CatAnimtion").Find("SKAnimtion").GetComponent<SkeletonAnimation>().state.ClearTracks();
        transform.Find("RotaForm").transform.Find("CatAnimtion").Find("SKAnimtion").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "attack", false);
        // The handler unsubscribes itself when it runs, so each light adds one listener that fires
        // once and then switches to the looping stand clip.
        transform.Find("RotaForm").transform.Find("CatAnimtion").Find("SKAnimtion").GetComponent<SkeletonAnimation>().AnimationState.Complete += new Spine.AnimationState.TrackEntryDelegate(AnimationState_Complete);
        IsOnfire = isOnfire;
        // CurAngle gives a quarter-turn target: a RotaForm at z 180 rotates to z 90 over 0.5 s.
        Vector3 angle = CurAngle();

        Tweener tweenr = transform.Find("RotaForm").DOLocalRotate(angle, 0.5f, RotateMode.Fast);
        tweenr.OnComplete(AnimationEnd);

        CurNodeDirFix();
        // Commit first and then copy into the probe, so the next look-ahead starts from the new
        // facing.
        RestSeeNode();
    }

    public virtual void TNumFinish()
    {
        Transform num = transform.Find("Num").transform;
        // Resetting the local position undoes the rise, so the next pop starts at the cat.
        num.localPosition = Vector3.zero;
        num.gameObject.SetActive(false);
    }

    public virtual void AnimationState_Complete(Spine.TrackEntry trackEntry)
    {
        UnityEngine.Debug.Log("---------------------DelayLight----------------------");
        transform.Find("RotaForm").transform.Find("CatAnimtion").Find("SKAnimtion").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "stand", true);
        transform.Find("RotaForm").transform.Find("CatAnimtion").Find("SKAnimtion").GetComponent<SkeletonAnimation>().AnimationState.Complete -= AnimationState_Complete;
    }

    public virtual void ShowFanfuDa(int count, Transform camera)
    {
        StartCoroutine(DelayFanfuDa(count, camera));
    }

    IEnumerator DelayFanfuDa(int count, Transform camera) {
        // Swaps the small cat for the Da object during the finishing move, then swaps back.
        transform.Find("smallCat").gameObject.SetActive(false);
        transform.Find("zhaMao").gameObject.SetActive(false);
        transform.Find("Da").gameObject.SetActive(true);
        Animator daAnimator = transform.Find("Da").GetComponent<Animator>();
        daAnimator.SetBool("finalKill", true);
        daAnimator.speed = 2;

        // Shakes the camera for 0.2 s with strength 0.15 while Da plays at double speed.
        camera.DOShakePosition(0.2f, 0.15f);

        // The pose lasts 0.07 s per count, so a count of 10 gives 0.7 s.
        yield return new WaitForSeconds(0.07f * count);
        daAnimator.SetBool("finalKill", false);
        transform.Find("smallCat").gameObject.SetActive(true);
        transform.Find("zhaMao").gameObject.SetActive(false);
        transform.Find("Da").gameObject.SetActive(false);
    }

    public virtual void AnimationEnd()
    {
        // Incremented before the event fires, so LightNode(..., 3) reports 4.
        Count += 1;
        OnExcuteOver();
    }



    public virtual void MissShowEnd()
    {
        Transform numTrs = transform.Find("Num").transform;
        numTrs.Find("x").gameObject.SetActive(true);
        numTrs.Find("Num1").gameObject.SetActive(true);
        numTrs.Find("Num2").gameObject.SetActive(true);
        numTrs.Find("Miss").gameObject.SetActive(false);
        numTrs.localPosition = Vector3.zero;
        numTrs.gameObject.SetActive(false);
    }

    /// <summary>
    /// 展示动画
    /// </summary>
    public virtual void ShowAnimation()
    {

    }

    public virtual void OnExcuteOver()
    {
        // With no subscribers, nothing is raised.
        if (excuteOver != null)
        {
            excuteOver(new nodeEventArgs(curNode, this.Count, this.IsOnfire));
        }
    }
}
