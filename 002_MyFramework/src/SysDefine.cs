/*
 * Central constants for the client, grouped into nested static classes: network defaults, resource
 * path prefixes, network topic strings, in-game event names, build scene indices and tuning
 * values. Other code refers to the members, such as SysDefine.Events.LoginSuccess passed to
 * MsgDispatcher.SendLogicMsg and SysDefine.Scenes.MainUI passed to SceneManager.LoadSceneAsync, so
 * changing a value changes every sender and receiver together. The string values are what gets
 * compared, so two members given the same value would be indistinguishable to whoever receives
 * them.
 */
using UnityEngine;

public class SysDefine
{
    /// <summary>
    /// This is an instance field, computed for each new SysDefine. The cast avoids integer
    /// division, so 1080x1920 gives 0.5625 instead of 0.
    /// </summary>
    public float ScreenRatio = (float)Screen.width / Screen.height;

    /// <summary>
    /// These fields are not readonly, so any code can overwrite the defaults at run time.
    /// </summary>
    public static string Network_ip = "203.0.113.10";
    public static int Network_post = 3563;
    public static string Network_userName = "demo_player";

    /// <summary>
    /// Resource path prefixes meant to be joined with a name; the trailing slash belongs to each
    /// value.
    /// </summary>
    public static class Path
    {
        public static readonly string Soldiers = "Soldiers/";
        public static readonly string Chariots = "Chariots/";
        public static readonly string Maps = "Maps/";
        public static readonly string Cards = "UI/Fight/";

        /// <summary>
        /// Uses a backslash separator and no trailing slash, unlike the folder prefixes above.
        /// </summary>
        public static readonly string PrefabsJsonPath = "Configs\\PrefabsConfig";

        /// <summary>
        /// Starts with a slash and includes the file extension, unlike the other entries.
        /// </summary>
        public static readonly string UIExcelPath = "/Resources/Files/Excels/UIPath.xlsx";
    }

    /// <summary>
    /// Topic strings. Most take a Module/Name form, and many features have both an HD_ member and
    /// an On member, e.g. HD_FosterStart and OnFosterStart.
    /// </summary>
    public static class Topics
    {
        /// <summary>
        /// CountDown, OnFightInit and OnChariotPickUpMan have no module segment before the name.
        /// </summary>
        public static readonly string CountDown = "OnCountDown";

        public static readonly string OnFightInit = "OnFightInit";

        public static readonly string MoveandCatch = "FightSys/MoveAndGetOn";

        public static readonly string BoomandLand = "FightSys/BoomAndLand";

        public static readonly string Fighting = "FightSys/Fighting";

        public static readonly string EnergyUp = "FightSys/EnergyUp";

        public static readonly string SoldierUp = "FightSys/SoldierUp";

        public static readonly string OnChariotPickUpMan = "OnChariotPickUpMan";

        public static readonly string HD_AimDirection = "FightSys/HD_AdjustDirection";

        /// <summary>
        /// Unlike its neighbours, this topic has an extra "/01" segment, so it has to be used
        /// exactly as written.
        /// </summary>
        public static readonly string HD_StartFight = "FightSys/HD_StartFight/01";

        public static readonly string HD_JoinTable = "FightSys/HD_JoinTable";

        public static readonly string HD_Login = "Login/HD_Login";

        public static readonly string HD_LoginById = "Login/HD_Login_Ice";

        public static readonly string HD_Match = "Catdomino/HD_Match";

        public static readonly string HD_Fire = "Catdomino/HD_Fire";

        public static readonly string HD_ExitRoom = "Catdomino/HD_ExitRoom";

        public static readonly string HD_CancelMatch = "Catdomino/HD_CancelMatch";

        public static readonly string HD_AgreeMatch = "Catdomino/HD_AgreeMatch";

        public static readonly string HD_PetSetFight = "Catdomino/HD_PetSetFight";

        public static readonly string HD_PetLvUpCoinSet = "Catdomino/HD_PetLvUpCoinSet";

        public static readonly string HD_PetLvUp = "Catdomino/HD_PetLvUp";

        public static readonly string HD_UserSearch = "Catdomino/HD_UserSearch";

        public static readonly string HD_Profile = "Catdomino/HD_Profile";

        public static readonly string HD_MallGoods = "Catdomino/HD_MallGoods";

        public static readonly string HD_Buy = "Catdomino/HD_Buy";
        
        public static readonly string HD_FireResult = "Catdomino/HD_FireResult";

        public static readonly string HD_FriendApplyList = "Catdomino/HD_FriendApplyList";
        public static readonly string HD_FriendAgree = "Catdomino/HD_FriendAgree";
        public static readonly string HD_FriendList = "Catdomino/HD_FriendList";
        public static readonly string HD_FriendAdd = "Catdomino/HD_FriendAdd";

        public static readonly string HD_MatchFriend = "Catdomino/HD_MatchFriend";
        public static readonly string HD_AgreeMatchFriend = "Catdomino/HD_AgreeMatchFriend";
        public static readonly string HD_RankList = "Catdomino/HD_RankList";

        public static readonly string HD_ADReward = "Catdomino/HD_ADReward";
        public static readonly string HD_FosterCatList = "Catdomino/HD_FosterCatList";
        public static readonly string HD_FosterStart = "Catdomino/HD_FosterStart";
        public static readonly string HD_FosterTouch = "Catdomino/HD_FosterTouch";
        public static readonly string HD_FosterStop = "Catdomino/HD_FosterStop";

        public static readonly string OnRankList = "Catdomino/OnRankList";

        public static readonly string On_Login = "Catdomino/OnLogin";

        public static readonly string On_Match = "Catdomino/OnMatch";

        public static readonly string On_Fight = "Catdomino/OnFight";

        public static readonly string OnFightSync = "Catdomino/OnFightSync";

        public static readonly string On_Fire = "Catdomino/OnFire";

        public static readonly string On_Settle = "Catdomino/OnSettle";

        public static readonly string On_Round = "Catdomino/OnRound";

        public static readonly string OnGetMyPets = "Catdomino/OnGetMyPets";

        public static readonly string OnPetLvUpCoinSet = "Catdomino/OnPetLvUpCoinSet";

        public static readonly string OnMallGoods = "Catdomino/OnMallGoods";

        public static readonly string OnFriendApplyList = "Catdomino/OnFriendApplyList";

        public static readonly string OnFriendList = "Catdomino/OnFriendList";

        public static readonly string OnOtherOnline = "Catdomino/OnOtherOnline";

        public static readonly string OnOtherOffline = "Catdomino/OnOtherOffline";

        public static readonly string OnUserInfo = "Catdomino/OnUserInfo";

        public static readonly string OnMatchFriend = "Catdomino/OnMatchFriend";

        public static readonly string OnNotAgreeMatch = "Catdomino/OnNotAgreeMatch";

        public static readonly string OnFosterCatList = "Catdomino/OnFosterCatList";

        public static readonly string OnFosterStart = "Catdomino/OnFosterStart";

        public static readonly string OnFosterTouch = "Catdomino/OnFosterTouch";
    }

    /// <summary>
    /// Names of local messages. IceSDKmain and Login send LoginSuccess, LoginFailure, PaySuccess,
    /// LostOrder and SendLoginInfo through MsgDispatcher.SendLogicMsg.
    /// </summary>
    public static class Events
    {
        public static readonly string LoginSuccess = "LoginSuccess";
        public static readonly string LoginFailure = "LoginFailure";

        public static readonly string ScenesLoading = "ScenesLoading";
        public static readonly string FightLoadingFinish = "FightLoadingFinish";

        public static readonly string SendLoginInfo = "SendLoginInfo";

        public static readonly string SendJoinRoomInfo = "SendJoinRoomInfo";

        public static readonly string ChangeSceneEntrance = "ChangeSceneEntrance";

        public static readonly string AnalyzeInitFightData = "AnalyzeInitFightData";

        public static readonly string InitFightData = "InitFightData";

        public static readonly string StartLoadMainUIScene = "StartLoadMainUIScene";
        public static readonly string FightStateManager = "FightStateManager";
        public static readonly string StartAimming = "StartAimming";
        public static readonly string StopAimming = "StopAimming";
        public static readonly string TellWhichCarIsMine = "TellWhichCarIsMine";
        public static readonly string StopCountDown = "StopCountDown";
        public static readonly string PaySuccess = "PaySuccess";
        public static readonly string LostOrder = "LostOrder";
        public static readonly string Bgm = "Bgm";
        public static readonly string ReLogin = "ReLogin";
        public static readonly string Refresh = "Refresh";
        public static readonly string MapInit = "MapInit";


        /// <summary>
        /// const members are compile-time constants that can serve as switch case labels and are
        /// copied into calling code when it compiles. The static readonly members can't be case
        /// labels.
        /// </summary>
        public const string Btn_AddGold = "Btn_AddGold";
        public const string Btn_AddJewel = "Btn_AddJewwl";
        /// <summary>
        /// The BUI_ and LOAD_ prefixes are not in the string values, e.g. BUI_OpenResetPanel is
        /// "OpenResetPanel".
        /// </summary>
        public static readonly string BUI_OpenResetPanel = "OpenResetPanel";
        public static readonly string BUI_CloseResetPanel = "CloseResetPanel";
        public static readonly string LOAD_Loading = "Loading";

        public static readonly string MarketPetChange = "MarketPetChange";
        public static readonly string MarketGoldChange = "MarketGoldChange";
        public static readonly string BackIgnore = "BackIgnore";
        public static readonly string PetReflash = "PetReflash";

        public const string GoldCountChange = "ColdCountChange";
        public const string JewelChange = "JewelChange";
        public const string ExperienceChange = "ExperienceChange";
        public const string LevelChange = "LevelChange";
        public const string NickNameChange = "NickNameChange";
        public const string LVChange = "LVChange";

        public static readonly string ResetFriendPanel = "ResetFriendPanel";
        public static readonly string ChangeFriendState = "ChangeFriendState";
        public static readonly string ResetRequestPanel = "ResetRequestPanel";

        public static readonly string ResetRankPanel = "ResetRankPanel";

        public const string NoticBtnClick = "NoticBtnClick";
        public const string ShowNoticBtn = "ShowNoticBtn";

        /// <summary>
        /// Same name as the AppData.FosterCatList class, but this member is only the event string.
        /// </summary>
        public static readonly string FosterCatList = "FosterCatList";

        public static readonly string BtmBtnEvent = "BtmBtnEvent";
    }

    /// <summary>
    /// Build indices passed to SceneManager.LoadSceneAsync, so they must match the scene order in
    /// the build settings.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// No initializer, so MainUI is 0, the first scene in the build list.
        /// </summary>
        public static readonly int MainUI;

        public static readonly int LoadingScene = 1;
        public static readonly int BattleHold = 2;
        public static readonly int FightHold = 3;
        public static readonly int FightSub = 4;
    }

    /// <summary>
    /// Tuning values are static readonly, so they are fixed once the type is initialised.
    /// </summary>
    public static class Value
    {
        public static readonly float Y_Value = 0f;
        public static readonly float DistanceToJumpDown = 1f;
        public static readonly float CatchUp_SmoothTime = 1.2f;
        public static readonly float Aspect_Ratio = 1.2f;
        public static readonly float Card_Margin = 20f;
        public static readonly float Card_TurnToFullSizeDistance = 5f;
        public static readonly float Card_EnlargeSpeed = 0.7f;
        /// <summary>
        /// Vector3 is a struct, so its components can't be assigned through this readonly field;
        /// change a copy instead.
        /// </summary>
        public static readonly Vector3 Card_DeviationValue = new Vector3(2f, 2f, 0);

        /// <summary>
        /// Mall ids are kept as strings, matching the string mall_id of AppData.ObjGoods.
        /// </summary>
        public static readonly string MallGoldID = "10000";
        public static readonly string MallPetID = "10001";

        public static readonly bool LogLock = true;
    }
}
