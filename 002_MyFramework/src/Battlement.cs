/*
 * Shows the end-of-battle result. ShowSettlement picks win or defeat sprites from Winner_User_Id,
 * fills the coin, level and title labels, and starts coroutines that count coins up and animate
 * the experience slider. The slider coroutine depends on whether Exp plus BeforeExp falls below
 * zero, goes past BeforeExpMax or stays in range. The first two cases end with the level-change
 * overlay. When Is_AD is 1 a reward button appears, and a successful reply reveals the doubled
 * gold. The OK button hides everything and calls BattleManager.SettlementClose.
 */
using MyFramework;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using uPLibrary.Networking.M2Mqtt.Messages;

/// <summary>
/// 结算面板
/// </summary>
public class Battlement : MonoBehaviour,IMsgSender
{

    /// <summary>
    /// Its Image component takes the win or defeat back sprite.
    /// </summary>
    public GameObject battlementPannel = null;

    public Image back1;
    public Image back2;

    public Transform backGround;

    public Text lab_name;
    public Text lab_exp;
    public TextSmooth lab_coin;



    /// <summary>
    /// 确定按钮， 点击之后关闭箱子
    /// </summary>
    public Button btnOk;


    /// <summary>
    /// 胜利的皇冠
    /// </summary>
    public Sprite winBack;

    public Sprite winCaidai;

    public Sprite winZi;

    /// <summary>
    /// 失败默认箱子
    /// </summary>
    public Sprite defeatBack;

    public Sprite defeatCaidai;

    public Sprite defeatZi;


    /// <summary>
    /// Stays hidden until the ad reward request succeeds.
    /// </summary>
    public GameObject goldDouble;

    public Text goldDoubleUp;

    public Text goldDoubleDown;

    public Text Lv;

    public Text chengHao;

    /// <summary>
    /// Driven with a 0 to 1 fraction of the current level's experience.
    /// </summary>
    public Slider expSlider;

    public Button btnBaoXiang;

    public GameObject victory_001;

    /// <summary>
    /// 胜利背景
    /// </summary>
    public Sprite backWin;
     
    public Sprite backDefult;

    public GameObject background2;

    /// <summary>
    /// These arrays use index 0 for a level up and index 1 for a level down, so each needs at least
    /// two entries.
    /// </summary>
    public GameObject[] BG;
    public GameObject[] BG2;
    public GameObject[] Huang;
    public GameObject[] Tip;
    public GameObject[] Group;
    /// <summary>
    /// Indexed by catHelper.getTitleIndex for the level reached.
    /// </summary>
    public Sprite[] spChenghao;

    /// <summary>
    /// Stored by ShowSettlement for the coroutines and the reward callback, which play sounds
    /// later.
    /// </summary>
    AudioClip victory;
    AudioClip levUp;
    AudioClip goldFish;

    #region unity lify
    void Awake()
    {
        // Registered once in Awake, so repeated settlements do not add more OK handlers.
        EventTriggerListener.Get(btnOk.gameObject).onClick += BtnOkClick;
    }
    #endregion
    void Start()
    {
        // Everything starts hidden until ShowSettlement runs.
        battlementPannel.SetActive(false);
        backGround.gameObject.SetActive(false);
        btnBaoXiang.gameObject.SetActive(false);
        goldDouble.SetActive(false);
        goldDoubleUp.gameObject.SetActive(false);
        Lv.gameObject.SetActive(false);
        chengHao.gameObject.SetActive(false);
    }
    /// <summary>
    /// 显示结算面板和结算数据
    /// </summary>
    /// <param name="settle">数据</param>
    public void ShowSettlement(BattleData.OnSettle settle, AudioClip _victory, AudioClip _levUp, AudioClip _goldFish)
    {
        victory = _victory;
        levUp = _levUp;
        goldFish = _goldFish;

        if (catHelper.IsWin(settle.Winner_User_Id))
        {
            this.battlementPannel.GetComponent<Image>().sprite = winBack;
            back1.sprite = winCaidai;
            back2.sprite = winZi;

            victory_001.SetActive(true);
            victory_001.transform.GetChild(0).GetComponent<ParticleSystem>().Play();

            this.backGround.GetComponent<Image>().sprite = backWin;
            // Only a win plays music here.
            MusicManagerEx.Instance().PlayMusic(_victory, 5, false, false);
        }
        else
        {
            this.battlementPannel.GetComponent<Image>().sprite = defeatBack;
            back1.sprite = defeatCaidai;
            back2.sprite = defeatZi;


            this.backGround.GetComponent<Image>().sprite = backDefult;
           
        }
        if (!backGround.gameObject.activeSelf)
        {
            backGround.gameObject.SetActive(true);
        }
        lab_name.text = string.Empty;
        goldDoubleUp.text = "+ " + settle.Coin.ToString();
        goldDoubleDown.text = "+ " + settle.Coin.ToString();
        Lv.text = "LV: " + settle.AfterLv;
        chengHao.text = catHelper.getTitle(settle.AfterLv);

        //添加动画
        StartCoroutine(SmoothChange(settle.Coin));
        this.lab_exp.text = settle.Exp.ToString();
        // Example: BeforeExp 80, BeforeExpMax 100. Exp 30 gives 110, above 100, so level up. Exp
        // -90 gives -10, so level down. Exp 10 gives 90, so the slider just moves.
        if (settle.Exp + settle.BeforeExp < 0)
        {
            StartCoroutine(DelayExpSliderDown(settle));
        }
        else if (settle.Exp + settle.BeforeExp > settle.BeforeExpMax)
        {
            StartCoroutine(DelayExpSliderUp(settle));
        }
        else
        {
            StartCoroutine(DelayExpSlider(settle));
        }
        if (!this.battlementPannel.activeSelf)
        {
            this.battlementPannel.SetActive(true);
        }

        // 如果看广告胜利，右下角出现一个奖杯按钮。
        if (settle.Is_AD==1)
        {
            btnBaoXiang.gameObject.SetActive(true);
            EventTriggerListener.Get(btnBaoXiang.gameObject).onClick += BtnBaoXiangClick;
        }
        else
        {
            btnBaoXiang.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Counts up one per frame to value; a negative value leaves the label unchanged.
    /// </summary>
    IEnumerator SmoothChange(int value)
    {
        // A value of 0 still shows "0" once. Each step takes a frame, so 500 coins take 501
        // frames.
        for (int i = 0; i <= value; i ++)
        {
            this.lab_coin.text = i.ToString();

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Empty gives false and a single non-numeric character gives false. char.IsNumber also accepts
    /// non-ASCII numerals. A null string is not empty, so the foreach throws.
    /// </summary>
    public bool IsInteger(string strIn)
    {
        bool result = true; //首先假设结果是true

        if (strIn == string.Empty) result = false;
        else
        {
            foreach (char c in strIn)
            {
                if (!char.IsNumber(c))
                {
                    result = false;
                    return result; //有其中一个字符不为数字，直接返回，结果为false
                }
            }
        }

        return result;
    }

    #region 协程动画
    IEnumerator DelayExpSlider(BattleData.OnSettle settle)
    {
        // The division is in float, so a zero max gives infinity or NaN instead of throwing.
        float startValue = settle.BeforeExp * 1f / settle.BeforeExpMax;
        float endValue = settle.AfterExp * 1f / settle.AfterExpMax;
        this.expSlider.value = startValue;

        if (startValue > endValue)
        {
            // Moves 0.01 per frame; going from 0.8 down to 0.3 takes about 50 frames.
            for (float i = startValue; i >= endValue; i -= 0.01f)
            {
                yield return new WaitForEndOfFrame();
                this.expSlider.value = i;


            }
        }
        else
        {

            for (float i = startValue; i <= endValue; i += 0.01f)
            {
                yield return new WaitForEndOfFrame();
                this.expSlider.value = i;
            }
        }
        this.Lv.gameObject.SetActive(true);
        this.chengHao.gameObject.SetActive(true);

    }

    IEnumerator DelayExpSliderUp(BattleData.OnSettle settle)
    {
        float v1 = settle.BeforeExp * 1f / settle.BeforeExpMax;
        expSlider.value = v1;
        // Fills to full, pauses, then starts from empty to the new fraction. Example: 80/100 fills
        // 0.8 to 1 in about 20 frames, then 10/120 rises from 0 to about 0.083.
        for (float i = v1; i < 1; i += 0.01f)
        {
            yield return new WaitForEndOfFrame();

            expSlider.value = i;
        }

        yield return new WaitForSeconds(0.2f);

        float v2 = settle.AfterExp * 1f / settle.AfterExpMax;

        for (float i = 0; i < v2; i += 0.01f)
        {
            yield return new WaitForEndOfFrame();
            expSlider.value = i;
        }
        Lv.gameObject.SetActive(true);
        chengHao.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.5f);
        back1.gameObject.SetActive(false);
        ShowChangeLV(true, settle.AfterLv);

        // 播放升级的音效。
        MusicManagerEx.Instance().PlayMusic(levUp, 5, false, false);
        yield return new WaitForSeconds(3f);
        background2.SetActive(false);
        back1.gameObject.SetActive(true);
    }

    IEnumerator DelayExpSliderDown(BattleData.OnSettle settle)
    {
        float v1 = settle.BeforeExp * 1f / settle.BeforeExpMax;
        expSlider.value = v1;
        // Mirror of the level-up case: drains to empty, then refills from full down to the new
        // fraction.
        for (float i = v1; i > 0; i -= 0.01f)
        {
            yield return new WaitForEndOfFrame();

            expSlider.value = i;
        }

        yield return new WaitForSeconds(0.2f);

        float v2 = settle.AfterExp * 1f / settle.AfterExpMax;

        for (float i = 1; i > v2; i -= 0.01f)
        {
            yield return new WaitForEndOfFrame();
            expSlider.value = i;
        }

        Lv.gameObject.SetActive(true);
        chengHao.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.5f);
        back1.gameObject.SetActive(false);
        ShowChangeLV(false, settle.AfterLv);
        yield return new WaitForSeconds(3f);
        background2.SetActive(false);
        back1.gameObject.SetActive(true);
    }
    #endregion

    void ShowChangeLV(bool b, int lv)
    {
        if (b)
        {
            // A level up shows the index-0 elements and hides the index-1 ones; a level down does
            // the reverse.
            BG[0].SetActive(true);
            BG[1].SetActive(false);
            BG2[0].SetActive(true);
            BG2[1].SetActive(false);
            Huang[0].SetActive(true);
            Huang[1].SetActive(false);
            Tip[0].SetActive(true);
            Tip[1].SetActive(false);
            Group[0].transform.Find("Text").GetComponent<Text>().text = lv.ToString();
            // catHelper.getTitleIndex must return a valid index into spChenghao.
            Group[0].transform.Find("Tip").GetComponent<Image>().sprite = spChenghao[catHelper.getTitleIndex(lv)];
            Group[0].SetActive(true);
            Group[1].SetActive(false);
        }
        else
        {
            BG[0].SetActive(false);
            BG[1].SetActive(true);
            BG2[0].SetActive(false);
            BG2[1].SetActive(true);
            Huang[0].SetActive(false);
            Huang[1].SetActive(true);
            Tip[0].SetActive(false);
            Tip[1].SetActive(true);
            Group[1].transform.Find("Text").GetComponent<Text>().text = lv.ToString();
            Group[1].transform.Find("Tip").GetComponent<Image>().sprite = spChenghao[catHelper.getTitleIndex(lv)];
            Group[1].SetActive(true);
            Group[0].SetActive(false);
        }
        // Hidden again by the slider coroutines 3 seconds later.
        background2.SetActive(true);
    }


    private void BtnBaoXiangClick(GameObject btn)
    {

        // The reply is handled in ExCallback.
        Singleton<mqantData>.Instance().Send_HD_ADReward(ExCallback);
    }

    /// <summary>
    /// The coin sound and the doubled gold are shown only when the reward request worked.
    /// </summary>
    void ExCallback(MqttMsgPublishEventArgs e)
    {
        var jd = LitJson.JsonMapper.ToObject(System.Text.Encoding.UTF8.GetString(e.Message));
        if ((string)jd["Error"] == string.Empty)
        {
            Debug.Log("success");
        }
        else
        {
            Debug.Log("fail " + System.Text.Encoding.UTF8.GetString(e.Message));
            return;
        }
        // 播放了获得金币的音效。
        MusicManagerEx.Instance().PlayMusic(goldFish, 3, false, false);

        btnBaoXiang.gameObject.SetActive(false);
        goldDouble.SetActive(true);
        goldDoubleUp.gameObject.SetActive(true);
    }

    private void BtnOkClick(GameObject btn)
    {
        Debug.Log("Close Battlement");
        
        if (this.battlementPannel.activeSelf)
        {
            this.battlementPannel.SetActive(false);
        }
        if (this.backGround.gameObject.activeSelf)
        {
            this.backGround.gameObject.SetActive(false);
        }
        btnBaoXiang.gameObject.SetActive(false);
        goldDouble.SetActive(false);
        goldDoubleUp.gameObject.SetActive(false);
        
        // Leads to BattleManager.ReleaseBattle, which leaves the battle scene.
        MonoSingleton<BattleManager>.Instance().SettlementClose();
    }
}
