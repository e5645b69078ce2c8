/*
 * Runs a fight scene as a singleton. Its coroutine builds the map, chariots and soldiers from the
 * initial data. Incoming FightStateManager messages step a state machine in a fixed order, and
 * each accepted step unlocks StateLock so the next Update sends that state's one-time messages and
 * relocks. CountDownUpdate runs every frame of CountDown. Thrown weapons are pooled by soldier
 * type: Cancel stores them and Create reuses them before instantiating new ones.
 */
using UnityEngine;
using System.Collections;
using MyFramework;
using System.Collections.Generic;
using System;
using DG.Tweening;

public class Fight : MonoSingleton<Fight>, IMsgSender, IMsgReceiver
{

    //通用枚举
    public FightState fightState;
    private FightState nextfightstate;
    private string[] soldierType = {"Knight","BreadWrestler","Croissant","BombBread","BreadPrincess"};
    public delegate void CountDownUpdateDel();
    public CountDownUpdateDel CountDownUpdate;
    public delegate void PickUpFixedUpdateDel();
    public PickUpFixedUpdateDel PickUpFixedUpdate;

#region SceneObject
    //主要对象
    public Dictionary<int, Chariot> GameChariots = new Dictionary<int, Chariot>();
    public Chariot MyChariot { get; set; }
    public Chariot RivalChariot { get; set; }
    public int MainChariotID;
    public Dictionary<int, SoldierBasic> GameSoldiers = new Dictionary<int, SoldierBasic>();
    #endregion

    /// <summary>
    /// True until a state change is accepted; while false, the next Update sends the new state's
    /// one-time messages.
    /// </summary>
    private bool StateLock = true;



    //武器池
    public Dictionary<int, List<GameObject>> WeaponPool = new Dictionary<int, List<GameObject>>();


    void Awake()
    {
        // Assigned in Awake, so the instance exists before any Start runs.
        MonoSingleton<Fight>.instance = this;

        fightState = FightState.StayStill;
        // Only a FightStateManager message carrying CountDown can move the fight out of StayStill.
        nextfightstate = FightState.CountDown;
    }

    void Start()
    {
        //战斗状态管理
        MsgDispatcher.RegisterLogicMsg(this, SysDefine.Events.FightStateManager, ManagerFightState);
        StartCoroutine("InitFightObjs");
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        MsgDispatcher.LogoutLogicMsg(this, SysDefine.Events.FightStateManager, ManagerFightState);
    }

    void Update()
    {
        if (!StateLock)
        {
            if (fightState == FightState.CountDown)
            {
                // Runs once per accepted state: entering CountDown tells chariots which one is
                // mine and starts aiming.
                MsgDispatcher.SendLogicMsg(this, SysDefine.Events.TellWhichCarIsMine);
                MsgDispatcher.SendLogicMsg(this, SysDefine.Events.StartAimming);
            }
            else if (fightState == FightState.PickUp)
            {
                MsgDispatcher.SendLogicMsg(this,SysDefine.Events.StopCountDown);
                MsgDispatcher.SendLogicMsg(this,SysDefine.Events.StopAimming);
            }

            StateLock = true;
        }



        if (fightState == FightState.CountDown)
        {
            // Invoked with no null check, so a handler must be assigned before the state reaches
            // CountDown.
            CountDownUpdate();
        }

        if (fightState == FightState.PickUp)
        {
           
        }


    }



    void FixedUpdate()
    {
        if (fightState == FightState.PickUp)
        {
            if (PickUpFixedUpdate != null)
            {
            }
         }
    }

    

    // 根据战斗服ws回来的消息，切换战斗状态
    // 由于战斗服下发JSON键值对是无序的，而状态的转换是有序的，所以做以下的判断
    private void ManagerFightState(params object[] paramList)
    {
        // Only the expected next state is accepted and any other value is dropped; on a match the
        // state advances and the expected one moves to the next enum value, e.g. accepting
        // CountDown sets nextfightstate to CountDown + 1.
        if(nextfightstate == (FightState)paramList[0])
        {
            fightState = nextfightstate;
            nextfightstate = nextfightstate+1;
            StateLock = false;

        }
    }

    IEnumerator InitFightObjs()
    {

        // All work before the yield runs synchronously inside StartCoroutine, during Start.
        Init_Data _InitializedData = Singleton<MqttData>.Instance()._InitializedData;


        string[] mapData = Singleton<MqttData>.Instance().SplitString(_InitializedData.map_init);
        GameObject ObjMap = Instantiate(Resources.Load("Maps/Map", typeof(GameObject))) as GameObject;
        Map map = ObjMap.GetComponent<Map>();
        // map_init splits into the map id and then the level.
        map.InitMapData(mapData[0], mapData[1]);
        Log.Debug("加载地图完毕！！");


        foreach (var item in _InitializedData.chariot_init)
        {

            //实例化战车

            GameObject ObjChariot = Instantiate(Resources.Load(SysDefine.Path.Chariots + "aimPoint")) as GameObject;
            Chariot chariot = ObjChariot.GetComponent<Chariot>();
            // Each chariot_init key is the chariot ID and its value the split data; Add throws if
            // a key repeats.
            chariot.InitData(Singleton<MqttData>.Instance().SplitString(item.Value), int.Parse(item.Key));
            
            GameChariots.Add(int.Parse(item.Key), chariot);

        }
        // Set after all chariots exist; DecideView compares against it once CountDown is entered.
        MainChariotID = _InitializedData.main_chariot_id;
        
        Log.Info("设置车的主ID");


        foreach (var item in _InitializedData.soldier_init)
        {
            string[] singleSoldierData = Singleton<MqttData>.Instance().SplitString(item.Value);
            // Every soldier is built from the Knight prefab, whatever its data says.
            GameObject ObjSoldier = Instantiate(Resources.Load(SysDefine.Path.Soldiers + "Knight")) as GameObject;
            SoldierBasic SoldierIns = ObjSoldier.GetComponent<SoldierBasic>();
            SoldierIns.InitData(singleSoldierData,int.Parse(item.Key));

            GameSoldiers.Add(int.Parse(item.Key), SoldierIns);

        }

		// Sent only after the map, chariots and soldiers are all created.
		MsgDispatcher.SendLogicMsg(this, SysDefine.Events.FightLoadingFinish);

        yield return null;
    }

    //进行武球的创建与否
    public void ManageWeaponPool(WeaponCommand command,int type,Transform ori,GameObject obj)
    {
        //1.取消创建该物体
        if (command == WeaponCommand.Cancel)
        {

            // Cancel returns obj to its type's list, creating the list on first use, and hides it.
            if (obj == null)
            {
                Log.Warn("找不到要存储的武器,武器ID为{type}",type);
                return;
            }
            if (WeaponPool.ContainsKey(type))
            {

                WeaponPool[type].Add(obj);

            }
            else
            {
                List<GameObject> Objects = new List<GameObject>();
                Objects.Add(obj);

                WeaponPool.Add(type, Objects);

            }
            obj.SetActive(false);
        }
        else if (command == WeaponCommand.Create)
        {

            // Create prefers a pooled weapon: with 3 pooled for a type it takes index 2 and leaves
            // 2; obj is used as a template only when none are pooled.
            if (WeaponPool.ContainsKey(type))
            {
                int WeaponCount = WeaponPool[type].Count;

                if (WeaponCount != 0)
                {
                    GameObject pooledWeapon = WeaponPool[type][WeaponCount - 1];
                    // A reused weapon is placed at ori with no rotation, the same as a new one.
                    pooledWeapon.transform.position = ori.position;
                    pooledWeapon.transform.rotation = Quaternion.identity;
                    pooledWeapon.SetActive(true);
                    WeaponPool[type].RemoveAt(WeaponCount - 1);
                    obj = pooledWeapon;
                }
                else
                {
                    if (obj == null)
                    {
                        Log.Warn("该面包人类型为{0}的没有绑定武器，请查证再用:)", type);
                        return;
                    }

                    obj = Instantiate(obj, ori.position, Quaternion.identity);

                }


            }
            else
            {
                if (obj == null)
                {
                    Log.Warn("该面包人类型为{0}的没有绑定武器，请查证再用:)", type);
                    return;
                }
                obj = Instantiate(obj, ori.position, Quaternion.identity);
            }

            // obj is now the reused or the new weapon, so the type is set on it.
            Weapon weapon = obj.GetComponent<Weapon>();
            // The reused or new object must carry a Weapon component.
            weapon.Type = type;

        }
    }

    

   

}
