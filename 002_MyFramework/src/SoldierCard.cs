/*
 * A soldier card that grows from zero scale while gliding to TargetPos. Start converts TargetPos
 * through CardRoot, zeroes the scale, computes the per-frame growth and fits the level grid to
 * FightUI's widthRatio. Start also destroys the upgrade button unless Index is 0. Each frame,
 * while the card is away from its target, it moves with SmoothDamp and grows. Arriving within 4
 * units snaps both position and scale. FightUI sets the size through SetSize.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using MyFramework;

public class SoldierCard : MonoBehaviour
{
    public RectTransform CardRoot;
    public RectTransform RectTran;
    public Vector3 TargetPos { get; set; }
    public int SoldierType { get; set; }
    public float Width { get; set; }
    public float Height { get; set; }
    public Vector3 Scale { get; set; }
    public Vector3 EnlargeSpeed { get; set; }
    public int Index; 
    [Header("与升级相关的")]
    public RectTransform LevelRoot;
    public GridLayoutGroup LevelGrid;
    public GameObject UpLevelBtn;
    // Use this for initialization
    void Awake()
    {
        RectTran = GetComponent<RectTransform>();
    }
    void Start()
    {
        // TransformVector applies CardRoot's rotation and scale but not its position. Only the
        // value held when Start runs is converted; later assignments are used as given.
        TargetPos = CardRoot.TransformVector(TargetPos);
        Scale = Vector3.zero;
        transform.localScale = Scale;
        EnlargeSpeed = ComputeEnlargeSpeed();
        LevelBlankSelfAdaption();
        
        if(Index !=0)
            Destroy(UpLevelBtn);
            
    }

    // Update is called once per frame
    void Update()
    {
        MyFixedUpdate();
    }

    /// <summary>
    /// 其实是update函数，忘了改名了
    /// </summary>
    void MyFixedUpdate()
    {
        //防止bug
        if (GetDistance() != 0)
        {
            // Once the card sits exactly on its target, neither step runs, so scale changes stop
            // too. The snap in MovetoTarget already sets scale to one.
            MovetoTarget();
            Enlarge();
        }
    }

    /// <summary>
    /// 变大卡牌
    /// </summary>
    void Enlarge()
    {
        // Clamps growth at full size, so repeated steps never overshoot past one.
        if (transform.localScale.x >= 1)
        {
            Scale = Vector3.one;
            return;
        }
        if (GetDistance() == 0)
        {
            Scale = Vector3.one;
        }
        else
        {
            Scale += EnlargeSpeed;
        }

        transform.localScale = Scale;
    }

    /// <summary>
    /// 卡牌移动
    /// </summary>
    private Vector3 currentVelocity;

    void MovetoTarget()
    {
        // Within 4 units the card jumps to its target at full scale, so SmoothDamp's slow tail
        // does not drag on.
        if (GetDistance() < 4)
        {
            transform.localPosition = TargetPos;
            transform.localScale = Vector3.one;
            return;
        }

        // Card_EnlargeSpeed serves as the SmoothDamp smooth time. It is the same constant that
        // sets the growth rate.
        transform.localPosition = Vector3.SmoothDamp(transform.localPosition,TargetPos,ref currentVelocity,SysDefine.Value.Card_EnlargeSpeed);
    }

    float GetDistance()
    {
        return (TargetPos - transform.localPosition).magnitude;
    }

    /// <summary>
    /// 计算一次物体的放大量
    /// </summary>
    /// <returns></returns>
    Vector3 ComputeEnlargeSpeed()
    {
        // Assumes 60 frames per second. If Card_EnlargeSpeed were 0.5, each frame would add about
        // 0.033, reaching 1 after 30 frames.
        float growthPerFrame = 1f / SysDefine.Value.Card_EnlargeSpeed / 60;
        //不同玩家的帧数有有挺大差距的，帧数会影响流畅度与反应速度
        return new Vector3(growthPerFrame, growthPerFrame, growthPerFrame);
    }

    public void SetSize(float value)
    {
        Width = value;
        // Height follows from width through Aspect_Ratio, so the card keeps its proportions at
        // every row count.
        Height = value * SysDefine.Value.Aspect_Ratio;
        RectTran.sizeDelta = new Vector2(Width, Height);
        
    }

    void LevelBlankSelfAdaption()
    {
        if (LevelGrid == null)
        {
            Log.Warn("havnt hang LevelGrid");
            return;
        }
        float ratio = FightUI.Instance().widthRatio;
        // Cell size and horizontal spacing scale with widthRatio, and vertical spacing becomes 0.
        // LevelRoot is then one cell tall and lifted by half its height.
        LevelGrid.cellSize = new Vector2(LevelGrid.cellSize.x * ratio, LevelGrid.cellSize.y * ratio);
        LevelGrid.spacing = new Vector2(LevelGrid.spacing.x * ratio,0);
        LevelRoot.sizeDelta = new Vector2(LevelRoot.sizeDelta.x,LevelGrid.cellSize.y);
        LevelRoot.anchoredPosition = new Vector2(0, LevelRoot.sizeDelta.y / 2);

    }
    
    /// <summary>
    /// Toggles the upgrade button and does nothing if Start has destroyed it.
    /// </summary>
    void ControlLevelUpBtn()
    {
        if (UpLevelBtn == null)
        {
            return;
        }
        if (UpLevelBtn.activeSelf)
        {
            UpLevelBtn.SetActive(false);
        }
        else
        {
            UpLevelBtn.SetActive(true);
        }
    }

    public void ClickUpLevelBtn()
    {
        // Adds one levelStar prefab under LevelRoot, where LevelGrid arranges it.
        Instantiate(Resources.Load(SysDefine.Path.Cards + "levelStar"), LevelRoot);
    }
}
