/*
 * Boots the game client and then keeps it in sync with the server over MQTT. The object survives
 * scene loads and runs one launch coroutine that walks through config, connection, manager setup,
 * a first-run notice and SDK login, in that order. Each stage waits on gmState; this class does
 * not set the config and connection states itself. After setup it subscribes handlers on
 * mqantData, which parse each payload into an AppData field and broadcast a MsgDispatcher event
 * for the UI. Two self-restarting coroutines poll the friend, foster and rank lists and use
 * clickDic to notice when friend-list replies stop arriving.
 */
using System;
using MyFramework;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using uPLibrary.Networking.M2Mqtt.Messages;
using LitJson;
using System.Diagnostics;
using System.Text;
using DG.Tweening;

/// <summary>
/// Passes itself as sender and receiver to MsgDispatcher. RegistMsg and LogoutMsg are empty, so
/// registration happens in Start and UserLogin instead.
/// </summary>
public class App : MonoSingleton<App>,IMsgSender,IMsgReceiver
{
	private App(){}
	private String itemPath = "UI/Canvas";
	public static GameObject bs = null;
	public AppMode mode;
	public AppState state;
	public GameState gmState;
	public string sdkUID { get; set; }
	/// <summary>
	/// Starts at FuMoFinish, so TimerSender's second gate passes at once unless other code changes
	/// this value first.
	/// </summary>
	public YangChengState yanChengState = YangChengState.FuMoFinish;
	public bool StateLock = true;
	/// <summary>
	/// Overwritten by ChangeSceneEntrance messages. OnFightCallback sets it to BattleHold before it
	/// loads LoadingScene.
	/// </summary>
	public int TargetScene = SysDefine.Scenes.LoadingScene;
	/// <summary>
	/// Maps a friend-list reply topic to a countdown. TimerSender adds 10, the reply handler raises
	/// it to 10000, and ClickDisConnect subtracts 1 about every 1.1 s. If no reply comes, 10
	/// reaches 0 after ten passes (about 11 s) and a disconnect notice appears. If the reply does
	/// come, 10000 drops to 9999, which is above 10, so the entry is removed quietly.
	/// </summary>
	private Dictionary<string, int> clickDic = new Dictionary<string, int>();

	private void Awake()
	{       
		// Keeps this object, its coroutines and its subscriptions alive across scene loads, such
		// as the LoadingScene load in OnFightCallback.
		DontDestroyOnLoad(gameObject);
		instance = this;

		//目标运行平台及帧数
		Application.targetFrameRate = 50;
		// Timeout.Infinite is -1, the same value as Unity's SleepTimeout.NeverSleep, so the screen
		// never dims.
		Screen.sleepTimeout = System.Threading.Timeout.Infinite;
	}
	
	private void Start()
	{      
		MsgDispatcher.RegisterLogicMsg(this,SysDefine.Events.ChangeSceneEntrance,ChangeSceneEntrance);
		// Started by name, so it can only be stopped by name with StopCoroutine.
		StartCoroutine("ApplicationLaunching");
	}

	/// <summary>
	/// Repeats only the SDK login stage. Config, connection and managers are not set up again.
	/// </summary>
	public void ReApplicationLaunching()
	{
		UserLogin();
	}
	IEnumerator ApplicationLaunching()
	{
		UnityEngine.Debug.Log("ApplicationLaunching");
		Alt.Instance();
		Alt.Instance().ShowLoading();
		WWW getData = new WWW("http://cdn.game.example/version.json");
		ConfigData.Instance();
		// Waits until other code reports that the config has been pushed.
		yield return new WaitUntil(()=> gmState == GameState.PushConfigFinish);
		UnityEngine.Debug.Log(gmState);
		mqant.Instance();
		// The managers below are created only after the MQTT connection is reported.
		yield return new WaitUntil(()=>gmState == GameState.MqttConnectFinish);
		UnityEngine.Debug.Log(gmState);
		yield return new WaitForSeconds(0.5f);
		MqttData.Instance();
		MusicManager.Instance();
		MusicManagerEx.Instance();
		LanguageService.Instance().Init();

		// The progress values 0.2, 0.4, 0.8 and 1 are paced by fixed waits, not by real loading
		// work.
		MsgDispatcher.SendLogicMsg(this,SysDefine.Events.ScenesLoading,"Init Managers.......",0.2f);
		yield return new WaitForSeconds(0.2f);
		AppData.Instance();
		Log.Instance();
		MsgDispatcher.SendLogicMsg(this,SysDefine.Events.ScenesLoading,"Loading Audios.......",0.4f);
		yield return new WaitForSeconds(0.5f);
		MsgDispatcher.SendLogicMsg(this,SysDefine.Events.ScenesLoading,"Loading Textures.......",0.8f);
		yield return new WaitForSeconds(0.5f);
		MsgDispatcher.SendLogicMsg(this,SysDefine.Events.ScenesLoading,"Done",1f);
		// Opens the gates in TimerSender and waitForLoad. Both use >=, so they also pass for any
		// enum state declared later.
		gmState = GameState.InitMonoSingletonFinish;
		UnityEngine.Debug.Log("loading...");
		// Subscribes only now, because the handlers write into AppData, which is created just
		// above.
		InitListeners();
		yield return new WaitForSeconds(0.5f);
		bool isClose = false;
		// PlayerPrefs.GetString returns an empty string for a missing key, so an empty value means
		// the first launch on this device.
		string storedId = PlayerPrefs.GetString("deviceUniqueIdentifier");
		if((storedId == null || storedId == string.Empty))
		{
			PlayerPrefs.SetString("deviceUniqueIdentifier",SystemInfo.deviceUniqueIdentifier);
			Alt.Instance().CloseLoading();
			Alt.Instance().ShowNotic("系统提示","请使用一键登陆游戏",delegate(bool b) {
				isClose = true;
			});

			// The notice callback sets isClose. Login waits here until the player dismisses the
			// notice.
			yield return new WaitUntil(() => isClose == true);
			Alt.Instance().ShowLoading();
		}
		UserLogin();
		// Only OnLoginCallback sets LoginFinish, and only when the profile has a name.
		yield return new WaitUntil(()=> gmState == GameState.LoginFinish);
		UnityEngine.Debug.Log(gmState);
		yield return new WaitForSeconds(0.5f);
		Alt.Instance().CloseLoading();
		// Sent last, after the loading overlay is closed.
		MsgDispatcher.SendLogicMsg(this,SysDefine.Events.BackIgnore,false);
	}


	// 回调函数
    // 进入宠物界面 回调
    private void OnPetListCallback(MqttMsgPublishEventArgs e)
    {
        JsonData jsonMessage = LitJson.JsonMapper.ToObject(Encoding.UTF8.GetString(e.Message));
		catHelper.AnalyzeJson<AppData.MyPetsList>(ref MonoSingleton<AppData>.Instance().myPetsList,Encoding.UTF8.GetString(e.Message));
		MsgDispatcher.SendLogicMsg(this,SysDefine.Events.PetReflash);
    }

	// 宠物交易市场 购买商品
	private void ExMallGoods(MqttMsgPublishEventArgs e)
	{
		JsonData jsonMessage = LitJson.JsonMapper.ToObject(Encoding.UTF8.GetString(e.Message));
		if((string)(jsonMessage["Error"]) == string.Empty)
		{
			UnityEngine.Debug.Log("send mall success");
		}else
		{
			UnityEngine.Debug.Log("send mall fail " + e.Message);
		}
	}
	// 宠物市场 商品结果
	private void OnMallGoods(MqttMsgPublishEventArgs e)
	{
	//根据当前市场显示类型 显示商品实体
		JsonData jsonMessage = LitJson.JsonMapper.ToObject(Encoding.UTF8.GetString(e.Message));
		catHelper.AnalyzeJson<AppData.MallGoods>(ref MonoSingleton<AppData>.Instance().mallGoods,Encoding.UTF8.GetString(e.Message));

		if(MonoSingleton<AppData>.Instance().mallGoods.obj.mall_id == SysDefine.Value.MallGoldID)
		{
			MonoSingleton<AppData>.Instance().maketGold = MonoSingleton<AppData>.Instance().mallGoods;
			MsgDispatcher.SendLogicMsg(this,SysDefine.Events.MarketGoldChange);
		}else
		{
			MonoSingleton<AppData>.Instance().maketPets = MonoSingleton<AppData>.Instance().mallGoods;
			MsgDispatcher.SendLogicMsg(this,SysDefine.Events.MarketPetChange);
		}

	}
	/// <summary>
	/// Subscribes first, then sends the initial mall-goods and foster-list requests. The
	/// friend-list subscription takes three handlers: one for the list and one each for online and
	/// offline pushes.
	/// </summary>
	public void InitListeners()
	{
		mqantData.Instance().SubMallGoods(OnMallGoods);
		mqantData.Instance().SendMallGoods(OnMallGoods);
		mqantData.Instance().Sub_HD_PetList(OnPetListCallback);

		mqantData.Instance().Sub_HD_FriendList(OnFriendList,OnOtherOnline,OnOtherOffline);
		mqantData.Instance().Sub_HD_FriendApplyList(OnFriendApplyList);
		mqantData.Instance().Sub_HD_RankList(OnRankListCallBack);
		mqantData.Instance().SSubscribeOnFosterCatList(OnFosterCatListCallBack);
		mqantData.Instance().SubscribeOnMatchFriend(OnFriendMatchCallback);
		mqantData.Instance().Send_HD_FosterCatList();
		// Both coroutines restart themselves at the end, so they run for as long as App exists.
		StartCoroutine("TimerSender");
		StartCoroutine("ClickDisConnect");
	}

	/// <summary>
	/// Checks the client every 5 s. A successful reconnect triggers ReLogin. A failed one waits 3
	/// s, shows a notice and quits.
	/// </summary>
	IEnumerator TimerHeart()
	{
		bool isOk = mqant.Instance().ClientState();
		if(!isOk)
		{
			Alt.Instance().ShowNotic("系统提示","已经断线正在重连服务器,或者重新启动");
			if(mqant.Instance().ReConnect())
			{
				ReLogin();
			}else
			{
				yield return new WaitForSeconds(3);
				Alt.Instance().ShowNotic("系统提示","重连服务器失败,请重新启动");
				Application.Quit();
			}
		}
        yield return new WaitForSeconds(5.0f);
		StartCoroutine("TimerHeart");
	}

	IEnumerator ClickDisConnect()
	{
		// Countdowns pause while gmState is InBattle.
		yield return new WaitUntil(()=> gmState != GameState.InBattle);
		yield return new WaitForSeconds(1.1f);
		// Loops over a copy of the keys, because changing a Dictionary while enumerating its Keys
		// throws InvalidOperationException.
		List<string> keys = new List<string>(clickDic.Keys);
		for (int i = 0; i < keys.Count;i++)
		{
			clickDic[keys[i]] = clickDic[keys[i]] -1;
			UnityEngine.Debug.Log("ClickDisConnect out:" + clickDic[keys[i]]);
			if(clickDic[keys[i]] <= 0)
			{
				Alt.Instance().ShowNotic("系统提示","已经断线正在重连服务器,或者重新启动");
				clickDic.Remove(keys[i]);
			}else if(clickDic[keys[i]] > 10)
			{
				clickDic.Remove(keys[i]);
			}
		}
		StartCoroutine("ClickDisConnect");
	}

	/// <summary>
	/// Logs in again with the stored IEC_SDK_ID and skips the SDK step.
	/// </summary>
	public void ReLogin()
	{
		mqantData.Instance().SendLogin(MonoSingleton<AppData>.Instance().IEC_SDK_ID,ExLoginCallback,OnLoginCallback);
	}

	/// <summary>
	/// Polls only after init. A cycle lasts about 12 s when it sends and 10 s while gmState is
	/// InBattle or Matching.
	/// </summary>
	IEnumerator TimerSender()
	{
		yield return new WaitUntil(()=>gmState >= GameState.InitMonoSingletonFinish);
		yield return new WaitUntil(()=>yanChengState == YangChengState.FuMoFinish);
		
		yield return new WaitForSeconds(10f);
		if(gmState != GameState.InBattle && gmState != GameState.Matching)
		{
			string replyTopic = mqantData.Instance().Send_HD_FriendList(delegate(MqttMsgPublishEventArgs e) {
				if(clickDic.ContainsKey(e.Topic))
				{
					clickDic[e.Topic] = 10000;
				}
			} );
			// Add requires that replyTopic is not already a key; a repeated topic would throw
			// ArgumentException.
			clickDic.Add(replyTopic,10);
			yield return new WaitForSeconds(1f);
			mqantData.Instance().Send_HD_FosterCatList();
			yield return new WaitForSeconds(1f);
			mqantData.Instance().Send_HD_RankList();
		}
 		StartCoroutine("TimerSender");

	}


	/// <summary>
	/// Replaces fosterCatList with the parsed payload and raises FosterCatList.
	/// </summary>
	private void OnFosterCatListCallBack(MqttMsgPublishEventArgs e)
	{
		catHelper.AnalyzeJson<AppData.FosterCatList>(ref MonoSingleton<AppData>.Instance().fosterCatList,Encoding.UTF8.GetString(e.Message));
		MsgDispatcher.SendLogicMsg(this,SysDefine.Events.FosterCatList);
	}

	// 玩家忠诚度排行 回调
	private void OnRankListCallBack(MqttMsgPublishEventArgs e)
	{
		catHelper.AnalyzeJson<AppData.OnRankList>(ref MonoSingleton<AppData>.Instance().onRanList,Encoding.UTF8.GetString(e.Message));
		catHelper.SortFriends();
		MsgDispatcher.SendLogicMsg(this,SysDefine.Events.ResetRankPanel);	
	}

 
    // 获取好友列表 回调
    private void OnFriendList(MqttMsgPublishEventArgs e)
    {
		catHelper.AnalyzeJson<AppData.FrinedList>(ref MonoSingleton<AppData>.Instance().frientList,Encoding.UTF8.GetString(e.Message));
		MsgDispatcher.SendLogicMsg(this,SysDefine.Events.ResetFriendPanel);	
    }

	/// <summary>
	/// Raises ChangeFriendState with the user id and true, then refreshes the friend panel.
	/// </summary>
	private void OnOtherOnline(MqttMsgPublishEventArgs e)
	{
		AppData.FriendOnLine friend = null;
		catHelper.AnalyzeJson<AppData.FriendOnLine>(ref friend,Encoding.UTF8.GetString(e.Message));
		// Throws if the payload does not parse, because friend would stay null.
		MsgDispatcher.SendLogicMsg(this,SysDefine.Events.ChangeFriendState,friend.User_Id,true);
		MsgDispatcher.SendLogicMsg(this,SysDefine.Events.ResetFriendPanel);
	}
	/// <summary>
	/// Same as OnOtherOnline, but passes false. It also throws if the payload does not parse into
	/// friend.
	/// </summary>
	private void OnOtherOffline(MqttMsgPublishEventArgs e)
	{
		AppData.FriendOffLine friend = null;
		catHelper.AnalyzeJson<AppData.FriendOffLine>(ref friend,Encoding.UTF8.GetString(e.Message));
		MsgDispatcher.SendLogicMsg(this,SysDefine.Events.ChangeFriendState,friend.User_Id,false);
		MsgDispatcher.SendLogicMsg(this,SysDefine.Events.ResetFriendPanel);
	}

    private void OnFriendApplyList(MqttMsgPublishEventArgs e)
    {
		catHelper.AnalyzeJson<AppData.FrinedApplyList>(ref MonoSingleton<AppData>.Instance().friendApplyList,Encoding.UTF8.GetString(e.Message));
		MsgDispatcher.SendLogicMsg(this,SysDefine.Events.ResetRequestPanel);
    }

	/// <summary>
	/// Only logs the outcome; an empty Error string means success.
	/// </summary>
	private void ExFriendList(MqttMsgPublishEventArgs e)
	{
		JsonData jsonMessage = LitJson.JsonMapper.ToObject(Encoding.UTF8.GetString(e.Message));
		if((string)(jsonMessage["Error"]) == string.Empty)
		{
		    UnityEngine.Debug.Log("exFriendlist success");
		}else
		{
		   UnityEngine.Debug.Log(Encoding.UTF8.GetString(e.Message));
		}

	}

	private void ExFriendApplyList(MqttMsgPublishEventArgs e)
	{
		JsonData jsonMessage = LitJson.JsonMapper.ToObject(Encoding.UTF8.GetString(e.Message));
		if((string)(jsonMessage["Error"]) == string.Empty)
		{
		    UnityEngine.Debug.Log("ExFriendApplyList success");
		}else
		{
		    UnityEngine.Debug.Log(Encoding.UTF8.GetString(e.Message));
		}
	}

	public void ShowNoticFriendMatch(string str1,string str2)
	{
	}

	private void NoticClick(bool b)
	{
	}
	/// <summary>
	/// Sets TargetScene and battleCreateData before loading LoadingScene, so both are in place when
	/// that scene starts. Setting InBattle then pauses ClickDisConnect and stops TimerSender's
	/// requests.
	/// </summary>
	public void OnFightCallback(MqttMsgPublishEventArgs e)
	{
		JsonData jsonMessage = LitJson.JsonMapper.ToObject(Encoding.UTF8.GetString(e.Message));
		BattleData.StageInfo stageInfo = null;
		catHelper.AnalyzeJson<BattleData.StageInfo>(ref stageInfo,Encoding.UTF8.GetString(e.Message));
		
		if(stageInfo != null)
		{
		    		ChangeSceneEntrance(SysDefine.Scenes.BattleHold);
				    MqttData.Instance().battleCreateData = stageInfo;
		    	  	SceneManager.LoadScene(SysDefine.Scenes.LoadingScene);

			MonoSingleton<App>.Instance().gmState = GameState.InBattle;
			UnityEngine.Debug.Log("GameSTATE1: " + MonoSingleton<App>.Instance().gmState);
		}else
		{
		    UnityEngine.Debug.Log("battle data error" + e.Message);
		}
	}
    private void ExFriendAgreeMatchCallback(MqttMsgPublishEventArgs e)
    {
		JsonData jsonMessage = LitJson.JsonMapper.ToObject(Encoding.UTF8.GetString(e.Message));
		if((string)(jsonMessage["Error"]) == string.Empty)
		{
		    UnityEngine.Debug.Log("agree friend match success");
		}else
		{
		   UnityEngine.Debug.Log("agree friend match faile" + e.Message);
		}
    }

	/// <summary>
	/// Stores onMatchFriend and raises the string event "ShowNoticBtn".
	/// </summary>
	private void OnFriendMatchCallback(MqttMsgPublishEventArgs e)
	{
		JsonData jsonMessage = LitJson.JsonMapper.ToObject(Encoding.UTF8.GetString(e.Message));
		catHelper.AnalyzeJson<AppData.OnMatchFriend>(ref MonoSingleton<AppData>.Instance().onMatchFriend,Encoding.UTF8.GetString(e.Message));
		UnityEngine.Debug.Log("FriendMatchCallback: " + MonoSingleton<AppData>.Instance().onMatchFriend.Name);
		MsgDispatcher.SendLogicMsg(this,"ShowNoticBtn");
	}

	/// <summary>
	/// Sets gmState to Login, creates the SDK instance, and registers the login result handlers. It
	/// then starts waitForLoad to query lost orders.
	/// </summary>
	private void UserLogin()
	{
		gmState = GameState.Login;
		IceSDKmain.Instance();
		MsgDispatcher.RegisterLogicMsg(this,SysDefine.Events.LoginSuccess,SendGameServerId);
		MsgDispatcher.RegisterLogicMsg(this,SysDefine.Events.LoginFailure,LoginFailure);
		StartCoroutine("waitForLoad");
		UnityEngine.Debug.Log("load by editor");
	}

	/// <summary>
	/// Retries the SDK login once and then unregisters itself. A second failure goes unhandled
	/// until UserLogin registers this handler again.
	/// </summary>
	private void LoginFailure(params object[] paramList)
	{
		UnityEngine.Debug.Log("Re LOAD SDK!");
		IceSDKmain.Instance().LoginSDK();
		MsgDispatcher.LogoutLogicMsg(this,SysDefine.Events.LoginFailure,LoginFailure);
	}

	IEnumerator waitForLoad()
	{
		UnityEngine.Debug.Log("delay waitForLoad..");

		// The order query sends the SDK's user id, so it also waits for the SDK login.
		yield return new WaitUntil(()=>gmState >= GameState.InitMonoSingletonFinish && sdkUID != null);
		UnityEngine.Debug.Log("waitForLoad..");

		IceSDKmain.Instance().LostOrderSDK();
		MsgDispatcher.RegisterLogicMsg(this, SysDefine.Events.LostOrder,LostOrder);

	}
	/// <summary>
	/// paramList[0] must be a List&lt;string&gt;. Each order id is resubmitted through SendHBuy
	/// with the first two arguments empty.
	/// </summary>
	private void LostOrder(params object[] paramList)
	{
		List<string> orderIds = (List<string>)(paramList[0]);
		UnityEngine.Debug.Log("LostOrder.." + orderIds.Count);
		foreach(string orderId in orderIds)
		{
			mqantData.Instance().SendHBuy(String.Empty,String.Empty,orderId,ExLostOrderCallback);
		}
	}

	private void ExLostOrderCallback(MqttMsgPublishEventArgs e)
	{
		JsonData jsonMessage = LitJson.JsonMapper.ToObject(Encoding.UTF8.GetString(e.Message));
		if((string)(jsonMessage["Error"]) == string.Empty)
		{
		   UnityEngine.Debug.Log("LostOrder success");
		}else
		{
            UnityEngine.Debug.Log("LostOrder fail " + e.Message);
		}
	}

	/// <summary>
	/// paramList[0] is the SDK user id. Setting sdkUID releases waitForLoad. The handler
	/// unregisters itself, so a later LoginSuccess does not log in again.
	/// </summary>
	private void SendGameServerId(params object[] paramList)
	{
		sdkUID = (string)paramList[0];
		UnityEngine.Debug.Log("load by android!");
		MonoSingleton<AppData>.Instance().IEC_SDK_ID = sdkUID;
		mqantData.Instance().SendLogin(sdkUID,ExLoginCallback,OnLoginCallback);
		MsgDispatcher.LogoutLogicMsg(this,SysDefine.Events.LoginSuccess,SendGameServerId);
	}

	/// <summary>
	/// On an error, runs the whole UserLogin again after 2 s. LOAD_Loading with 0 is sent in both
	/// cases.
	/// </summary>
	private void ExLoginCallback(MqttMsgPublishEventArgs e)
	{

		JsonData jsonMessage = LitJson.JsonMapper.ToObject(Encoding.UTF8.GetString(e.Message));
		if((string)(jsonMessage["Error"]) == string.Empty)
		{
		   UnityEngine.Debug.Log(" load success");
		}else
		{
            UnityEngine.Debug.Log("load fail " + Encoding.UTF8.GetString(e.Message));
            StartCoroutine("DelayReLogin");
		}
		MsgDispatcher.SendLogicMsg(this,SysDefine.Events.LOAD_Loading,0);
	}

	IEnumerator DelayReLogin()
	{
		yield return new WaitForSeconds(2);
		UserLogin();
	}

	/// <summary>
	/// Broadcasts exp (with 1000), coin, name and level from the parsed profile. A null or empty
	/// name opens Alt's login UI instead of setting LoginFinish, so ApplicationLaunching keeps
	/// waiting.
	/// </summary>
	private void OnLoginCallback(MqttMsgPublishEventArgs e)
	{
		String msg = System.Text.Encoding.UTF8.GetString(e.Message);
		mqantData.Instance().AnalyzeJson<AppData.OnLoginCallback>(ref MonoSingleton<AppData>.Instance().mprofile,msg);
		MsgDispatcher.SendLogicMsg(this,"ExperienceChange",MonoSingleton<AppData>.Instance().mprofile.profile.Exp,1000);
		MsgDispatcher.SendLogicMsg(this,"ColdCountChange",MonoSingleton<AppData>.Instance().mprofile.profile.Coin);
		if(MonoSingleton<AppData>.Instance().mprofile.profile.Name != null)
		{
			MsgDispatcher.SendLogicMsg(this,"NickNameChange",MonoSingleton<AppData>.Instance().mprofile.profile.Name);
		}
		MsgDispatcher.SendLogicMsg(this,"LVChange",MonoSingleton<AppData>.Instance().mprofile.profile.Lv);
		if(MonoSingleton<AppData>.Instance().mprofile.profile.Name == null || MonoSingleton<AppData>.Instance().mprofile.profile.Name == string.Empty)
		{
			UnityEngine.Debug.Log("userName null");
			MonoSingleton<Alt>.Instance().ShowLogin();
		}else
		{
			UnityEngine.Debug.Log("-------------LoginFinish-----------");
			gmState = GameState.LoginFinish;
		}
	}

	/// <summary>
	/// paramList[0] must be a boxed int; any other type makes the cast throw.
	/// </summary>
	private void ChangeSceneEntrance(params object[] paramList)
	{
		TargetScene = (int)paramList[0];
	}

	private void FinishedFightScene()
	{

	}

	private void Update()
	{
	}
	public	void RegistMsg()
	{
	}
	public	void LogoutMsg()
	{
	}
}
