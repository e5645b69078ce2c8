/*
 * Builds a grid of cat nodes from the shared foster cat list and runs a tap-to-collect session
 * over MQTT requests, with coin and Spine animations as feedback. Start waits for the client to
 * connect and then requests the list. The FosterCatList event calls CreateMapEx, which destroys
 * the old grid and rebuilds curNodeArr, placing each cell at its position from curMatrix. The Pick
 * button sends start and stop requests, and each tap during a session sends a touch request whose
 * reply lights a cell and starts a chain of node scripts. The shared catState is moveing while
 * that chain runs, and while it is, taps are refused and the grid is not rebuilt.
 */
using UnityEngine;
using LitJson;
using uPLibrary.Networking.M2Mqtt.Messages;
using UnityEngine.UI;
using System.Collections;
using System;
using static mqant;
using System.Collections.Generic;
using MyFramework;
using Spine.Unity;
using Spine;
using static AppData;
using DG.Tweening;

public class DGroupView : MainPanelGroupViewBase,IMsgReceiver {

    /// <summary>
    /// Background image, shown only for bottom-button index 0 or 3.
    /// </summary>
    public GameObject backImg;

    /// <summary>
    /// Prefab cloned for every node type other than -1.
    /// </summary>
    public GameObject cat;
    /// <summary>
    /// Prefab cloned for the node of type -1, named "exNode"; JugeOver treats it as a wall.
    /// </summary>
    public GameObject exCat;
    /// <summary>
    /// Coin prefab cloned coinEfferCount times per collection effect.
    /// </summary>
    public GameObject fabCoin;
    /// <summary>
    /// Middle point that sets the height band of the second leg of each coin's flight.
    /// </summary>
    public Transform posMidle;
    /// <summary>
    /// Final target of every flying coin.
    /// </summary>
    public Transform coinImg;
    /// <summary>
    /// Label for the next_time countdown, placed just above the exNode.
    /// </summary>
    public Transform countDown;

    public Transform catsGrid;
    /// <summary>
    /// Local position of each cell, indexed [x, y] from catHelper.CreateNxN; IsOutsideGrid takes
    /// the grid bounds from this array.
    /// </summary>
    Vector2[,] curMatrix;
    /// <summary>
    /// Spawned cell objects indexed [x, y], sized Max_X by Max_Y, with null where the list has no
    /// node; null until the first rebuild and again after ClearnMap.
    /// </summary>
    GameObject[,] curNodeArr = null;

    FosterCatList fosterData;

    /// <summary>
    /// Maps the key returned by each touch request to the tapped object, so ExFireCallback can find
    /// the cell from the reply topic.
    /// </summary>
    private Dictionary<string, GameObject> clickNodeBaseList = new Dictionary<string, GameObject>();

    public GameObject go_leiJi;
    public Slider slider_leiJi;
    public GameObject go_shengYu;
    public GameObject go_baoChou;
    public Button btn_Pick;

    /// <summary>
    /// Number of coins spawned per cell in delayFly.
    /// </summary>
    int coinEfferCount = 6;

    public SkeletonDataAsset[] skeletonDataAsset;
    public SkeletonAnimation skYangCheng;

    public AudioClip goldfish;
    int skAnimationTime = 0;

    /// <summary>
    /// moveing from a successful touch reply until a listener finds the end of the chain; only the
    /// listeners set it back to moveend.
    /// </summary>
    public CatsState catState = CatsState.moveend;
    FosterTouch fosterTouch;
    public enum CatsState
    {
        moveing = 1,
        moveend = 2
    }

    /// <summary>
    /// True while a chain runs, so a tap that arrives mid-animation is ignored instead of starting
    /// a second chain.
    /// </summary>
    bool JugInputLock()
    {
        if (catState == CatsState.moveend)
        {
            return false;
        }
        else {
            return true;
        }
    }

    public void Awake()
    {

        // Start unlocked, so the first tap and the first rebuild are allowed.
        catState = CatsState.moveend;

        EventTriggerListener.Get(btn_Pick.gameObject).onClick += OnPick;
        // Put the panel in its idle state: counters hidden and the start label on the button.
        EndTouch();

        // Every list update rebuilds the grid, and bottom-button changes toggle the background;
        // OnDestroy removes the same two handlers.
        MsgDispatcher.RegisterLogicMsg(this, SysDefine.Events.FosterCatList, ResetCatList);
        MsgDispatcher.RegisterLogicMsg(this, SysDefine.Events.BtmBtnEvent, ButtonChangeEx);
    }
    void Start()
    {
        // Started by name as a string, so the coroutine can also be stopped by that name.
        StartCoroutine("RequestCats");
    }
    /// <summary>
    /// Sends the cat-list request only once the client has connected (past MqttConnect).
    /// </summary>
    IEnumerator RequestCats()
    {
        // Hide the countdown until a rebuild finds an exNode to attach it to.
        countDown.gameObject.SetActive(false);
        yield return new WaitUntil(()=> {
            return MonoSingleton<App>.Instance().gmState > GameState.MqttConnect;
        });


        Singleton<mqantData>.Instance().Send_HD_FosterCatList();
    }
    /// <summary>
    /// Event parameters are ignored; the data is read from AppData inside CreateMapEx.
    /// </summary>
    void ResetCatList(params object[] paramList)
    {
        CreateMapEx();
    }
    private void OnDestroy()
    {
        MsgDispatcher.LogoutLogicMsg(this, SysDefine.Events.FosterCatList, ResetCatList);
        MsgDispatcher.LogoutLogicMsg(this, SysDefine.Events.BtmBtnEvent, ButtonChangeEx);
    }
    void ButtonChangeEx(params object[] paramList) {
        // The first parameter must be a boxed int; any other type throws an InvalidCastException
        // on the cast.
        int index = (int)paramList[0];
        if (index == 3 || index == 0)
        {
            backImg.SetActive(true);
            // If the list has not arrived yet, a loading overlay covers the panel until
            // WaitForData sees it.
            if (MonoSingleton<AppData>.Instance().fosterCatList == null)
            {
                MonoSingleton<Alt>.Instance().ShowLoading();
                StartCoroutine("WaitForData");
            }
        }
        else
        {
            backImg.SetActive(false);
        }
    }
    IEnumerator WaitForData()
    {
        // Polled every frame until the shared list is set, which is normally done by the request
        // sent in RequestCats.
        yield return new WaitUntil(()=> {
            return MonoSingleton<AppData>.Instance().fosterCatList != null;
        });
        MonoSingleton<Alt>.Instance().CloseLoading();

    }

    void ButtonChange(params object[] paramList)
    {
        int index = (int)paramList[0];
        if (index == 3)
        {
            if (curNodeArr != null)
            {
                for (int y = 0; y < curNodeArr.GetLength(0); y++)
                {
                    for (int x = 0; x < curNodeArr.GetLength(1); x++)
                    {
                        if (curNodeArr[y, x] != null)
                        {
                            curNodeArr[y, x].SetActive(true);
                        }
                    }
                }
            }
        }
        else
        {
            if (curNodeArr != null)
            {
                for (int y = 0; y < curNodeArr.GetLength(0); y++)
                {
                    for (int x = 0; x < curNodeArr.GetLength(1); x++)
                    {
                        if (curNodeArr[y, x] != null)
                        {
                            curNodeArr[y, x].SetActive(false);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// The button toggles the session. While it runs (FuMo) it sends a stop request, and in any other
    /// state it sends a start request and registers OnFosterTouch for the touch updates.
    /// </summary>
    private void OnPick(GameObject btn)
    {
        // The session state lives on the App singleton and is shared with the rest of the program.
        if (MonoSingleton<App>.Instance().yanChengState == YangChengState.FuMo)
        {
            Singleton<mqantData>.Instance().Send_HD_FosterStop(ExFosterStopCallback);
        }
        else
        {
            Singleton<mqantData>.Instance().Send_HD_FosterStart(ExFosterStart, OnFosterTouch);
        }
    }
    void ExFosterStopCallback(MqttMsgPublishEventArgs e)
    {
        // A reply counts as success only when its Error field is an empty string; otherwise the
        // raw reply is only logged and nothing changes.
        JsonData answerObj = JsonMapper.ToObject(System.Text.Encoding.UTF8.GetString(e.Message));

        if ((string)answerObj["Error"] == string.Empty)
        {
            Debug.Log("ExFosterStopCallback success");
            // On success the counters are hidden and the state becomes FuMoFinish, so the next
            // press starts a new session.
            EndTouch();
            MonoSingleton<App>.Instance().yanChengState = YangChengState.FuMoFinish;
        }
        else
        {
            Debug.Log(System.Text.Encoding.UTF8.GetString(e.Message));
        }

    }

    void OnFosterTouch(MqttMsgPublishEventArgs e)
    {
        // Each update overwrites fosterTouch with left, total and is_end, so the labels always
        // show the latest values.
        catHelper.AnalyzeJson<FosterTouch>(ref fosterTouch, System.Text.Encoding.UTF8.GetString(e.Message));
        CallTouchUI();
        CallFinishTouch();
    }



    void CallTouchUI()
    {
        go_shengYu.transform.Find("ShenYuCishu").GetComponent<Text>().text = fosterTouch.left.ToString();
        go_baoChou.transform.Find("BaoChou").GetComponent<Text>().text = fosterTouch.total.ToString();
    }
    void CallFinishTouch()
    {
        // is_end equal to 1 marks the last update; the close is delayed so that any coin chain
        // still running can finish first.
        if (fosterTouch.is_end == 1)
        {
           
            StartCoroutine("DelayEndTouch");
        }
    }


    IEnumerator DelayEndTouch()
    {
        // Wait for the listeners to set moveend, then give the coins 1.5 seconds to land before
        // hiding the counters.
        yield return new WaitUntil(()=> {
            return catState == CatsState.moveend;
        });
        yield return new WaitForSeconds(1.5f);
        EndTouch();
        MonoSingleton<App>.Instance().yanChengState = YangChengState.FuMoFinish;
    }

    void EndTouch()
    {
        go_shengYu.SetActive(false);
        go_baoChou.SetActive(false);
        // Idle label for the button; StartTouch swaps it for the stop label.
        btn_Pick.transform.Find("Text").GetComponent<Text>().text = "点击收获";
    }
    void StartTouch()
    {
        go_shengYu.SetActive(true);
        go_baoChou.SetActive(true);
        btn_Pick.transform.Find("Text").GetComponent<Text>().text = "结束收获";
    }
    void ExFosterStart(MqttMsgPublishEventArgs e)
    {
        // Success switches to FuMo, which lets OnCatClick send taps and makes the next press send
        // a stop request.
        JsonData answerObj = JsonMapper.ToObject(System.Text.Encoding.UTF8.GetString(e.Message));

        if ((string)answerObj["Error"] == string.Empty)
        {
            MonoSingleton<App>.Instance().yanChengState = YangChengState.FuMo;
            StartTouch();
        }
        else
        {
            Debug.Log(System.Text.Encoding.UTF8.GetString(e.Message));
        }

    }
    void ClearnMap()
    {
        if (curNodeArr != null)
        {
            // The outer loop runs over dimension 1 (y) and the inner over dimension 0 (x),
            // matching the [x, y] layout set in CreateMapEx.
            for (int y = 0; y < curNodeArr.GetLength(1); y++)
            {
                for (int x = 0; x < curNodeArr.GetLength(0); x++)
                {
                    Destroy(curNodeArr[x, y]);
                }
            }
        }
        curNodeArr = null;
    }

    void CreateMapEx()
    {
        // No rebuild while a chain runs, because the listeners and delayFly still index
        // curNodeArr.
        if (catState == CatsState.moveing)
        {
            return;
        }
        ClearnMap();

        // fosterData refers to the same object as the AppData list, so the node append below is
        // seen through both references.
        fosterData = MonoSingleton<AppData>.Instance().fosterCatList;

        // A next_time of -1 means no pending node; otherwise nodeNext is added to the node array,
        // so FindNode and CreateNxN also see it.
        if (fosterData.next_time != -1)
        {
            List<FosterNodes> tempNodes = new List<FosterNodes>(fosterData.nodes);
            tempNodes.Add(MonoSingleton<AppData>.Instance().fosterCatList.nodeNext);
            MonoSingleton<AppData>.Instance().fosterCatList.nodes = tempNodes.ToArray();
        }
       



        curMatrix = catHelper.CreateNxN(fosterData);

        curNodeArr = new GameObject[fosterData.Max_X, fosterData.Max_Y];

        // The division is done in float, so collect 30 with CoinMax 120 gives 0.25 and the text
        // "30 / 120"; a CoinMax of 0 gives infinity or NaN instead of an exception.
        slider_leiJi.value = (float)fosterData.collect / fosterData.CoinMax;
        slider_leiJi.transform.Find("Text").GetComponent<Text>().text = fosterData.collect+ " / "+ fosterData.CoinMax;
        // The slider only displays the total and takes no input.
        slider_leiJi.enabled = false;


        go_shengYu.transform.Find("ShenYuCishu").GetComponent<Text>().text = fosterData.left.ToString()  ;

        // The total resets to 0 on every rebuild until a touch update arrives.
        go_baoChou.transform.Find("BaoChou").GetComponent<Text>().text = "0";

        countDown.gameObject.SetActive(false);
        // Each cell (x, y) is looked up in the list; a missing node leaves a null hole, which
        // JugeOver treats as the end of a chain.
        for (int y = 0; y < fosterData.Max_Y; y++)
        {
            for (int x = 0; x < fosterData.Max_X; x++)
            {
                FosterNodes node = catHelper.FindNode(fosterData, x, y);
                if (node == null)
                {
                    curNodeArr[x, y] = null;

                }
                else
                {
                    GameObject go = null;
                    // Type -1 is the blocking node, and the countdown label follows it.
                    if (node.Type == -1)
                    {

                        go = Instantiate(exCat, catsGrid);
                        go.name = "exNode";
                        go.transform.localPosition = curMatrix[x, y];
                        // Only the RotaForm child is rotated toward the node's direction, so the
                        // root keeps its grid position and scale.
                        go.transform.Find("RotaForm").Rotate(catHelper.getrote(new Vector2(node.Direction_X, node.Direction_Y)));
                        go.transform.GetComponent<CircleCollider2D>().radius = (float)fosterData.Size;
                        // The collider radius is Size in local units and the scale is Size × 0.3,
                        // so Size 2 gives radius 2 and scale 0.6.
                        go.transform.localScale = new Vector3((float)fosterData.Size*0.3f, (float)fosterData.Size * 0.3f, 1);

                        // Placed 0.1 world units above the exNode, with next_time shown as
                        // HH:mm:ss.
                        countDown.position = go.transform.position + new Vector3(0,0.1f,0);
                        countDown.GetComponent<Text>().text = catHelper.TurnTimeFormat(fosterData.next_time).ToString("HH:mm:ss");
                        countDown.gameObject.SetActive(true);
                        Debug.Log("CountDown pos:"+countDown.position);
                        curNodeArr[x, y] = go;
                    }
                    else
                    {
                        go = Instantiate(cat, catsGrid);
                        // The name "x,y" keeps normal cells apart from "exNode", which JugeOver
                        // checks by name.
                        go.name = x + "," + y;
                        go.transform.localPosition = curMatrix[x, y];
                        go.transform.Find("RotaForm").Rotate(catHelper.getrote(new Vector2(node.Direction_X, node.Direction_Y)));
                        go.transform.GetComponent<CircleCollider2D>().radius = (float)fosterData.Size;
                        go.transform.localScale = new Vector3((float)fosterData.Size*0.3f, (float)fosterData.Size * 0.3f, 1);
                        // Types 0 to 2 swap in the matching skeleton asset; type 3 keeps the
                        // prefab's own asset.
                        switch (node.Type)
                        {
                            case 0:
                                go.transform.Find("RotaForm").transform.Find("CatAnimtion").Find("SKAnimtion").GetComponent<SkeletonAnimation>().skeletonDataAsset = skeletonDataAsset[0];
                                break;
                            case 1:
                                go.transform.Find("RotaForm").transform.Find("CatAnimtion").Find("SKAnimtion").GetComponent<SkeletonAnimation>().skeletonDataAsset = skeletonDataAsset[1];
                                break;
                            case 2:
                                go.transform.Find("RotaForm").transform.Find("CatAnimtion").Find("SKAnimtion").GetComponent<SkeletonAnimation>().skeletonDataAsset = skeletonDataAsset[2];
                                break;
                        }
                        // Initialize(true) rebuilds the skeleton from the newly assigned asset
                        // before the loop flag and the stand animation are set.
                        go.transform.Find("RotaForm").transform.Find("CatAnimtion").Find("SKAnimtion").GetComponent<SkeletonRenderer>().Initialize(true);

                        go.transform.Find("RotaForm").transform.Find("CatAnimtion").Find("SKAnimtion").GetComponent<SkeletonAnimation>().loop = true;
                        go.transform.Find("RotaForm").transform.Find("CatAnimtion").Find("SKAnimtion").GetComponent<SkeletonAnimation>().AnimationName = "stand"; ;
                        // The added script starts the tap handling, and its excuteOver event feeds
                        // one of the listeners.
                        CatNodeA script = AddScript(go, node);
                        script.OnmouseDown += OnCatClick;


                        curNodeArr[x, y] = go;
                    }
                }

            }
        }
    }
    /// <summary>
    /// Taps count only while a session runs (FuMo). The request key returned by the send is mapped to the
    /// tapped object, and a repeat with the same key replaces the entry.
    /// </summary>
    private void OnCatClick(GameObject go)
    {
        // Taps during a running chain are dropped before any request is sent.
        if (JugInputLock())
        {
            return;
        }

        NodeBase nodeBase = go.GetComponent<NodeBase>();

        if (MonoSingleton<App>.Instance().yanChengState == YangChengState.FuMo)
        {
            // The touch request carries the node's own Pos_X and Pos_Y, not the loop indices used
            // to spawn it.
            string key = Singleton<mqantData>.Instance().Send_HD_FosterTouch(ExFireCallback, nodeBase.curNode.Pos_X, nodeBase.curNode.Pos_Y);

            if (!clickNodeBaseList.ContainsKey(key))
            {
                clickNodeBaseList.Add(key, go);
            }
            else
            {
                clickNodeBaseList[key] = go;
            }
        }

    }
    void FlyGoldToTarget(int x, int y)
    {
        // An empty cell gets no coins.
        if (curNodeArr[x, y] == null)
        {
            return;
        }

        StartCoroutine(delayFly(x, y));

    }
    IEnumerator delayFly(int x, int y) {
        // Phase one: each coin pops from the cell along a 6-point Bezier to a random point, X
        // within ±0.5 and Y between 0 and 0.5 above, over 0.5 seconds, one coin per frame.
        GameObject[] coinList = new GameObject[coinEfferCount];
        for (int i = 0; i < coinList.Length; i++)
        {
            GameObject coinClone = Instantiate(fabCoin, catsGrid);
            coinClone.transform.position = curNodeArr[x, y].transform.position;
            coinList[i] = coinClone;
            Vector3[] tempPoints = new Vector3[6];
            Vector3 endPos = curNodeArr[x, y].transform.position + new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(0.5f, 0.0f), 0f);
            // The control point is the midpoint between the cell and the target raised 1 unit,
            // which gives the pop its arc.
            tempPoints = BezierUtils.GetBeizerList(curNodeArr[x, y].transform.position, (endPos + curNodeArr[x, y].transform.position) / 2 + new Vector3(0, 1, 0), endPos, 6);

            coinList[i].transform.DOPath(tempPoints, 0.5f, PathType.Linear, PathMode.Sidescroller2D, 10).
               SetLookAt(1f);
            yield return new WaitForEndOfFrame();
        }

         // 0.6 seconds lets every 0.5-second pop end before phase two starts.
         yield return new WaitForSeconds(0.6f);
         for (int i = 0; i < coinList.Length; i++)
         {
             // Phase two: each coin flies along a 20-point Bezier through a random height up to 2
             // units above posMidle to coinImg in 1 second, launched 0.1 seconds apart and
             // destroyed when it lands.
             float tempY = UnityEngine.Random.Range(posMidle.position.y, posMidle.position.y + 2);
             Vector3[] points = new Vector3[20];
             points = BezierUtils.GetBeizerList(coinList[i].transform.position, new Vector3(posMidle.position.x, tempY, posMidle.position.z), coinImg.position, 20);
             Sequence mySequence = DOTween.Sequence();
             float baseTime = 1;
             coinList[i].transform.DOPath(points, baseTime, PathType.Linear, PathMode.Sidescroller2D, 10).
                SetLookAt(1f, null, Vector3.right);
             Destroy(coinList[i], baseTime);
             yield return new WaitForSeconds(0.1f);
         }

         // With 6 coins this waits 0.2 × 5 + 1 = 2 seconds after the last launch.
         float totleTime = 0.2f * (coinList.Length - 1) + 1;
         yield return new WaitForSeconds(totleTime);
        skAnimationTime++;
    }

    void ExFireCallback(MqttMsgPublishEventArgs e)
    {

        JsonData answerObj = JsonMapper.ToObject(System.Text.Encoding.UTF8.GetString(e.Message));
        if ((string)answerObj["Error"] == string.Empty)
        {
            // The reply topic is looked up as the key that OnCatClick stored; a reply with no
            // matching key is ignored.
            if (clickNodeBaseList.ContainsKey(e.Topic))
            {
                // A cell destroyed by a rebuild compares equal to null, so the reply is dropped
                // and all pending taps are cleared.
                if (clickNodeBaseList[e.Topic] == null)
                {
                    Debug.Log("Error +" + e.Topic);

                    clickNodeBaseList.Remove(e.Topic);
                    clickNodeBaseList.Clear();
                    return;
                }
                // The tapped cell is lit first with false and 1, then catState locks input until a
                // listener ends the chain.
                clickNodeBaseList[e.Topic].GetComponent<NodeBase>().LightNodeEx(false, 1);
                catState = CatsState.moveing;
                FlyGoldToTarget(clickNodeBaseList[e.Topic].GetComponent<NodeBase>().curNode.Pos_X, clickNodeBaseList[e.Topic].GetComponent<NodeBase>().curNode.Pos_Y);
                StartCoroutine("PlaySKAnimtion");
                clickNodeBaseList.Remove(e.Topic);

                // Clearing after each handled reply means any other pending tap keys are
                // forgotten, and their replies are ignored.
                clickNodeBaseList.Clear();
                MonoSingleton<MusicManagerEx>.Instance().PlayMusic(goldfish, 2.0f, false);


            }

        }
        else
        {
            Debug.Log(System.Text.Encoding.UTF8.GetString(e.Message));
        }

    }

    IEnumerator PlaySKAnimtion()
    {
       
        // The main character plays relax at triple speed for as long as the chain runs, plus 1.5
        // seconds.
        skYangCheng.AnimationName = "relax";
        skYangCheng.timeScale = 3;
        yield return new WaitUntil(()=> {
            return catState != CatsState.moveing;
        });
        yield return new WaitForSeconds(1.5f);
        skYangCheng.AnimationName = "stand";
        skYangCheng.timeScale = 1;
    }


    /// <summary>
    /// 添加猫猫的脚本
    /// </summary>
    CatNodeA AddScript(GameObject go, AppData.FosterNodes node)
    {
        CatNodeA script = null;
        // Types 0 to 3 map to scripts A to D, each with its own listener; B, C and D are added
        // where a CatNodeA is expected.
        switch (node.Type)
        {
            case 0:
                script = go.AddComponent<CatNodeA>();
                script.Init(node);
                script.excuteOver += listenerA;
                break;
            case 1:
                script = go.AddComponent<CatNdoeB>();
                script.Init(node);
                script.excuteOver += listenerB;
                break;
            case 2:
                script = go.AddComponent<CatNodeC>();
                script.Init(node);
                script.excuteOver += listenerC;
                break;
            case 3:
                script = go.AddComponent<CatNodeD>();
                script.Init(node);
                script.excuteOver += listenerD;
                break;
        }

        return script;
    }
    /// <summary>
    /// The event that ended the most recent chain, set only by the listeners.
    /// </summary>
    public nodeEventArgs lastNode = null;
    private void listenerA(nodeEventArgs arg)
    {
 
        // The next cell is one step along the node's direction from its position.
        Vector2 next = catHelper.GetNextPos(new Vector2(arg.Node.Direction_X, arg.Node.Direction_Y), new Vector2(arg.Node.Pos_X, arg.Node.Pos_Y), 1);
        // Off the grid, an empty cell or the exNode ends the chain: the event is kept and input is
        // unlocked.
        if (JugeOver((int)next.x,(int)next.y))
        {
            this.lastNode = arg;
             catState = CatsState.moveend;
            Debug.Log("11111111111111111111111111111");
            return;
        }




        // Otherwise the next cell is lit with the same fire flag and count, and gets its own coins
        // and sound.
        curNodeArr[(int)next.x, (int)next.y].GetComponent<NodeBase>().LightNodeEx(arg.IsOnfire,arg.Count);
        FlyGoldToTarget((int)next.x, (int)next.y);
        MonoSingleton<MusicManagerEx>.Instance().PlayMusic(goldfish, 2.0f, false);

    }
    private void listenerB(nodeEventArgs arg)
    {
        // Same step of 1 as listenerA; only the log text differs.
        Vector2 next = catHelper.GetNextPos(new Vector2(arg.Node.Direction_X, arg.Node.Direction_Y), new Vector2(arg.Node.Pos_X, arg.Node.Pos_Y), 1);
        if (JugeOver((int)next.x, (int)next.y))
        {
            this.lastNode = arg;
            catState = CatsState.moveend;
            Debug.Log("2222222222222222222222222222222");
            return;
        }



        curNodeArr[(int)next.x, (int)next.y].GetComponent<NodeBase>().LightNodeEx(arg.IsOnfire, arg.Count);
        FlyGoldToTarget((int)next.x, (int)next.y);
        MonoSingleton<MusicManagerEx>.Instance().PlayMusic(goldfish, 2.0f, false);

    }
    private void listenerC(nodeEventArgs arg)
    {
        // Same step of 1 as listenerA; only the log text differs.
        Vector2 next = catHelper.GetNextPos(new Vector2(arg.Node.Direction_X, arg.Node.Direction_Y), new Vector2(arg.Node.Pos_X, arg.Node.Pos_Y), 1);
        if (JugeOver((int)next.x, (int)next.y))
        {
            this.lastNode = arg;
            catState = CatsState.moveend;
            Debug.Log("333333333333333333333333333333333333333333");
            return;
        }

        curNodeArr[(int)next.x, (int)next.y].GetComponent<NodeBase>().LightNodeEx(arg.IsOnfire, arg.Count);
        FlyGoldToTarget((int)next.x, (int)next.y);
        MonoSingleton<MusicManagerEx>.Instance().PlayMusic(goldfish, 2.0f, false);

    }
    private void listenerD(nodeEventArgs arg)
    {
        // Type D looks 2 cells ahead, so it skips over the cell between.
        Vector2 next = catHelper.GetNextPos(new Vector2(arg.Node.Direction_X, arg.Node.Direction_Y), new Vector2(arg.Node.Pos_X, arg.Node.Pos_Y), 2);
        if (JugeOver((int)next.x, (int)next.y))
        {
            this.lastNode = arg;

            catState = CatsState.moveend;
            Debug.Log("4444444444444444444444444444444444444444444");
            return;

        }

        curNodeArr[(int)next.x, (int)next.y].GetComponent<NodeBase>().LightNodeEx(arg.IsOnfire, arg.Count);
        FlyGoldToTarget((int)next.x, (int)next.y);
        MonoSingleton<MusicManagerEx>.Instance().PlayMusic(goldfish, 2.0f, false);
    }

    public  bool JugeOver(int x, int y) {
        // Negative indices are checked first, so curNodeArr is never indexed below 0; for example,
        // (-1, 2) returns true at once.
        if (x < 0 || y < 0 || IsOutsideGrid(x, y))
        {
            return true;
        }
        // A hole left by a missing node stops the chain just as the grid edge does.
        if (curNodeArr[x, y] == null )
        {
            return true;
        }
        if (curNodeArr[x, y].name == "exNode")
        {
            return true;
        }

     
        return false;
    }

    bool IsOutsideGrid(int x,int y)
    {

      
        // The bounds come from curMatrix, so the curNodeArr indexing in JugeOver relies on both
        // arrays having the same size; with a width of 4, x = 4 is outside and x = 3 is inside.
        int a = curMatrix.GetLength(0);
        int b = curMatrix.GetLength(1);
        if (x >= a || y >= b)
        {
            return true;
        }

        return false;

    }

}
