/*
 * Drives the fight screen's fake loading bar, the start countdown and the layout of soldier cards
 * in rows. Awake registers handlers for FightLoadingFinish and StopCountDown. Start measures
 * Rect_CardBack and subscribes CountDown to Fight's CountDownUpdate. InitCard adds a card to the
 * row for its type, or creates that row first. A new row makes RefreshCardRowPos spread all rows
 * across the card-back width and resize every card through ReSetSize. A card added to an existing
 * row instead gets a target position from RefreshTypeRow.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using MyFramework;
using UnityEngine;
using UnityEngine.UI;

public class FightUI : MonoSingleton<FightUI>, IMsgReceiver
{
    /// <summary>
    /// loading
    /// </summary>
    public Slider mSlider;
    public Text mLoadingText;
    public Text mTitle1;
    public Text mTitle2;
    public GameObject LoadingFake;
    public delegate void ReSetSizeDel(float value);
    /// <summary>
    /// Multicast delegate: InitCard adds each new card's SetSize, so one call resizes every card
    /// created so far.
    /// </summary>
    public ReSetSizeDel ReSetSize;
    
    public GameObject Root;
    public RectTransform Rect_CardBack;
    public Slider EnergySlider;
    public int EnergyNum;
    public Text CountDown_Text;
    public GameObject StartTip;

    public float Width { get; set; }
    public float Height { get; set; }

    public int CardsTypeNum;
    /// <summary>
    /// Keyed by card type, with one row per type. Rows are laid out from left to right in the
    /// dictionary's enumeration order.
    /// </summary>
    public Dictionary<int, CardRowInfo> CardDic = new Dictionary<int, CardRowInfo>();
    public float CardsOffPos;
    public float widthRatio = 1;

    void Awake()
    {
        // Sets the singleton field directly, so Instance() returns this object without searching
        // the scene.
        instance = this;
        mSlider.value = 0.98f;
        mLoadingText.text = "等待对手.......";
        mTitle1.text = "别走，俺拉一车面包人";
        mTitle2.text = "看我不打怂你！";
        MsgDispatcher.RegisterLogicMsg(this, SysDefine.Events.FightLoadingFinish, LoadingDone);
        MsgDispatcher.RegisterLogicMsg(this, SysDefine.Events.StopCountDown, StopCountDown);
    }
    void Start()
    {
        CountDown_Text.text = "Get Ready 10";
        // Width and Height stay 0 until Start runs, and RefreshCardRowPos spreads rows across
        // Width.
        Width = Rect_CardBack.rect.width;
        widthRatio = 1;
        Height = Rect_CardBack.rect.height;
        MyFramework.MonoSingleton<Fight>.Instance().CountDownUpdate += CountDown;
    }

    /// <summary>
    /// Deactivates obj after delay seconds: 0.5 by default, and 1 for the start tip.
    /// </summary>
    IEnumerator HidePanel(GameObject obj,float delay = 0.5f)
    {
        yield return new WaitForSeconds(delay);
        obj.SetActive(false);
    }

    void LoadingDone(params object[] paramList)
    {
        mLoadingText.text = "完成";
        mSlider.value = 1;
        StartCoroutine(HidePanel(LoadingFake));
    }

    void CountDown()
    {
        // Shows the Count of MqttData's _CountDownNum, not a separately stored number.
        int time = Singleton<MqttData>.Instance()._CountDownNum.Count;
        Log.Info(time);
        CountDown_Text.text = "Get Ready " + time;

    }

    void StopCountDown(params object[] paramList)
    {
        CountDown_Text.gameObject.SetActive(false);
        StartTip.SetActive(true);
        StartCoroutine(HidePanel(StartTip,1));
    }

    #region 卡牌排列

    /// <summary>
    /// Width shrinks by 10 for each extra row: 1 row gives 220 and 3 rows give 200, then the result
    /// is multiplied by widthRatio.
    /// </summary>
    public float GetCardsWidth(int num)
    {
        return (220 - (num - 1) * 10) * widthRatio;
    }

    /// <summary>
    /// 初始化卡片
    /// </summary>
    /// <param name="type"></param>
    /// <param name="startPos"></param>
    public void InitCard(int type, Vector2 startPos)
    {
        if (CardDic.ContainsKey(type))
        {
            int cardInRowNum = CardDic[type].Cards.Count;
            Transform cardRoot = CardDic[type].RowRoot;
            GameObject go = Instantiate(Resources.Load(SysDefine.Path.Cards + "Card"),cardRoot) as GameObject;
            go.name = "soldierCard" + type + "_" + cardInRowNum;
            // Becomes the first sibling, so the new card is drawn behind the row's earlier cards.
            go.transform.SetAsFirstSibling();
            SoldierCard card = go.GetComponent<SoldierCard>();
            // Converts startPos from world space into the row's local space, so the card appears
            // where it was spawned.
            startPos = cardRoot.InverseTransformPoint(startPos);
            card.transform.localPosition = startPos;
            // Uses the width from the last layout, because adding a card to an existing row does
            // not rerun RefreshCardRowPos.
            card.SetSize(CardDic[type].CardWidth);
            // Index is the count before adding, so the first card of a row is 0. SoldierCard
            // destroys the upgrade button on every card whose Index is not 0.
            card.Index = cardInRowNum;
            CardDic[type].Cards.Add(card);
            //传这一行的所有Card过去，刷新每个Card的坐标
            RefreshTypeRow(CardDic[type].Cards);
            
            //注册
            ReSetSize += card.SetSize;
        }
        else
        {
            // First card of a new type: create a row under Rect_CardBack, then lay out all rows
            // again.
            GameObject go = Instantiate(Resources.Load(SysDefine.Path.Cards + "Row"),Rect_CardBack.transform) as GameObject;
            CardRow cardRow = go.GetComponent<CardRow>();
            cardRow.CardType = type;

            CardRowInfo rowInfo = new CardRowInfo();
            rowInfo.RowRoot = go.transform;

            //第一次
            GameObject cardObj = Instantiate(Resources.Load(SysDefine.Path.Cards + "Card"), go.transform) as GameObject;
            cardObj.name = "soldierCard" + type + "_" + 0;
            SoldierCard card = cardObj.GetComponent<SoldierCard>();
            startPos = go.transform.InverseTransformPoint (startPos);
            card.transform.localPosition = startPos;
            // This first card keeps Index 0 and a zero TargetPos, which is the row's centre. Its
            // size comes from the ReSetSize call in RefreshCardRowPos.
            rowInfo.Cards.Add(card);
            //字典加入数据
            CardDic.Add(type, rowInfo);
            ReSetSize += card.SetSize;
            RefreshCardRowPos();
        }
    }
    /// <summary>
    /// dic存chongwudeRow的坐标，比如rowroot
    /// </summary>
    void RefreshCardRowPos()
    {
        int CardRowNum = CardDic.Count;
        float CardWidth = GetCardsWidth(CardRowNum);
        // Space left after the cards and margins, split evenly on both sides. Example with Width
        // 1000, 2 rows and ratio 1: CardWidth 210 and offsetX = (1000 - 420 - M) / 2, where M is
        // Card_Margin.
        float offsetX = (Width - (CardWidth * CardRowNum + SysDefine.Value.Card_Margin * (CardRowNum - 1))) / 2;
        float widthPerRow = Width / CardRowNum;    //平分屏幕
        float CardHeight = CardWidth * SysDefine.Value.Aspect_Ratio;
        Vector3 startPos = new Vector3(-Width / 2,0,0);
        //把卡牌Row往右平分平均，比如原点位置，120/2 = 60.(2/2 =1)   120

        int count = 1;
        foreach (KeyValuePair<int, CardRowInfo> item in CardDic)
        {
            // Row n has its centre at offsetX + (CardWidth + margin) * (n - 1) + CardWidth / 2,
            // measured from the left edge (-Width / 2).
            var initPos = new Vector3(offsetX + (CardWidth + SysDefine.Value.Card_Margin * widthRatio) * (count - 1) + CardWidth / 2, 0, 0);

            var pos = startPos + initPos;
            //记录row的最终坐标
            item.Value.CardsRowPos = pos;
            item.Value.CardWidth = CardWidth;
            
            //设置row的坐标
            var cardRow = item.Value.RowRoot.GetComponent<CardRow>();
            // CardRow lerps toward StayPos every frame, so rows slide to their new places.
            cardRow.StayPos = pos;

            count++;
        }
        //更新卡牌大小
        ReSetSize(CardWidth);
    }
    /// <summary>
    /// cardsBack行传进来的cardRowList
    /// </summary>
    /// <param name="cardRowList"></param>
    void RefreshTypeRow(List<SoldierCard> cardRowList)
    {
        // Card i targets i times Card_DeviationValue, scaled by widthRatio, from the row centre.
        // Each later card is offset one more step.
        int CardNum = cardRowList.Count;
        //自己本身相对row是中心
        Vector3 StartPos = new Vector3(0,0,0);
        for (int i = 0; i < CardNum; i++)
        {
            //确定每个Card的坐标
            cardRowList[i].TargetPos = StartPos + SysDefine.Value.Card_DeviationValue * widthRatio * i;
        }
    }
    #endregion

    /// <summary>
    /// Layout record for one row: its root transform, its last computed position, its card width
    /// and its cards in the order they were added.
    /// </summary>
    public class CardRowInfo
    {
        public Transform RowRoot;
        /// <summary>
        /// A Vector2, so the z of the computed row position is dropped.
        /// </summary>
        public Vector2 CardsRowPos;
        public float CardWidth;
        public List<SoldierCard> Cards = new List<SoldierCard>();
    }
}
