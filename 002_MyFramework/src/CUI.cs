/*
 * Main menu panel that runs matchmaking and shows the player's name and level. A click while idle
 * asks the server to start matching, after the new-player guide if the profile has zero
 * experience. A successful reply switches to the matching state, restarts the one-second timer and
 * swaps the battle image for the cancel image. A click while matching sends a cancel, and a
 * successful cancel calls OverMatch to undo all of that. When a fight message carries stage data,
 * the game state becomes InBattle, the matching UI is reset and the loading scene is loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using static mqant;
using uPLibrary.Networking.M2Mqtt.Messages;
using System.Text;
using LitJson;
using MyFramework;
using System.Timers;

public class CUI : MonoBehaviour, IMsgSender, IMsgReceiver {
    private enum e_MATCH_STATE {
        nomatch,
        matching
    };
    /// <summary>
    /// Elapsed runs on a thread-pool thread, not Unity's main thread; TimerUp only counts, and
    /// Update copies the count to the label on the main thread.
    /// </summary>
    private System.Timers.Timer timer = new System.Timers.Timer(1000);
    /// <summary>
    /// Seconds spent matching; TimerUp increments it, and it returns to 0 when matching starts or
    /// ends.
    /// </summary>
    int matchTimeCount;
    e_MATCH_STATE state;
    public Button btn_Match;
    public Text lab_matchTime;
    public Text lab_name;
    public Text lab_lv;

    public GameObject battleImg;
    public GameObject CancelImg;

    public GameObject SkAnimation;
    public GameObject BackgroundYun;
    public GameObject[] effers;
    public AudioClip time;

    void Registet() {
        EventTriggerListener.Get(btn_Match.gameObject).onClick = OnClickMatch;
        MsgDispatcher.RegisterLogicMsg(this, SysDefine.Events.BtmBtnEvent, ButtonChangeEx);
    }

    void StartMatch() {
        // A start reply that arrives after a fight has begun is ignored, so InBattle is not
        // overwritten with Matching.
        if (MonoSingleton<App>.Instance().gmState == GameState.InBattle) {
            return;
        }
        state = e_MATCH_STATE.matching;
        MonoSingleton<App>.Instance().gmState = GameState.Matching;
        matchTimeCount = 0;
        // Restarts ticking after OverMatch stopped the timer; the count has just been reset to 0.
        timer.Start();
        if (battleImg) {
            battleImg.SetActive(false);
        }
        if (CancelImg) {
            CancelImg.SetActive(true);
        }
        MonoSingleton<MusicManager>.Instance().PlayMusic(time, false, true);
    }

    private void ButtonChangeEx(params object[] paramList)
    {
        // paramList[0] must be a boxed int: index 0 or 2 shows the animation, the background and
        // every effect object, and any other index hides them.
        int index = (int)paramList[0];
        if (index == 2||index==0)
        {
            SkAnimation.SetActive(true);
            BackgroundYun.SetActive(true);
            for (int i = 0; i < effers.Length; i++)
            {
                effers[i].SetActive(true);
            }
        }
        else
        {
            SkAnimation.SetActive(false);
            BackgroundYun.SetActive(false);
            for (int i = 0; i < effers.Length; i++)
            {
                effers[i].SetActive(false);
            }
        }
    }

    void OverMatch() {
        // Returns the panel to idle. The game state goes to OutBattle only while it is still
        // Matching, so a caller that set InBattle first keeps it. An exception in any step is
        // logged and the steps after it are skipped.
        try {
            timer.Stop();
            state = e_MATCH_STATE.nomatch;
            lab_matchTime.text = string.Empty;
            lab_matchTime.transform.Find("Text").gameObject.SetActive(false);
            if (MonoSingleton<App>.Instance().gmState == GameState.Matching) {
                MonoSingleton<App>.Instance().gmState = GameState.OutBattle;
            }
            matchTimeCount = 0;
            Singleton<mqantData>.Instance().UnsubMatchTopics();
            MonoSingleton<MusicManager>.Instance().StopMusic();
            battleImg.SetActive(true);
            CancelImg.SetActive(false);
        } catch (System.Exception e) {
            Debug.Log(e.Message);
        }
    }

    void OnClickMatch(GameObject go) {
        // The current state picks the action: idle starts a match, matching sends a cancel.
        if (state == e_MATCH_STATE.nomatch) {
            Debug.Log("START MATCH!");
            StartCoroutine("ClickXinShou");
        } else if (state == e_MATCH_STATE.matching) {
            Debug.Log("CANCLE MATCHING!");
            Singleton<mqantData>.Instance().SendCancelMatch(ExCancelMatchCallback);
        }
    }

    IEnumerator ClickXinShou()
    {
        yield return new WaitForEndOfFrame();
        
        //检查新手引导是否结束
        if (MonoSingleton<AppData>.Instance().mprofile.profile.Exp == 0)
        {
            // A profile with 0 experience sees the new-player guide first, and the match request
            // is sent from the guide's callback instead of right away.
            MonoSingleton<Alt>.Instance().ShowXinShou(()=> {
                Singleton<mqantData>.Instance().SendStartMatch(ExMatchCallback, OnFightCallback);
            });
        }else
        {
            Singleton<mqantData>.Instance().SendStartMatch(ExMatchCallback, OnFightCallback);
        }
        
    }

    private void ExCancelMatchCallback(MqttMsgPublishEventArgs e) {
        // A cancel reply after the battle has started is dropped, leaving the battle flow
        // untouched.
        if (MonoSingleton<App>.Instance().gmState == GameState.InBattle) {
            return;
        }
        var data = JsonMapper.ToObject(Encoding.UTF8.GetString(e.Message));
        if ((string)data["Error"] == string.Empty) {
            Debug.Log("cancel match success");
            OverMatch();
        } else {
            Debug.Log("cancel match faile " + Encoding.UTF8.GetString(e.Message));
        }
    }

    private void ExMatchCallback(MqttMsgPublishEventArgs e) {
        JsonData data = JsonMapper.ToObject(Encoding.UTF8.GetString(e.Message));
        // An empty Error string means success; any other value is logged with the raw reply.
        if ((string)data["Error"] == string.Empty) {
            Debug.Log("start match success");
            StartMatch();
        } else {
            Debug.Log("start match faile" + Encoding.UTF8.GetString(e.Message));
        }
    }

    private void OnFightCallback(MqttMsgPublishEventArgs e) {
        if (MonoSingleton<App>.Instance().gmState == GameState.InBattle) {
            return;
        }
        JsonData data = JsonMapper.ToObject(Encoding.UTF8.GetString(e.Message));
        BattleData.StageInfo battleData = null;
        catHelper.AnalyzeJson<BattleData.StageInfo>(ref battleData, Encoding.UTF8.GetString(e.Message));
        // A null result after parsing means the message held no usable stage data.
        if (battleData != null) {
            // InBattle is set before OverMatch, which only turns Matching into OutBattle, so the
            // battle state survives it; the stage data is stored before the loading scene is
            // loaded.
            MonoSingleton<App>.Instance().gmState = GameState.InBattle;
            OverMatch();
            MsgDispatcher.SendLogicMsg(this, SysDefine.Events.ChangeSceneEntrance, new object[] { SysDefine.Scenes.BattleHold });
            Singleton<MqttData>.Instance().battleCreateData = battleData;
            SceneManager.LoadScene(SysDefine.Scenes.LoadingScene);
        } else {
            Debug.Log("battle data error" + Encoding.UTF8.GetString(e.Message));
        }
    }

    private void OnRoundCallback(MqttMsgPublishEventArgs e) {
        JsonData data = JsonMapper.ToObject(Encoding.UTF8.GetString(e.Message));
    }

    private void OnFireCallback(MqttMsgPublishEventArgs e) {
        JsonData data = JsonMapper.ToObject(Encoding.UTF8.GetString(e.Message));
    }

    private void Awake() {
        Registet();
    }

    void Start() {
        state = e_MATCH_STATE.nomatch;
        lab_matchTime.text = string.Empty;
        lab_matchTime.transform.Find("Text").gameObject.SetActive(false);
        matchTimeCount = 0;
        // Enabling starts ticking now, but TimerUp ignores ticks until the state is matching.
        timer.Enabled = true;
        timer.Elapsed += TimerUp;
        // This panel registers for the same name and level messages it sends below, so its own
        // handlers can also fill those labels.
        MsgDispatcher.RegisterLogicMsg(this, "NickNameChange", NickNameChange);
        MsgDispatcher.RegisterLogicMsg(this, "LVChange", LVChange);

        if (MonoSingleton<AppData>.Instance().mprofile != null) {
            if (MonoSingleton<AppData>.Instance().mprofile.profile.Name != null) {
                lab_name.text = MonoSingleton<AppData>.Instance().mprofile.profile.Name;
            }
            lab_lv.text = MonoSingleton<AppData>.Instance().mprofile.profile.Lv.ToString();
            // Experience is sent with 1000 as the second value.
            MsgDispatcher.SendLogicMsg(this, "ExperienceChange", new object[] { MonoSingleton<AppData>.Instance().mprofile.profile.Exp, 1000 });
            MsgDispatcher.SendLogicMsg(this, "ColdCountChange", new object[] { MonoSingleton<AppData>.Instance().mprofile.profile.Coin });
            MsgDispatcher.SendLogicMsg(this, "LVChange", new object[] { MonoSingleton<AppData>.Instance().mprofile.profile.Lv });
            if (MonoSingleton<AppData>.Instance().mprofile.profile.Name != null) {
                MsgDispatcher.SendLogicMsg(this, "NickNameChange", new object[] { MonoSingleton<AppData>.Instance().mprofile.profile.Name });
            }
        }
    }

    public void NickNameChange(object[] paramList) {
        // paramList[0] must be a string, or the cast throws.
        var str = (string)paramList[0];
        lab_name.text = (str).ToString();
    }

    public void LVChange(object[] paramList) {
        // paramList[0] must be a boxed int, or the cast throws.
        int lv = (int)paramList[0];
        lab_lv.text = lv.ToString();
    }

    void TimerUp(object sender, ElapsedEventArgs e) {
        if (state != e_MATCH_STATE.matching) {
            return;
        }
        try {
            // This runs off the main thread, so only the counter is touched here.
            matchTimeCount++;
        } catch (System.Exception) {
            timer.Stop();
        }
    }

    void Update() {
        if (state == e_MATCH_STATE.matching) {
            // While matching, the label is rewritten every frame from the count the timer thread
            // writes.
            lab_matchTime.text = catHelper.TurnTimeFormat(matchTimeCount).ToString("ss");
            lab_matchTime.transform.Find("Text").gameObject.SetActive(true);
        }
        if (MonoSingleton<AppData>.Instance().mprofile != null) {
        }
    }

    /// <summary>
    /// Unregisters what Awake and Start registered and disposes the timer.
    /// </summary>
    void OnDestroy() {
        MsgDispatcher.LogoutLogicMsg(this, "NickNameChange", NickNameChange);
        MsgDispatcher.LogoutLogicMsg(this, "LVChange", LVChange);
        MsgDispatcher.LogoutLogicMsg(this, SysDefine.Events.BtmBtnEvent, ButtonChangeEx);
        timer.Dispose();
    }
    /// <summary>
    /// 加入房间处理
    /// </summary>
    public void ClickOnJoinRoomBtn() {
        MsgDispatcher.SendLogicMsg(this, SysDefine.Events.SendJoinRoomInfo,null);
    }
}
