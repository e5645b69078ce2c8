/*
 * Gives typed request and subscribe helpers over the mqant client singleton for login, shop, pets,
 * friends, matching, battle, rank and foster features. Each nested class is a JSON request or
 * reply model, and LitJson's JsonMapper turns its public property names into the JSON keys. Send
 * methods serialize a payload and publish it to an HD_ topic, often with a handler for the direct
 * reply. Many of them then register an On_ topic handler through a private Subscribe helper, which
 * calls SubscribeTopies and then AddTopicCallBack. Sub methods only register handlers, and Unsub
 * methods remove topic subscriptions.
 */
using LitJson;
using MyFramework;

public class mqantData : Singleton<mqantData>, IMsgReceiver
{
    public JsonLoginInfo _JsonLoginInfo;
    public JsonLoginById _JsonLoginById;
    public JsonExFireInfo _JsonExFireInfo;
    /// <summary>
    /// Starts as an empty DefaultCallback, so the field is not null before any reply has been
    /// parsed into it.
    /// </summary>
    public DefaultCallback _defaultCallback = new DefaultCallback();

    /// <summary>
    /// Private, so code outside the class cannot use new and must go through
    /// Singleton&lt;mqantData&gt;.Instance().
    /// </summary>
    private mqantData()
    {
    }

    /// <summary>
    /// Serializes as {"pet_id":"..."}; both Send_HD_PetSetFight and Send_HD_PetLvUp send this
    /// shape.
    /// </summary>
    public class JsonExPetID
    {
        public JsonExPetID(string pet_id)
        {
            this.pet_id = pet_id;
        }
        public string pet_id { get; set; }
    }

    /// <summary>
    /// The keys are userName and passWord, which differ in case from username/password in
    /// MqttData.JsonLoginInfo, so the two models are not interchangeable on the wire.
    /// </summary>
    public class JsonLoginInfo //发送的数据,按照json格式来发送
    {
        public JsonLoginInfo(string username, string password)
        {
            userName = username;
            passWord = password;
        }
        public string userName { get; set; }
        public string passWord { get; set; }
    }
    public class JsonFriendAdd
    {
        /// <summary>
        /// The user id passed in goes out under the key object_id.
        /// </summary>
        public JsonFriendAdd(string User_Id)
        {
            object_id = User_Id;
        }
        public string object_id { get; set; }
    }
    /// <summary>
    /// Has the same three keys as HBuy; SendHBuy serializes HBuy, not this class.
    /// </summary>
    public class JsonBuy
    {
        public JsonBuy(string mall_id, string product_id, string outtradeno)
        {
            this.mall_id = mall_id;
            this.product_id = product_id;
            this.outtradeno = outtradeno;
        }
        public string mall_id { get; set; }
        public string product_id { get; set; }
        public string outtradeno { get; set; }
    }
    /// <summary>
    /// Serializes as {"User_Id":"..."} and is the body of the id-based SendLogin.
    /// </summary>
    public class JsonLoginById
    {
        public JsonLoginById(string User_Id)
        {
            this.User_Id = User_Id;
        }
        public string User_Id { get; set; }
    }

    /// <summary>
    /// Reply model whose only member is a nested profile; the parameterless constructor is what
    /// JsonMapper.ToObject uses to create it.
    /// </summary>
    public class OnLoginCallback
    {
        public OnLoginCallback()
        {
        }
        public profile profile { get; set; }
    }

    /// <summary>
    /// Carries grid coordinates as Pos_X/Pos_Y; SendFire(3, 4) sends {"Pos_X":3,"Pos_Y":4}, and
    /// Send_HD_FosterTouch reuses the same shape.
    /// </summary>
    public class JsonExFireInfo
    {
        public JsonExFireInfo(int x, int y)
        {
            Pos_X = x;
            Pos_Y = y;
        }
        public int Pos_X { get; set; }
        public int Pos_Y { get; set; }
    }

    /// <summary>
    /// Profile fields are filled by name when a reply is parsed, so renaming a property stops that
    /// key from being read.
    /// </summary>
    public class profile
    {
        public profile()
        {
        }
        public int Coin { get; set; }
        public int Exp { get; set; }
        public int Lv { get; set; }
        public string Name { get; set; }
        public int Rank { get; set; }
        public string User_Id { get; set; }
        public int AfterExp { get; set; }
    }

    /// <summary>
    /// The key is User_Id, used by both the start and agree friend-match requests.
    /// </summary>
    public class JsonFriendMatch
    {
        public JsonFriendMatch(string user_id)
        {
            User_Id = user_id;
        }
        public string User_Id { get; set; }
    }
    /// <summary>
    /// Serializes a JsonLoginInfo with fixed credentials; many requests that carry no data of their
    /// own send this string as their body.
    /// </summary>
    public string getUserjson()
    {
        JsonLoginInfo loginfo = new JsonLoginInfo("player", "PASSWORD_PLACEHOLDER");
        return JsonMapper.ToJson(loginfo);
    }
    /// <summary>
    /// Returns true whenever it returns at all; a bad msg surfaces as an exception from JsonMapper,
    /// in which case obj is not replaced.
    /// </summary>
    public bool AnalyzeJson<T>(ref T obj, string msg)
    {
        obj = JsonMapper.ToObject<T>(msg);
        return true;
    }

    public class SetNickName
    {
        public SetNickName(string nickName)
        {
            // The nickname goes out under the lowercase key nickname.
            nickname = nickName;
        }
        public string nickname { get; set; }
    }

    /// <summary>
    /// Wraps a single string under the key OnLogin; SendSetNickNameEx puts the nickname there.
    /// </summary>
    public class RequestProfile
    {
        public RequestProfile(string OnLogin)
        {
            this.OnLogin = OnLogin;
        }
        public string OnLogin { get; set; }
    }

    /// <summary>
    /// The key is lowercase user_id, unlike User_Id in JsonLoginById and JsonFriendMatch.
    /// </summary>
    public class JsonUserSearch
    {
        public JsonUserSearch(string user_id)
        {
            this.user_id = user_id;
        }
        public string user_id { get; set; }
    }
    /// <summary>
    /// Serializes as {"mall_id":"..."} for the mall goods request.
    /// </summary>
    public class MallGoods
    {
        public MallGoods(string mall_id)
        {
            this.mall_id = mall_id;
        }
        public string mall_id { get; set; }
    }

    /// <summary>
    /// Purchase payload with the keys mall_id, product_id and outtradeno, sent by SendHBuy.
    /// </summary>
    public class HBuy
    {
        public HBuy(string mall_id, string product_id, string outtradeno)
        {
            this.mall_id = mall_id;
            this.product_id = product_id;
            this.outtradeno = outtradeno;
        }
        public string mall_id { get; set; }
        public string product_id { get; set; }
        public string outtradeno { get; set; }
    }

    /// <summary>
    /// Serializes as {"Turn_Num":n}; SendFireResult passes its index here.
    /// </summary>
    public class HDFireResult
    {
        public HDFireResult(int Turn_Num)
        {
            this.Turn_Num = Turn_Num;
        }
        public int Turn_Num { get;set; }
    }

    /// <summary>
    /// Publishes the purchase to HD_Buy with ex_buy as the reply handler; no On_ topic is
    /// subscribed.
    /// </summary>
    public void SendHBuy(string mallid, string proid, string outtradeno, mqant.mqantEventHandler ex_buy)
    {
        HBuy jsonHBuy = new HBuy(mallid, proid, outtradeno);
        string HBuyJson = JsonMapper.ToJson(jsonHBuy);
        MonoSingleton<mqant>.Instance().Publish(SysDefine.Topics.HD_Buy, HBuyJson, ex_buy);
    }

    /// <summary>
    /// Publishes {"nickname":...} to HD_Profile with ex_profile for the reply.
    /// </summary>
    public void SendSetNickName(string nick, mqant.mqantEventHandler ex_profile)
    {
        SetNickName nickName = new SetNickName(nick);
        string nickNameJson = JsonMapper.ToJson(nickName);
        MonoSingleton<mqant>.Instance().Publish(SysDefine.Topics.HD_Profile, nickNameJson, ex_profile);
    }

    /// <summary>
    /// Uses the same HD_Profile topic as SendSetNickName, but the value travels under the OnLogin
    /// key and no reply handler is passed.
    /// </summary>
    public void SendSetNickNameEx(string nick)
    {
        RequestProfile nickNameEx = new RequestProfile(nick);
        string nickNameExJson = JsonMapper.ToJson(nickNameEx);
        MonoSingleton<mqant>.Instance().Publish(SysDefine.Topics.HD_Profile, nickNameExJson);
    }
    /// <summary>
    /// Reply model with Error and Result strings, built by JsonMapper.ToObject through the
    /// parameterless constructor.
    /// </summary>
    public class DefaultCallback
    {
        public DefaultCallback()
        {
        }

        public string Error { get; set; }
        public string Result { get; set; }
    }

    /// <summary>
    /// Publishes the credentials to HD_Login with ex_login for the request reply, then subscribes
    /// on_login to On_Login; UnsubLogin removes that subscription.
    /// </summary>
    public void SendLogin(string name, string pwd, mqant.mqantEventHandler ex_login, mqant.mqantEventHandler on_login)
    {
        JsonLoginInfo info = new JsonLoginInfo(name, pwd);
        info.userName = name;
        info.passWord = pwd;
        string jsonStr = JsonMapper.ToJson(info);
        MonoSingleton<mqant>.Instance().Publish(SysDefine.Topics.HD_Login, jsonStr, ex_login);
        SubscribeOnLogin(on_login);
    }
    /// <summary>
    /// Same flow as the credential login, but it sends {"User_Id":...} to HD_LoginById.
    /// </summary>
    public void SendLogin(string uid, mqant.mqantEventHandler ex_login, mqant.mqantEventHandler on_login)
    {
        JsonLoginById info = new JsonLoginById(uid);
        string jsonStr = JsonMapper.ToJson(info);
        MonoSingleton<mqant>.Instance().Publish(SysDefine.Topics.HD_LoginById, jsonStr, ex_login);
        SubscribeOnLogin(on_login);
    }
    /// <summary>
    /// Requests the goods of one mall and registers on_mallGoods for OnMallGoods pushes.
    /// </summary>
    public void SendMallGoods(string id, mqant.mqantEventHandler ex_mallGoods, mqant.mqantEventHandler on_mallGoods)
    {
        MallGoods mallGoods = new MallGoods(id);
        string mallGoodsJson = JsonMapper.ToJson(mallGoods);
        MonoSingleton<mqant>.Instance().Publish(SysDefine.Topics.HD_MallGoods, mallGoodsJson, ex_mallGoods);
        SubscribeOnMallGoods(on_mallGoods);
    }
    /// <summary>
    /// Publishes nothing; like SubMallGoods, it only subscribes on_mallGoods to OnMallGoods.
    /// </summary>
    public void SendMallGoods(mqant.mqantEventHandler on_mallGoods)
    {
        SubscribeOnMallGoods(on_mallGoods);
    }
    public void SubMallGoods(mqant.mqantEventHandler on_mallGoods)
    {
        SubscribeOnMallGoods(on_mallGoods);
    }

    /// <summary>
    /// Publishes nothing; like Sub_HD_PetList, it only subscribes to OnGetMyPets.
    /// </summary>
    public void Send_HD_PetList(mqant.mqantEventHandler on_petList)
    {
        SubscribeGetMyPets(on_petList);
    }

    public void Sub_HD_PetList(mqant.mqantEventHandler on_petList)
    {
        SubscribeGetMyPets(on_petList);
    }
    /// <summary>
    /// Sends the pet id to HD_PetSetFight; the only response path is ex_PetSetFight.
    /// </summary>
    public void Send_HD_PetSetFight(mqant.mqantEventHandler ex_PetSetFight, string id)
    {
        JsonExPetID exPetID = new JsonExPetID(id);
        string exPetIdJson = JsonMapper.ToJson(exPetID);
        MonoSingleton<mqant>.Instance().Publish(SysDefine.Topics.HD_PetSetFight, exPetIdJson, ex_PetSetFight);
    } 
    /// <summary>
    /// Same payload as Send_HD_PetSetFight, sent to HD_PetLvUp.
    /// </summary>
    public void Send_HD_PetLvUp(mqant.mqantEventHandler ex_HDPetLvUp, string id)
    {
        JsonExPetID exPetID = new JsonExPetID(id);
        string exPetIdJson = JsonMapper.ToJson(exPetID);
        MonoSingleton<mqant>.Instance().Publish(SysDefine.Topics.HD_PetLvUp, exPetIdJson, ex_HDPetLvUp);
    } 
    /// <summary>
    /// Removes the On_Login subscription that SendLogin added.
    /// </summary>
    public void UnsubLogin()
    {
        MonoSingleton<mqant>.Instance().Unsubscribe(SysDefine.Topics.On_Login);
    }
    public void SubscribeFightSync(mqant.mqantEventHandler on_fightSync)
    {
        SubscribeOnFightSync(on_fightSync);
    }
    /// <summary>
    /// Subscribes the four battle topics in one call; UnsubBattleTopics removes exactly these four.
    /// </summary>
    public void SubscribeBattleTopic(mqant.mqantEventHandler on_round, mqant.mqantEventHandler on_fire,
        mqant.mqantEventHandler on_settle, mqant.mqantEventHandler on_fightSync)
    {
        SubscribeOnRound(on_round);
        SubscribeOnFire(on_fire);
        SubscribeOnSettle(on_settle);
        SubscribeOnFightSync(on_fightSync);
    }

    /// <summary>
    /// Sends the friend's id to HD_MatchFriend, then subscribes on_fight to On_Fight for the start
    /// of the match.
    /// </summary>
    public void SendStartFriendMatch(string uid, mqant.mqantEventHandler ex_match, mqant.mqantEventHandler on_fight)
    {
        JsonFriendMatch friend = new JsonFriendMatch(uid);
        string uidjson = JsonMapper.ToJson(friend);
        MonoSingleton<mqant>.Instance().Publish(SysDefine.Topics.HD_MatchFriend, uidjson, ex_match);

        SubscribeOnFight(on_fight);
    }

    /// <summary>
    /// Public because incoming friend-match invitations are listened for separately from any
    /// request.
    /// </summary>
    public void SubscribeOnMatchFriend(mqant.mqantEventHandler e)
    {
        MonoSingleton<mqant>.Instance().SubscribeTopies(SysDefine.Topics.OnMatchFriend);
        MonoSingleton<mqant>.Instance().AddTopicCallBack(SysDefine.Topics.OnMatchFriend, e);
    }
    public void SendAgreeFriendMatch(mqant.mqantEventHandler ex_agree, mqant.mqantEventHandler on_fight)
    {
        // Reads User_Id from AppData.onMatchFriend, so that object must be set before this is
        // called or the access throws.
        JsonFriendMatch friend = new JsonFriendMatch(MonoSingleton<AppData>.Instance().onMatchFriend.User_Id);
        string uidjson = JsonMapper.ToJson(friend);
        MonoSingleton<mqant>.Instance().Publish(SysDefine.Topics.HD_AgreeMatchFriend, uidjson, ex_agree);
        SubscribeOnFight(on_fight);
    }
    /// <summary>
    /// Removes only On_Fight, the topic that the friend-match and SendStartMatch helpers subscribe.
    /// </summary>
    public void UnsubFriendMatchTopics()
    {
        MonoSingleton<mqant>.Instance().Unsubscribe(SysDefine.Topics.On_Fight);
    }
    /// <summary>
    /// The match request body is getUserjson(); on_fight is then registered for On_Fight.
    /// </summary>
    public void SendStartMatch(mqant.mqantEventHandler ex_match, mqant.mqantEventHandler on_fight)
    {
        MonoSingleton<mqant>.Instance().Publish(SysDefine.Topics.HD_Match, getUserjson(), ex_match);

        SubscribeOnFight(on_fight);
    }
    /// <summary>
    /// The same request without touching the On_Fight subscription, for callers that already
    /// subscribed.
    /// </summary>
    public void SendStartMatch(mqant.mqantEventHandler ex_match)
    {
        MonoSingleton<mqant>.Instance().Publish(SysDefine.Topics.HD_Match, getUserjson(), ex_match);
    }
    public void SendCancelMatch(mqant.mqantEventHandler ex_cancelMatch)
    {
        MonoSingleton<mqant>.Instance().Publish(SysDefine.Topics.HD_CancelMatch, getUserjson(), ex_cancelMatch);
    }
    /// <summary>
    /// Sends the same topic and body as SendCancelMatch.
    /// </summary>
    public void SendNotAgreeMatch(mqant.mqantEventHandler ex_cancelMatch)
    {
        MonoSingleton<mqant>.Instance().Publish(SysDefine.Topics.HD_CancelMatch, getUserjson(), ex_cancelMatch);
    }
    /// <summary>
    /// Publishes acceptance of a match to HD_AgreeMatch with the fixed user body.
    /// </summary>
    public void SendAgressMatch(mqant.mqantEventHandler ex_agreeMatch)
    {
        MonoSingleton<mqant>.Instance().Publish(SysDefine.Topics.HD_AgreeMatch, getUserjson(), ex_agreeMatch);
    }
    /// <summary>
    /// Publishes to HD_ExitRoom with the fixed user body; ex_exitroom gets the reply.
    /// </summary>
    public void SendExitRoom(mqant.mqantEventHandler ex_exitroom)
    {
        MonoSingleton<mqant>.Instance().Publish(SysDefine.Topics.HD_ExitRoom, getUserjson(), ex_exitroom);
    }
    /// <summary>
    /// index becomes Turn_Num, e.g. index 3 sends {"Turn_Num":3} to HD_FireResult.
    /// </summary>
    public void SendFireResult(int index, mqant.mqantEventHandler ex_fireRes)
    {
        HDFireResult hdFireRes = new HDFireResult(index);
        string fireResStr = JsonMapper.ToJson(hdFireRes);
        MonoSingleton<mqant>.Instance().Publish(SysDefine.Topics.HD_FireResult, fireResStr, ex_fireRes);
    }
    /// <summary>
    /// Fire-and-forget: no handler is passed, so no reply reaches this class.
    /// </summary>
    public void SendFire(int x, int y)
    {
        JsonExFireInfo fireInfo = new JsonExFireInfo(x, y);
        string fireJson = JsonMapper.ToJson(fireInfo);
        string topic = SysDefine.Topics.HD_Fire;
        MonoSingleton<mqant>.Instance().Publish(topic, fireJson);
    }
    /// <summary>
    /// topic is passed by ref, so the returned string is whatever Publish left in it rather than
    /// necessarily the HD_Fire constant.
    /// </summary>
    public string SendFire(int x, int y, mqant.mqantEventHandler callback)
    {
        JsonExFireInfo fireInfo = new JsonExFireInfo(x, y);
        string fireJson = JsonMapper.ToJson(fireInfo);
        string topic = SysDefine.Topics.HD_Fire;
        MonoSingleton<mqant>.Instance().Publish(ref topic, fireJson, callback);
        return topic;
    }

    public void UnsubMatchTopics()
    {

    }
    public void UnsubBattleTopics()
    {
        // Removes the four topics that SubscribeBattleTopic subscribes.
        MonoSingleton<mqant>.Instance().Unsubscribe(SysDefine.Topics.On_Fire);
        MonoSingleton<mqant>.Instance().Unsubscribe(SysDefine.Topics.On_Round);
        MonoSingleton<mqant>.Instance().Unsubscribe(SysDefine.Topics.On_Settle);
        MonoSingleton<mqant>.Instance().Unsubscribe(SysDefine.Topics.OnFightSync);
    }
    /// <summary>
    /// Sends the target id as object_id to HD_FriendAdd.
    /// </summary>
    public void Send_HD_FriendAdd(mqant.mqantEventHandler ex_friendadd, string uid)
    {
        JsonFriendAdd friendAdd = new JsonFriendAdd(uid);
        string json = JsonMapper.ToJson(friendAdd);
        MonoSingleton<mqant>.Instance().Publish(SysDefine.Topics.HD_FriendAdd, json, ex_friendadd);
    }
    /// <summary>
    /// Returns the topic value after the by-ref Publish, like SendFire with a callback.
    /// </summary>
    public string Send_HD_FriendList(mqant.mqantEventHandler callback)
    {
        string topic = SysDefine.Topics.HD_FriendList;
        MonoSingleton<mqant>.Instance().Publish(ref topic, getUserjson(), callback);
        return topic;
    }
    /// <summary>
    /// Requests the friend list, then subscribes to the list reply and to the other-online and
    /// other-offline pushes.
    /// </summary>
    public void Send_HD_FriendList(mqant.mqantEventHandler ex_friendList, mqant.mqantEventHandler on_friendList,
        mqant.mqantEventHandler on_otherOnline, mqant.mqantEventHandler on_otherOffline)
    {
        MonoSingleton<mqant>.Instance().Publish(SysDefine.Topics.HD_FriendList, getUserjson(), ex_friendList);
        SubscribeOnFriendList(on_friendList);
        SubscribeOnOtherOnline(on_otherOnline);
        SubscribeOtherOffline(on_otherOffline);
    }
    /// <summary>
    /// Registers the same three friend handlers as the request overload without publishing
    /// anything.
    /// </summary>
    public void Sub_HD_FriendList(mqant.mqantEventHandler on_friendList,
        mqant.mqantEventHandler on_otherOnline, mqant.mqantEventHandler on_otherOffline)
    {
        SubscribeOnFriendList(on_friendList);
        SubscribeOnOtherOnline(on_otherOnline);
        SubscribeOtherOffline(on_otherOffline);
    }

    /// <summary>
    /// Requests pending friend applications and subscribes on_FriendApplyList to OnFriendApplyList.
    /// </summary>
    public void Send_HD_FriendApplyList(mqant.mqantEventHandler ex_FriendApplyList, mqant.mqantEventHandler on_FriendApplyList)
    {
        MonoSingleton<mqant>.Instance().Publish(SysDefine.Topics.HD_FriendApplyList, getUserjson(), ex_FriendApplyList);
        SubscribeOnFriendApplyList(on_FriendApplyList);
    }

    /// <summary>
    /// Only subscribes to OnFriendApplyList and sends no request.
    /// </summary>
    public void Sub_HD_FriendApplyList(mqant.mqantEventHandler on_FriendApplyList)
    {
        SubscribeOnFriendApplyList(on_FriendApplyList);
    }

    /// <summary>
    /// Answer to a friend application, sent as request_id plus respond_result.
    /// </summary>
    public class JsonFriendAgree
    {
        public JsonFriendAgree(string request_id, string respond_result)
        {
            this.request_id = request_id;
            this.respond_result = respond_result;
        }
        public string request_id { get; set; }
        public string respond_result { get; set; }
    }
    /// <summary>
    /// id and res go out unchanged as request_id and respond_result.
    /// </summary>
    public void Send_HD_FriendAgree(mqant.mqantEventHandler ex_FriendAgree, string id, string res)
    {
        JsonFriendAgree friendAgree = new JsonFriendAgree(id, res);
        string friendAgreeJson = JsonMapper.ToJson(friendAgree);
        MonoSingleton<mqant>.Instance().Publish(SysDefine.Topics.HD_FriendAgree, friendAgreeJson, ex_FriendAgree);
    }


    /// <summary>
    /// Sends {"user_id":uid} to HD_UserSearch and delivers the result through on_resSearch on
    /// OnUserInfo.
    /// </summary>
    public void Send_HD_SendSearchFriend(mqant.mqantEventHandler ex_searchFriend, string uid, mqant.mqantEventHandler on_resSearch)
    {
        JsonUserSearch searchFriend = new JsonUserSearch(uid);
        string searchFriendJson = JsonMapper.ToJson(searchFriend);
        MonoSingleton<mqant>.Instance().Publish(SysDefine.Topics.HD_UserSearch, searchFriendJson, ex_searchFriend);
        SubscribeOnUserInfo(on_resSearch);
    }

    /// <summary>
    /// Publishes the fixed user body to HD_ADReward with exADReward for the reply.
    /// </summary>
    public void Send_HD_ADReward(mqant.mqantEventHandler exADReward)
    {
        MonoSingleton<mqant>.Instance().Publish(SysDefine.Topics.HD_ADReward, getUserjson(), exADReward);
    }

    /// <summary>
    /// Publishes with no handler; rank data arrives only through a separate OnRankList
    /// subscription.
    /// </summary>
    public void Send_HD_RankList()
    {
        MonoSingleton<mqant>.Instance().Publish(SysDefine.Topics.HD_RankList, getUserjson());
    }

    /// <summary>
    /// Publishes without a reply handler, then subscribes onRankCallback, so the rank list comes
    /// only through OnRankList.
    /// </summary>
    public void Send_HD_RankList(mqant.mqantEventHandler onRankCallback)
    {
        MonoSingleton<mqant>.Instance().Publish(SysDefine.Topics.HD_RankList, getUserjson());
        SubscribeOnRankList(onRankCallback);
    }

    public void Sub_HD_RankList(mqant.mqantEventHandler onRankCallback)
    {
        SubscribeOnRankList(onRankCallback);
    }

    /// <summary>
    /// Publishes only; the cat list arrives through the handler set by SSubscribeOnFosterCatList.
    /// </summary>
    public void Send_HD_FosterCatList()
    {
        MonoSingleton<mqant>.Instance().Publish(SysDefine.Topics.HD_FosterCatList, getUserjson());
    }
    public void SSubscribeOnFosterCatList(mqant.mqantEventHandler onFosterCatList)
    {
        SubscribeOnFosterCatList(onFosterCatList);
    }

    /// <summary>
    /// exFosterStart handles the start reply, and exFosterTouch is subscribed to OnFosterTouch for
    /// later touch events.
    /// </summary>
    public void Send_HD_FosterStart(mqant.mqantEventHandler exFosterStart, mqant.mqantEventHandler exFosterTouch)
    {
        MonoSingleton<mqant>.Instance().Publish(SysDefine.Topics.HD_FosterStart, getUserjson(), exFosterStart);
        SubscribeOnFosterTouch(exFosterTouch);
    }
    /// <summary>
    /// Touch coordinates use the JsonExFireInfo shape; topic is passed by ref and returned as
    /// Publish leaves it.
    /// </summary>
    public string Send_HD_FosterTouch(mqant.mqantEventHandler exFosterTouch, int x, int y)
    {
        JsonExFireInfo touchInfo = new JsonExFireInfo(x, y);
        string touchJson = JsonMapper.ToJson(touchInfo);
        string topic = SysDefine.Topics.HD_FosterTouch;
        MonoSingleton<mqant>.Instance().Publish(ref topic, touchJson, exFosterTouch);
        return topic;
    }
    /// <summary>
    /// Publishes the fixed user body to HD_FosterStop; no subscription is removed here.
    /// </summary>
    public void Send_HD_FosterStop(mqant.mqantEventHandler exFosterStop)
    {
        MonoSingleton<mqant>.Instance().Publish(SysDefine.Topics.HD_FosterStop, getUserjson(), exFosterStop);
    }
    /// <summary>
    /// Like each Subscribe helper here, this subscribes the topic on the client first and then
    /// attaches the handler to it.
    /// </summary>
    private void SubscribeOnRankList(mqant.mqantEventHandler e)
    {
        MonoSingleton<mqant>.Instance().SubscribeTopies(SysDefine.Topics.OnRankList);
        MonoSingleton<mqant>.Instance().AddTopicCallBack(SysDefine.Topics.OnRankList, e);
    }
    private void SubscribeOnFosterCatList(mqant.mqantEventHandler e)
    {
        MonoSingleton<mqant>.Instance().SubscribeTopies(SysDefine.Topics.OnFosterCatList);
        MonoSingleton<mqant>.Instance().AddTopicCallBack(SysDefine.Topics.OnFosterCatList, e);
    }
    private void SubscribeOnFosterStart(mqant.mqantEventHandler e)
    {
        MonoSingleton<mqant>.Instance().SubscribeTopies(SysDefine.Topics.OnFosterStart);
        MonoSingleton<mqant>.Instance().AddTopicCallBack(SysDefine.Topics.OnFosterStart, e);
    }
    private void SubscribeOnFosterTouch(mqant.mqantEventHandler e)
    {
        MonoSingleton<mqant>.Instance().SubscribeTopies(SysDefine.Topics.OnFosterTouch);
        MonoSingleton<mqant>.Instance().AddTopicCallBack(SysDefine.Topics.OnFosterTouch, e);
    }
    private void SubscribeOnLogin(mqant.mqantEventHandler e)
    {
        MonoSingleton<mqant>.Instance().SubscribeTopies(SysDefine.Topics.On_Login);
        MonoSingleton<mqant>.Instance().AddTopicCallBack(SysDefine.Topics.On_Login, e);
    }
    private void SubscribeOnMallGoods(mqant.mqantEventHandler e)
    {
        MonoSingleton<mqant>.Instance().SubscribeTopies(SysDefine.Topics.OnMallGoods);
        MonoSingleton<mqant>.Instance().AddTopicCallBack(SysDefine.Topics.OnMallGoods, e);
    }
    private void SubscribeGetMyPets(mqant.mqantEventHandler e)
    {
        MonoSingleton<mqant>.Instance().SubscribeTopies(SysDefine.Topics.OnGetMyPets);
        MonoSingleton<mqant>.Instance().AddTopicCallBack(SysDefine.Topics.OnGetMyPets, e);
    }
    private void SubscribeOnMatch(mqant.mqantEventHandler e)
    {
        MonoSingleton<mqant>.Instance().SubscribeTopies(SysDefine.Topics.On_Match);
        MonoSingleton<mqant>.Instance().AddTopicCallBack(SysDefine.Topics.On_Match, e);
    }
    /// <summary>
    /// Shared by SendStartMatch, SendStartFriendMatch and SendAgreeFriendMatch;
    /// UnsubFriendMatchTopics undoes the topic subscription.
    /// </summary>
    private void SubscribeOnFight(mqant.mqantEventHandler on_fight)
    {
        MonoSingleton<mqant>.Instance().SubscribeTopies(SysDefine.Topics.On_Fight);
        MonoSingleton<mqant>.Instance().AddTopicCallBack(SysDefine.Topics.On_Fight, on_fight);
    }
    /// <summary>
    /// Used by both SubscribeFightSync and SubscribeBattleTopic, so calling both runs these two
    /// calls twice for OnFightSync.
    /// </summary>
    private void SubscribeOnFightSync(mqant.mqantEventHandler e)
    {
        MonoSingleton<mqant>.Instance().SubscribeTopies(SysDefine.Topics.OnFightSync);
        MonoSingleton<mqant>.Instance().AddTopicCallBack(SysDefine.Topics.OnFightSync, e);
    }
    private void SubscribeOnRound(mqant.mqantEventHandler e)
    {
        MonoSingleton<mqant>.Instance().SubscribeTopies(SysDefine.Topics.On_Round);
        MonoSingleton<mqant>.Instance().AddTopicCallBack(SysDefine.Topics.On_Round, e);
    }
    private void SubscribeOnFire(mqant.mqantEventHandler e)
    {
        MonoSingleton<mqant>.Instance().SubscribeTopies(SysDefine.Topics.On_Fire);
        MonoSingleton<mqant>.Instance().AddTopicCallBack(SysDefine.Topics.On_Fire, e);
    }
    private void SubscribeOnSettle(mqant.mqantEventHandler e)
    {
        MonoSingleton<mqant>.Instance().SubscribeTopies(SysDefine.Topics.On_Settle);
        MonoSingleton<mqant>.Instance().AddTopicCallBack(SysDefine.Topics.On_Settle, e);
    }
    private void SubscribeOnOtherOnline(mqant.mqantEventHandler e)
    {
        MonoSingleton<mqant>.Instance().SubscribeTopies(SysDefine.Topics.OnOtherOnline);
        MonoSingleton<mqant>.Instance().AddTopicCallBack(SysDefine.Topics.OnOtherOnline, e);
    }
    private void SubscribeOtherOffline(mqant.mqantEventHandler e)
    {
        MonoSingleton<mqant>.Instance().SubscribeTopies(SysDefine.Topics.OnOtherOffline);
        MonoSingleton<mqant>.Instance().AddTopicCallBack(SysDefine.Topics.OnOtherOffline, e);

    }
    /// <summary>
    /// Used by both friend-list overloads and Sub_HD_FriendList.
    /// </summary>
    private void SubscribeOnFriendList(mqant.mqantEventHandler e)
    {
        MonoSingleton<mqant>.Instance().SubscribeTopies(SysDefine.Topics.OnFriendList);
        MonoSingleton<mqant>.Instance().AddTopicCallBack(SysDefine.Topics.OnFriendList, e);
    }
    private void SubscribeOnFriendApplyList(mqant.mqantEventHandler e)
    {
        MonoSingleton<mqant>.Instance().SubscribeTopies(SysDefine.Topics.OnFriendApplyList);
        MonoSingleton<mqant>.Instance().AddTopicCallBack(SysDefine.Topics.OnFriendApplyList, e);
    }
    /// <summary>
    /// OnUserInfo carries the user search result requested by Send_HD_SendSearchFriend.
    /// </summary>
    private void SubscribeOnUserInfo(mqant.mqantEventHandler e)
    {
        MonoSingleton<mqant>.Instance().SubscribeTopies(SysDefine.Topics.OnUserInfo);
        MonoSingleton<mqant>.Instance().AddTopicCallBack(SysDefine.Topics.OnUserInfo, e);
    }

}
