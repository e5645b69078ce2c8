/*
 * Builds and drives the battle board: it spawns one cat node per stage cell under catsGrid, wires
 * each node's finish event to a listener that hands the chain to the next cell, and plays the two
 * big cats' Spine animations, sounds and damage-number labels. CreateMapEx or CreateMap must run
 * first, because it fills curMatrix and curNodeArr, which the listeners, JugeOver, FindSeeNode,
 * ShowMiss and LightNode all index as [x, y]. When a chain runs off the board or into an empty
 * cell, that node's event data is kept in lastNode and BattleManager is flagged through
 * smallCatMoveFinish. AddOneDamage, ShowMiss and ShowLianxuDa then read lastNode.
 */
using UnityEngine;
using System.Collections;
using MyFramework;
using System.Collections.Generic;
using Spine.Unity;
using Spine;

public class BattleCanvas : MonoBehaviour,IMsgReceiver
{
	/// <summary>
	/// Prefab cloned once for every non-empty stage cell.
	/// </summary>
	public GameObject cat;
	public Transform catsGrid;

	/// <summary>
	/// Small-cat skeletons, indexed by node Type 0–2 in CreateMapEx.
	/// </summary>
	public SkeletonDataAsset[] skeletonDataAsset;
	/// <summary>
	/// Big-cat skeletons, picked by pet id in BigCatSkin.
	/// </summary>
	public SkeletonDataAsset[] skeletonDaMao;

	public Sprite[]catsZhaMao;
    //1列，2行
	private Vector2[,] curMatrix;

    /// <summary>
    /// Spawned node objects indexed [x, y]; a cell with no stage node stays null, and JugeOver
    /// treats that as the end of a chain.
    /// </summary>
    private GameObject[,] curNodeArr;

    public BattleData.StageInfo battleData;

    public Transform HeroGroup;
    public Transform EnmyGroup;


    /// <summary>
    /// Prefab for one damage label; GetNumName expects it to have children num1 to num4.
    /// </summary>
    public GameObject DamLabs;


    public Camera mainCamera;
     


    //定义图片数组
    public Sprite[] tupianzi_1;

    /// <summary>
    /// Particle effects shown by ShowDaRenEffer: index 1 when the attack flag is true, index 0
    /// otherwise.
    /// </summary>
    public GameObject[] effers;
    //战斗中的音效集合
    public AudioClip[] audio_bigCatAtk;
    //大猫战斗受伤音效
    public AudioClip[] audio_bigCatHit;
    //小猫触动音效
    public AudioClip[] audio_smallCat;

    //战斗中使用的大猫攻击音效 
    private AudioClip audio_heroBigCatAtk;

    /// <summary>
    /// BigCatSkin fills these four clips; the attack and hit methods read them later.
    /// </summary>
    private AudioClip audio_enmyBigCatAtk;

    //战斗中使用的大猫被打音效  
    private AudioClip audio_herobigCatHit;
    /// <summary>
    /// The clip fields are null until BigCatSkin has run for that side.
    /// </summary>
    private AudioClip audio_enmybigCatHit;

    //战斗中的计时音效
    public AudioClip time;

    /// <summary>
    /// Skeletons that received the latest attack or hit animation. Each is kept so its Complete
    /// handler can be removed before the next call.
    /// </summary>
    private SkeletonAnimation curSkDaRen;
    private SkeletonAnimation curBeiDaRen;

    /// <summary>
    /// Shared by the attack and hit methods; the last call sets it. A value of 1 stops the
    /// completion handlers from queuing the stand loop again.
    /// </summary>
    private int _isOver;

    void Awake()
    {
        // BattleManager reaches this canvas through this reference, so the object must be awake
        // before the manager uses it.
        BattleManager.Instance().battleCanvas = this;
    }

    void Start()
    {
    }

    public void PlayTimeAudio()
    {
        // Plays the clip in the time field.
        MusicManager.Instance().PlayMusicEx(time, true, false);
    }

    public void QuitRoom()
    {
        // Destroys every spawned node but keeps the array, so a later call to CreateMapEx or
        // CreateMap replaces it.
        if (curNodeArr != null)
        {
            for(int i = 0; i < curNodeArr.GetLength(1);i++)
            {
                for(int j = 0; j < curNodeArr.GetLength(0); j++)
                {
                    Destroy(curNodeArr[j, i]);
                }
            }
        }
    }
  

    public void LightNode(BattleData.OnFire msg)
    {
        // Starts a chain at the cell named in the message, passing true and a count of 1. Each
        // node's listener then carries it on to the next cell.
        curNodeArr[msg.Pos_X, msg.Pos_Y].GetComponent<NodeBase>().LightNode(true, 1);
    }

    public GameObject bCreateSeeCub()
    {
        // The prefab is loaded from Resources on each call. The copy is parented to catsGrid so it
        // moves with the board.
        Object obj = Resources.Load("Battle/seePoint");
        return Instantiate(obj, this.catsGrid) as GameObject;
    }

    //生成地图
    public void CreateMapEx(BattleData.StageInfo _grade)
    {
        // Stores the stage and computes cell positions first; every later step and every listener
        // indexes curMatrix and curNodeArr by the stage's Max_X and Max_Y.
        battleData = _grade;
        curMatrix = catHelper.CreateNxN(battleData);
        curNodeArr = new GameObject[battleData.stage.Max_X, battleData.stage.Max_Y];
        // TopMargin moves the whole grid vertically; cells are placed in the grid's local space.
        catsGrid.localPosition = new Vector3(0, (float)_grade.stage.TopMargin, 0);
        for (int i = 0; i < battleData.stage.Max_Y; i++)
        {
            for (int j = 0; j < battleData.stage.Max_X; j++)
            {
                BattleData.nodes node = catHelper.FindNode(battleData, j, i);
                if (node == null)
                {
                    curNodeArr[j, i] = null;
                    continue;
                }
                GameObject go = Instantiate(cat, catsGrid) as GameObject;
                // The name records the column and row, so a node created at x=2, y=3 is called
                // "2,3".
                go.name = j.ToString() + "," + i.ToString();

                go.transform.localPosition = curMatrix[j, i];
                // Only the RotaForm child is turned, so the Num label and the collider keep their
                // orientation.
                go.transform.Find("RotaForm").Rotate(catHelper.getrote(new Vector2(node.Direction_X, node.Direction_Y)));
                // Collider and scale follow the stage's Size. With Size 2: radius 2/2−0.1 = 0.9,
                // node scale 0.6, and the Num scale 2/1.5 ≈ 1.33.
                go.transform.GetComponent<CircleCollider2D>().radius = (float)battleData.stage.Size / 2 - 0.1f;
                go.transform.localScale = new Vector3((float)battleData.stage.Size * 0.3f, (float)battleData.stage.Size * 0.3f, 1);

                Transform num = go.transform.Find("Num").GetComponent<Transform>();
                num.transform.localScale = new Vector3((float)battleData.stage.Size / 1.5f, (float)battleData.stage.Size / 1.5f, (float)battleData.stage.Size / 1.5f);
                //加载图片
                //批量生成猫
                switch (node.Type)
                {
                    case 0:
                        go.transform.Find("RotaForm").transform.Find("CatAnimtion").Find("SKAnimtion").GetComponent<SkeletonAnimation>().skeletonDataAsset = skeletonDataAsset[0];
                        // Clearing the asset's cached data and then calling Initialize(true) makes
                        // the renderer rebuild from the newly assigned skeleton rather than the
                        // prefab's.
                        go.transform.Find("RotaForm").transform.Find("CatAnimtion").Find("SKAnimtion").GetComponent<SkeletonAnimation>().skeletonDataAsset.Clear();
                        go.transform.Find("RotaForm").transform.Find("CatAnimtion").Find("SKAnimtion").GetComponent<SkeletonRenderer>().Initialize(true);
                        go.transform.Find("RotaForm").transform.Find("CatZhaMao").GetComponent<SpriteRenderer>().sprite = catsZhaMao[0];
                        break;
                    case 1:
                        go.transform.Find("RotaForm").transform.Find("CatAnimtion").Find("SKAnimtion").GetComponent<SkeletonAnimation>().skeletonDataAsset = skeletonDataAsset[1];
                        go.transform.Find("RotaForm").transform.Find("CatAnimtion").Find("SKAnimtion").GetComponent<SkeletonAnimation>().skeletonDataAsset.Clear();
                        go.transform.Find("RotaForm").transform.Find("CatAnimtion").Find("SKAnimtion").GetComponent<SkeletonRenderer>().Initialize(true);
                        go.transform.Find("RotaForm").transform.Find("CatZhaMao").GetComponent<SpriteRenderer>().sprite = catsZhaMao[1];
                        break;
                    case 2:
                        go.transform.Find("RotaForm").transform.Find("CatAnimtion").Find("SKAnimtion").GetComponent<SkeletonAnimation>().skeletonDataAsset = skeletonDataAsset[2];
                        go.transform.Find("RotaForm").transform.Find("CatAnimtion").Find("SKAnimtion").GetComponent<SkeletonAnimation>().skeletonDataAsset.Clear();
                        go.transform.Find("RotaForm").transform.Find("CatAnimtion").Find("SKAnimtion").GetComponent<SkeletonRenderer>().Initialize(true);
                        go.transform.Find("RotaForm").transform.Find("CatZhaMao").GetComponent<SpriteRenderer>().sprite = catsZhaMao[2];
                        break;
                }
                // Every node starts looping "stand". Type 3 skips the switch and keeps the
                // skeleton from the prefab.
                go.transform.Find("RotaForm").transform.Find("CatAnimtion").Find("SKAnimtion").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "stand", true);

                // The component gets its behaviour from node.Type; clicks are sent on to
                // BattleManager.
                CatNodeA catA = AddScript(go, node);
                catA.OnmouseDown += OnCorgiClick;
                curNodeArr[j, i] = go;
            }
        }
        //设置大猫皮肤
        BigCatSkin(true, battleData.roleA.Pet_Id);
        // The true flag dresses EnmyGroup's skeleton and fills the audio_hero clips; false dresses
        // HeroGroup and fills the audio_enmy clips.
        BigCatSkin(false, battleData.roleB.Pet_Id);

        SkeletonAnimation skeletonAnimation = HeroGroup.Find("SKAnimation").GetComponent<SkeletonAnimation>();
        // Queued after BigCatSkin cleared the tracks, so both big cats start in a stand loop.
        skeletonAnimation.state.AddAnimation(0, "stand", true, 0);
        skeletonAnimation = EnmyGroup.Find("SKAnimation").GetComponent<SkeletonAnimation>();
        skeletonAnimation.state.AddAnimation(0, "stand", true, 0);
    }

    //设置大猫皮肤
    private void BigCatSkin(bool b, string pet_id)
    {
        // Picks the group to dress. The flag's mapping is given at the call site in CreateMapEx.
        Transform  group;
        //抉择动画
        if (b)
        {
            group = EnmyGroup;
        }else
        {
            group = HeroGroup;
        }
        //抉择音效
        AudioClip atkClip;
        AudioClip hitClip;
        switch (pet_id)
        {
            // Pet ids "1", "2" and "3" choose both a skeleton and a clip pair; the skeleton index
            // and the clip index don't always match. Any other id keeps the current skeleton and
            // uses the first clip pair.
            case "1":
                group.Find("SKAnimation").GetComponent<SkeletonAnimation>().skeletonDataAsset = skeletonDaMao[0];
                atkClip = audio_bigCatAtk[0];
                hitClip = audio_bigCatHit[0];
                break;
            case "2":
                group.Find("SKAnimation").GetComponent<SkeletonAnimation>().skeletonDataAsset = skeletonDaMao[2];
                atkClip = audio_bigCatAtk[1];
                hitClip = audio_bigCatHit[1];
                break;
            case "3":
                group.Find("SKAnimation").GetComponent<SkeletonAnimation>().skeletonDataAsset = skeletonDaMao[1];
                atkClip = audio_bigCatAtk[2];
                hitClip = audio_bigCatHit[2];
                break;
            default:
                atkClip = audio_bigCatAtk[0];
                hitClip = audio_bigCatHit[0];
                break;
        }
        if (b)
        {
            audio_heroBigCatAtk = atkClip;
            audio_herobigCatHit = hitClip;
        }
        else
        {
            audio_enmyBigCatAtk = atkClip;
            audio_enmybigCatHit = hitClip;
        }

        // Drops cached data and animation state, then rebuilds the skeleton from the asset. The
        // tracks are cleared so the caller can queue fresh animations.
        group.Find("SKAnimation").GetComponent<SkeletonAnimation>().skeletonDataAsset.Clear();
        group.Find("SKAnimation").GetComponent<SkeletonAnimation>().ClearState();
        group.Find("SKAnimation").GetComponent<SkeletonRenderer>().Initialize(true);
        group.Find("SKAnimation").GetComponent<SkeletonAnimation>().state.ClearTracks();
    }
    
    //生成地图
    public void CreateMap(BattleData.StageInfo _grade)
    {
        // An older board builder built on sprites. It lays out cells like CreateMapEx, but it
        // rotates the whole node and sizes the sprite children instead of using Spine skeletons.
        battleData = _grade;
        curMatrix = catHelper.CreateNxN(battleData);
        curNodeArr = new GameObject[battleData.stage.Max_X, battleData.stage.Max_Y];
        catsGrid.localPosition = new Vector3(0, (float)_grade.stage.TopMargin, 0);
        for (int i = 0; i < battleData.stage.Max_Y; i++)
        {
            for (int j = 0; j < battleData.stage.Max_X; j++)
            {
                BattleData.nodes node = catHelper.FindNode(battleData, j, i);
                if (node == null)
                {
                    curNodeArr[j, i] = null;
                    continue;
                }
                GameObject go = Instantiate(cat, catsGrid) as GameObject;
                go.name = j.ToString() + "," + i.ToString();

                go.transform.localPosition = curMatrix[j, i];
                go.transform.Rotate(catHelper.getrote(new Vector2(node.Direction_X, node.Direction_Y)));
                go.transform.GetComponent<CircleCollider2D>().radius = (float)battleData.stage.Size / 2 - 0.1f;
                SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
                // Child sprites are sized from the base size. With Size 2: base 2×2, smallCat and
                // zhaMao 1.7×1.7, Da 2.7×2.7.
                sr.size = new Vector2((float)battleData.stage.Size, (float)battleData.stage.Size);
                sr.sprite = catHelper.getImg(node.Type);
                SpriteRenderer sc = go.transform.Find("smallCat").GetComponent<SpriteRenderer>();
                sc.size = sr.size * 0.85f;
                SpriteRenderer sm = go.transform.Find("zhaMao").GetComponent<SpriteRenderer>();
                sm.size = sr.size * 0.85f;
                SpriteRenderer sd = go.transform.Find("Da").GetComponent<SpriteRenderer>();
                sd.size = sr.size * 1.35f;

                Transform num = go.transform.Find("Num").GetComponent<Transform>();
                num.transform.localScale = new Vector3((float)battleData.stage.Size / 2f, (float)battleData.stage.Size / 2f, (float)battleData.stage.Size / 2f); ;

                CatNodeA catA = AddScript(go, node);
                catA.OnmouseDown += OnCorgiClick;
                curNodeArr[j, i] = go;
            }
        }

    }

    private void OnCorgiClick(GameObject go)
    {
        BattleManager.Instance().OnCatClick(go);
    }
    /// <summary>
    /// Adds the node behaviour that matches Type 0–3 and hooks its finish event to that type's
    /// listener. For any other Type nothing is added and null is returned.
    /// </summary>
    CatNodeA AddScript(GameObject go, BattleData.nodes node)
    {
        CatNodeA o = null;
        switch (node.Type)
        {
            case 0:
                o = go.AddComponent<CatNodeA>();
                o.Init(node, audio_smallCat[0]);
                o.excuteOver += listenerA;
                break;
            case 1:
                o = go.AddComponent<CatNdoeB>();
                o.Init(node, audio_smallCat[1]);
                o.excuteOver += listenerB;
                break;
            case 2:
                o = go.AddComponent<CatNodeC>();
                o.Init(node, audio_smallCat[2]);
                o.excuteOver += listenerC;
                break;
            case 3:
                o = go.AddComponent<CatNodeD>();
                // Type 3 reuses the first small-cat clip.
                o.Init(node, audio_smallCat[0]);
                o.excuteOver += listenerD;
                break;
        }
        return o;
    }


    //创建自己的伤害数量预制体
   public void AddOneDamage(int dmg, bool b)
    {
        // A label appears only once a chain has ended and lastNode is set; ShowMiss clears
        // lastNode.
        if (lastNode == null)
        {
            return;
        }
        GameObject damLabel;
        if (b)
        {
            damLabel = Instantiate(DamLabs, HeroGroup.Find("Point")) as GameObject;
        }
        else
        {
            damLabel = Instantiate(DamLabs, EnmyGroup.Find("Point")) as GameObject;
        }
        // The label sits at the group's Point anchor with unit scale, whatever the prefab holds.
        damLabel.transform.localPosition = Vector3.zero;
        damLabel.transform.localScale = Vector3.one;
        GetNumName(dmg, damLabel);
    }

    /// <summary>
    /// 创建自己的伤害数量预制体
    /// </summary>
    /// <param name="dmg">数量</param>
    /// <param name="b">true 是自己 </param>
    IEnumerator AddDamage(int dmg, bool b)
    {
        // Makes lastNode.Count labels, waiting 0.07 s between them. With Count 3 the labels appear
        // at 0, 0.07 and 0.14 s.
        Debug.Log("last count: " + lastNode.Count);
        for (int i = 0; i < lastNode.Count; i++)
        {
            GameObject damLabel;
            if (b)
            {
                damLabel = Instantiate(DamLabs, HeroGroup.Find("Point")) as GameObject;
            }
            else
            {
                damLabel = Instantiate(DamLabs, EnmyGroup.Find("Point")) as GameObject;
            }
            damLabel.transform.localPosition = Vector3.zero;
            damLabel.transform.localScale = Vector3.one;
            GetNumName(dmg, damLabel);
            yield return new WaitForSeconds(0.07f);
        }
    }


    //结算页面展示大猫动画
    public void BigCatSettmentPlay(bool win)
    {
        // With win true, EnmyGroup plays "win" and HeroGroup plays "lose"; false swaps them. Each
        // skeleton is reset to its setup pose and its tracks are cleared first.
        SkeletonAnimation herodaren = HeroGroup.Find("SKAnimation").GetComponent<SkeletonAnimation>();
        SkeletonAnimation enmydaren = EnmyGroup.Find("SKAnimation").GetComponent<SkeletonAnimation>();
        //假如我赢了
        if (win)
        {
            enmydaren.skeleton.SetSlotsToSetupPose();
            enmydaren.state.ClearTracks();
            enmydaren.state.SetAnimation(0, "win", true);

            herodaren.skeleton.SetSlotsToSetupPose();
            herodaren.state.ClearTracks();
            herodaren.state.SetAnimation(0, "lose", true);
        }
        else
        {
            enmydaren.skeleton.SetSlotsToSetupPose();
            enmydaren.state.ClearTracks();
            enmydaren.state.SetAnimation(0, "lose", true);

            herodaren.skeleton.SetSlotsToSetupPose();
            herodaren.state.ClearTracks();
            herodaren.state.SetAnimation(0, "win", true);
        }

      
    }
    //大人攻击动画
    public void BigCatDaRenAnimationPlay(bool b, int isOver)
    {
        AudioClip _clip;
        // The handler is taken off the previous skeleton before curSkDaRen is reassigned;
        // otherwise that skeleton would keep its subscription.
        if (curSkDaRen != null) curSkDaRen.AnimationState.Complete -= AnimationState_Complete1;
        if (b)
        {
            curSkDaRen = EnmyGroup.Find("SKAnimation").GetComponent<SkeletonAnimation>();
            _clip = audio_heroBigCatAtk;
        }
        else
        {
            curSkDaRen = HeroGroup.Find("SKAnimation").GetComponent<SkeletonAnimation>();
            _clip = audio_enmyBigCatAtk;
        }
        // The particle effect begins 0.4 s later, while the attack animation is running.
        StartCoroutine(ShowDaRenEffer(b));
     
        _isOver = isOver;
        //大人攻击动画在播放时，继续播放动画
        curSkDaRen.skeleton.SetSlotsToSetupPose();
        curSkDaRen.state.ClearTracks();
        // "attack" plays once, not looped; AnimationState_Complete1 queues the return to stand.
        curSkDaRen.state.SetAnimation(0, "attack", false);
        //播放音效时，请求音效管理器

        MusicManager.Instance().PlayMusicEx(_clip, true, false);
       
        // The handler was detached above from the skeleton the last call used, so each call
        // leaves one subscription, on this skeleton only.
        curSkDaRen.AnimationState.Complete += AnimationState_Complete1;
        
    }
    //控制大猫动画
    void AnimationState_Complete1(TrackEntry trackEntry)
    {
        // The flag is read when the animation completes, so a later call that sets _isOver can
        // override the value this attack set.
        if (_isOver == 1) return;
        if (trackEntry.Animation.Name == "attack")
        {
            // Stand loops again 0.1 s after attack ends. The handler then removes itself, so later
            // animations on this skeleton don't trigger it.
            curSkDaRen.state.AddAnimation(0, "stand", true,0.1f);
            curSkDaRen.AnimationState.Complete -= AnimationState_Complete1;
        }
    }

    /// <summary>
    /// The true flag shows effers[1] and false shows effers[0]; the object is activated and its
    /// first child's particle system is played.
    /// </summary>
    IEnumerator ShowDaRenEffer(bool b)
    {
        yield return new WaitForSeconds(0.4f);
        if (b)
        {
            //显示进入节点时的效果
            effers[1].SetActive(true);
            effers[1].transform.GetChild(0).GetComponent<ParticleSystem>().Play();
        }
        else
        {
            effers[0].SetActive(true);
            effers[0].transform.GetChild(0).GetComponent<ParticleSystem>().Play();
        }
    }

    //大人被打动画
    public void BigCatBeiDaAnimationPlay(bool b, int isOver)
    {
        AudioClip _clip;
        if (curBeiDaRen != null) curBeiDaRen.AnimationState.Complete -= AnimationState_Complete;
        if (b)
        {
            // The true flag animates EnmyGroup and plays the clip stored in audio_herobigCatHit.
            curBeiDaRen = EnmyGroup.Find("SKAnimation").GetComponent<SkeletonAnimation>();
            _clip = audio_herobigCatHit;
        }
        else
        {
            curBeiDaRen = HeroGroup.Find("SKAnimation").GetComponent<SkeletonAnimation>();
            _clip = audio_enmybigCatHit;
        }
        //结束阻止标记
        _isOver = isOver;
        curBeiDaRen.skeleton.SetSlotsToSetupPose();
        curBeiDaRen.state.ClearTracks();
        curBeiDaRen.state.SetAnimation(0, "hit", false);
        //播放被打音效，请求音效管理器
        MusicManager.Instance().PlayMusicEx(_clip, true, false);
        // The same subscription rule as the attack applies: one subscription, on this skeleton
        // only.
        curBeiDaRen.AnimationState.Complete += AnimationState_Complete;
      
    }

    //自动控制播放动画显示大猫被打
    void AnimationState_Complete(TrackEntry trackEntry)
    {
        // Same rule as the attack handler: with _isOver at 1 the cat stays on its final hit pose.
        if (_isOver==1) return;
        if (trackEntry.Animation.Name == "hit")
        {
            curBeiDaRen.state.AddAnimation(0, "stand", true,0.1f);
            curBeiDaRen.AnimationState.Complete -= AnimationState_Complete;
        }
    }


    //根据数量大小 获取相应数量图片的值
    public void GetNumName(int num, GameObject damLabel)
    {
        // All four slots are switched on first, so a label keeps no hidden state from its prefab;
        // each branch then hides the slots it doesn't need.
        damLabel.transform.Find("num1").gameObject.SetActive(true);
        damLabel.transform.Find("num2").gameObject.SetActive(true);
        damLabel.transform.Find("num3").gameObject.SetActive(true);
        damLabel.transform.Find("num4").gameObject.SetActive(true);
        if (num < 10)
        {
            SpriteRenderer sr = damLabel.transform.Find("num1").GetComponent<SpriteRenderer>();
            sr.sprite = tupianzi_1[num];

            damLabel.transform.Find("num2").gameObject.SetActive(false);
            damLabel.transform.Find("num3").gameObject.SetActive(false);
            damLabel.transform.Find("num4").gameObject.SetActive(false);
        }
        else if (num >= 10 && num < 100)
        {

            int bai = num / 10;
            SpriteRenderer sr_1 = damLabel.transform.Find("num1").GetComponent<SpriteRenderer>();
            sr_1.sprite = tupianzi_1[bai];

            int shi = num % 10;
            SpriteRenderer sr_2 = damLabel.transform.Find("num2").GetComponent<SpriteRenderer>();
            sr_2.sprite = tupianzi_1[shi];

            damLabel.transform.Find("num3").gameObject.SetActive(false);
            damLabel.transform.Find("num4").gameObject.SetActive(false);

        }
        else if (num >= 100 && num < 1000)
        {


            // Example, 347: qian=3, hun_1=47, bai=4, shi=7, so num1-num3 show 3, 4 and 7 and num4
            // is hidden.
            int qian = num / 100;
            SpriteRenderer sr_1 = damLabel.transform.Find("num1").GetComponent<SpriteRenderer>();
            sr_1.sprite = tupianzi_1[qian];

            int hun_1 = num % 100;
            int bai = hun_1 / 10;
            SpriteRenderer sr_2 = damLabel.transform.Find("num2").GetComponent<SpriteRenderer>();
            sr_2.sprite = tupianzi_1[bai];

            int shi = hun_1 % 10;
            SpriteRenderer sr_3 = damLabel.transform.Find("num3").GetComponent<SpriteRenderer>();
            sr_3.sprite = tupianzi_1[shi];

            damLabel.transform.Find("num4").gameObject.SetActive(false);

        }
        else
        {
            // Example, 1205: wan=1, hun_1=205, qian=2, hun_2=5, bai=0, shi=5, which gives the
            // sprites 1, 2, 0 and 5.
            int wan = num / 1000;
            SpriteRenderer sr_1 = damLabel.transform.Find("num1").GetComponent<SpriteRenderer>();
            sr_1.sprite = tupianzi_1[wan];


            int hun_1 = num % 1000;
            int qian = hun_1 / 100;
            SpriteRenderer sr_2 = damLabel.transform.Find("num2").GetComponent<SpriteRenderer>();
            sr_2.sprite = tupianzi_1[qian];

            int hun_2 = hun_1 % 100;
            int bai = hun_2 / 10;
            SpriteRenderer sr_3 = damLabel.transform.Find("num3").GetComponent<SpriteRenderer>();
            sr_3.sprite = tupianzi_1[bai];

            int shi = hun_2 % 10;
            SpriteRenderer sr_4 = damLabel.transform.Find("num4").GetComponent<SpriteRenderer>();
            sr_4.sprite = tupianzi_1[shi];
        }

    }
    /// <summary>
    /// Cells a node jumps per move: 2 for Type 3, 1 otherwise. listenerD uses the same 2.
    /// </summary>
    private int NodeStep(BattleData.nodes nodedata)
    {
        int step = 1;
        switch (nodedata.Type)
        {
            case 0:
            case 1:
            case 2:
                step = 1;
                break;
            case 3:
                step = 2;
                break;
        }
        return step;
    }
    /// <summary>
    /// Traces the path from snode without firing it and returns the world position of each cell
    /// passed, with z set to 9.5.
    /// </summary>
    public List<Vector3> FindSeeNode(BattleData.nodes snode, NodeBase _node)
    {
        List<Vector3> ret = new List<Vector3>();
        List<NodeBase> visited = new List<NodeBase>();
        visited.Add(_node);
        // Each step moves from the current snode's position along its direction by its NodeStep.
        // The walk stops at the first cell that JugeOver reports off-board or empty.
        for (Vector2 n = catHelper.GetNextPos(new Vector2(snode.Direction_X, snode.Direction_Y), new Vector2(snode.Pos_X, snode.Pos_Y), NodeStep(snode)); !JugeOver((int)n.x, (int)n.y); n = catHelper.GetNextPos(new Vector2(snode.Direction_X, snode.Direction_Y), new Vector2(snode.Pos_X, snode.Pos_Y), NodeStep(snode)))
        {
            Vector3 vt = new Vector3(curNodeArr[(int)n.x, (int)n.y].transform.position.x, curNodeArr[(int)n.x, (int)n.y].transform.position.y, 9.5f);
            ret.Add(vt);
            // Skill with "2" gives back the node data for the cell just entered, and the next step
            // starts from that data.
            snode = curNodeArr[(int)n.x, (int)n.y].GetComponent<NodeBase>().Skill(new object[] { "2" });
            visited.Add(curNodeArr[(int)n.x, (int)n.y].GetComponent<NodeBase>());
        }
        Debug.Log("findSeeNode finish");

        // Every node touched during the trace, the start node included, has RestSeeNode called
        // once the walk is done.
        foreach (NodeBase node in visited)
        {
            node.RestSeeNode();
        }

        return ret;
    }


    //展示miss
    public void ShowMiss()
    {
        if (lastNode!=null)
        {
            // Shows the miss on the node where the chain ended, then clears lastNode, so
            // AddOneDamage won't add a label for it.
            curNodeArr[lastNode.Node.Pos_X, lastNode.Node.Pos_Y].GetComponent<NodeBase>().ShowMiss();
            lastNode = null;
        }
    }
    //展示连续打
    public void ShowLianxuDa()
    {
        //确定攻击者
        if (lastNode != null)
        {
           
            // Unlike ShowMiss, lastNode is kept here; the node gets the chain count and the camera
            // transform.
            curNodeArr[lastNode.Node.Pos_X, lastNode.Node.Pos_Y].GetComponent<NodeBase>().ShowFanfuDa(lastNode.Count,  mainCamera.transform);
        }
    }
    /// <summary>
    /// Set by a listener when a chain ends. It holds the last node's data, its count and its fire
    /// flag.
    /// </summary>
    public nodeEventArgs lastNode;
    /// <summary>
    /// Runs when a Type 0 node finishes. It looks one cell along the node's direction: if that cell
    /// ends the chain, the chain is recorded; otherwise it is lit with the same fire flag and
    /// count.
    /// </summary>
    void listenerA(nodeEventArgs arg)
    {
        //下一节点的方向 并且向指定方向执行
        Vector2 next = catHelper.GetNextPos(new Vector2(arg.Node.Direction_X, arg.Node.Direction_Y), new Vector2(arg.Node.Pos_X, arg.Node.Pos_Y),1);
        Debug.Log(next);
        // Ending the chain records arg in lastNode and sets smallCatMoveFinish, which
        // BattleManager reads to know the moves are over.
        if (JugeOver((int)next.x, (int)next.y))
        {
            lastNode = arg;
            BattleManager.Instance().smallCatMoveFinish = true;
            return;
        }
     
        curNodeArr[(int)next.x, (int)next.y].GetComponent<NodeBase>().LightNode(arg.IsOnfire, arg.Count);
    }
    /// <summary>
    /// Same as listenerA, for Type 1 nodes.
    /// </summary>
    void listenerB(nodeEventArgs arg)
    {
        Vector2 next = catHelper.GetNextPos(new Vector2(arg.Node.Direction_X, arg.Node.Direction_Y), new Vector2(arg.Node.Pos_X, arg.Node.Pos_Y), 1);
        Debug.Log(next);
        if (JugeOver((int)next.x, (int)next.y))
        {
            lastNode = arg;
            BattleManager.Instance().smallCatMoveFinish = true;
            return;
        }
        curNodeArr[(int)next.x, (int)next.y].GetComponent<NodeBase>().LightNode(arg.IsOnfire, arg.Count);
    }
    /// <summary>
    /// Same as listenerA, for Type 2 nodes.
    /// </summary>
    void listenerC(nodeEventArgs arg)
    {
        Vector2 next = catHelper.GetNextPos(new Vector2(arg.Node.Direction_X, arg.Node.Direction_Y), new Vector2(arg.Node.Pos_X, arg.Node.Pos_Y), 1);
        Debug.Log(next);
        if (JugeOver((int)next.x, (int)next.y))
        {
            lastNode = arg;
            BattleManager.Instance().smallCatMoveFinish = true;
            return;
        }
        curNodeArr[(int)next.x, (int)next.y].GetComponent<NodeBase>().LightNode(arg.IsOnfire, arg.Count);
    }
    /// <summary>
    /// Type 3 version: it looks two cells ahead, so the cell in between is skipped.
    /// </summary>
    void listenerD(nodeEventArgs arg)
    {
        Vector2 next = catHelper.GetNextPos(new Vector2(arg.Node.Direction_X, arg.Node.Direction_Y), new Vector2(arg.Node.Pos_X, arg.Node.Pos_Y), 2);
        Debug.Log(next);
        if (JugeOver((int)next.x, (int)next.y))
        {
            lastNode = arg;
            BattleManager.Instance().smallCatMoveFinish = true;
            return;
        }
        curNodeArr[(int)next.x, (int)next.y].GetComponent<NodeBase>().LightNode(arg.IsOnfire, arg.Count);
    }

    /// <summary>
    /// True when (x, y) is outside the grid or holds no node. Negative values are checked here, and
    /// upper bounds in Jugelock.
    /// </summary>
    public bool JugeOver(int x, int y)
    {
        if (x < 0 || y < 0 || Jugelock(x, y)) return true;
        if (curNodeArr[x, y] == null) return true;
        return false;
    }
    bool Jugelock(int x, int y)
    {
        // The limits come from curMatrix's dimensions, not from curNodeArr.
        int maxX = curMatrix.GetLength(0);
        int maxY = curMatrix.GetLength(1);
        if (x >= maxX || y >= maxY)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Returns curPos moved offer cells along dir. Rows grow downward, so (0, −1) adds to y and (0,
    /// 1) subtracts. Example: dir (1, 0), pos (2, 3), offer 2 gives (4, 3). Any other dir returns
    /// (0, 0).
    /// </summary>
    public static Vector2 GetNextPos(Vector2 dir, Vector2 curPos, float offer)
    {
        float x = 0f;
        float y = 0f;
        //向右
        if (dir.Equals(new Vector2(1, 0)))
        {
            x = curPos.x + offer;
            y = curPos.y;
            return new Vector2(x, y);
        }
        //向下
        if (dir.Equals(new Vector2(0, -1)))
        {
            x = curPos.x;
            y = curPos.y + offer;
            return new Vector2(x, y);
        }
        //向左
        if (dir.Equals(new Vector2(-1, 0)))
        {
            x = curPos.x - offer;
            y = curPos.y;
            return new Vector2(x, y);
        }
        //向上
        if(dir.Equals(new Vector2(0, 1)))
        {
            x = curPos.x;
            y = curPos.y - offer;
            return new Vector2(x, y);
        }
        return new Vector2(x, y);
    }
}
