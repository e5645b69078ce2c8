/*
 * Holds the client's session state in one Unity singleton that persists across scenes. It stores
 * login credentials and profile, a server host and port, skill configuration, and the latest data
 * of each kind for pets, fostering, matching, ranking, mall and friends. The nested classes are
 * plain shapes with public members and implicit parameterless constructors, so code elsewhere can
 * build them and assign each member by name. Their member names mix snake_case and PascalCase.
 * Each top-level field holds one object of its kind and stays null until something assigns it;
 * nothing here fetches or validates data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Access goes through AppData.Instance() from MonoSingleton. Awake keeps the object alive through
/// scene loads, so the cached data survives the switch between the login, main UI and battle
/// scenes.
/// </summary>
public class AppData : MyFramework.MonoSingleton<AppData>
{
    public OnLoginCallback mprofile;
    public MyPetsList myPetsList;
    public MyPetsListMarket myPetsListMarket;
    public FosterCatList fosterCatList;
    public OnMatchFriend onMatchFriend;
    public OnRankList onRanList;
    public MallGoods mallGoods;
    /// <summary>
    /// maketGold and maketPets reuse the MallGoods shape as two listings kept apart from mallGoods.
    /// </summary>
    public MallGoods maketGold;
    public MallGoods maketPets;
    public FrinedList frientList;
    public FrinedApplyList friendApplyList;

    public string Username { get; set; }
    public string Password { get; set; }
    /// <summary>
    /// bFirst is an int, not a bool, as is OnLoginCallback.is_first.
    /// </summary>
    public int bFirst { get; set; }
    public string NickName { get; set; }
    public string UserTitle { get; set; }
    /// <summary>
    /// gsIP and gsPost form a host and port pair. They are separate from the static defaults in
    /// SysDefine, and nothing here copies one into the other.
    /// </summary>
    public string gsIP { get; set; }        
    public int gsPost { get; set; }
    public string MedalLevel { get; set; }
    public bool MainView { get; set; }
    public List<Skill> skillsConfig { get; set; }
    
    public string IEC_SDK_ID { get; set; }
    public UserInfo sdkUser { get; set; }

    private void Awake()
    {
        // Without this, the next scene load would destroy the singleton and lose every cached
        // object.
        DontDestroyOnLoad(this.gameObject);
    }

    public class Skill
    {
        public string sid { get; set; }
        public string sname { get; set; }
        /// <summary>
        /// time is kept as a string, not a number, and element is an array of strings.
        /// </summary>
        public string time { get; set; }
        public string[] element { get; set; }
    }
    /// <summary>
    /// Player record type nested in AppData. It is not the UserInfo type that IceSDKmain's login
    /// callback receives, which exposes userId in lower case.
    /// </summary>
    public class UserInfo
    {
        public string IceId { get; set; }
        public string UserId { get; set; }
        public int Lv { get; set; }
        public int Exp { get; set; }
        public string Nickname { get; set; }
        public int IsOnline { get; set; }
        public string PetId { get; set; }
        public string PetName { get; set; }
        public int PetLv { get; set; }
    }
    public class OnLoginCallback
    {
        public int is_first { get; set; }
        public profile profile { get; set; }
    }

    public class profile
    {
        public string User_Id { get; set; }
        public string Name { get; set; }
        public int Rank { get; set; }
        public int Lv { get; set; }
        public int Coin { get; set; }
        public int Exp { get; set; }
        public int AfterExp { get; set; }
    }

    /// <summary>
    /// Board data: integer grid extents Max_X and Max_Y, double layout values Size, Offer and
    /// TopMargin, an array of nodes plus one separate nodeNext, and the integer counters collect,
    /// next_time, left and CoinMax.
    /// </summary>
    public class FosterCatList
    {
        public int collect { get; set; }
        public int next_time { get; set; }
        public int left { get; set; }
        public int Max_X { get; set; }
        public int Max_Y { get; set; }
        public double Size { get; set; }
        public double Offer { get; set; }
        public int CoinMax { get; set; }
        public double TopMargin { get; set; }
        public FosterNodes[] nodes { get; set; }
        public FosterNodes nodeNext { get; set; }
    }

    public class FosterNodes
    {
        public int Pos_X { get; set; }
        public int Pos_Y { get; set; }
        public int Type { get; set; }
        /// <summary>
        /// Direction_X and Direction_Y are ints, so a direction is stored as whole-number
        /// components rather than as an angle.
        /// </summary>
        public int Direction_X { get; set; }
        public int Direction_Y { get; set; }
    }

    public class FosterTouch
    {
        public int turn { get; set; }
        public int total { get; set; }
        public int left { get; set; }
        /// <summary>
        /// is_end is an int flag, not a bool.
        /// </summary>
        public int is_end { get; set; }
    }

    //PetList
    public class MyPetsListMarket
    {
        /// <summary>
        /// This is the same shape as MyPetsList, but PetInfoMarket lacks Damage_Max and Hp_Max.
        /// </summary>
        public PetInfoMarket[] MyPets { get; set; }

        public string FightPetId { get; set; }
    }

    public class PetInfoMarket
    {
        public string Name { get; set; }
        public int Damage { get; set; }
        public int Hp { get; set; }
        public int Lv { get; set; }
        public string Pet_Id { get; set; }
        public int UpCoin { get; set; }
    }
    public class MyPetsList
    {
        public PetInfo[] MyPets { get; set; }

        /// <summary>
        /// FightPetId is a string, like each PetInfo.Pet_Id.
        /// </summary>
        public string FightPetId { get; set; }
    }

    public class PetInfo
    {
        public string Name { get; set; }
        public int Damage_Max { get; set; }
        public int Hp_Max { get; set; }
        public int Damage { get; set; }
        public int Hp { get; set; }
        public int Lv { get; set; }
        public string Pet_Id { get; set; }
        public int UpCoin { get; set; }
    }

    //Match
    public class OnMatchFriend
    {
        public string User_Id { get; set; }
        public string Name { get; set; }
        public int agreeTimeOut { get; set; }
    }

    /// <summary>
    /// Envelope shape: code is a string, not a number, and obj holds the friend array. The same
    /// code-plus-obj pattern repeats in OnRankList, MallGoods and FrinedApplyList.
    /// </summary>
    public class FrinedList
    {
        public string code { get; set; }
        public FriendObjs obj { get; set; }
    }
    //OnRankList
    public class OnRankList
    {
        public string code { get; set; }
        public string msg { get; set; }
        public RankList obj { get; set; }
    }
    public class RankList
    {
        /// <summary>
        /// ranklist and ObjGoods.goods are public fields, not properties, unlike the rest of these
        /// shapes.
        /// </summary>
        public RankDetail[] ranklist;
    }
    public class RankDetail
    {
        public int rank_index { get; set; }
        public string user_id { get; set; }
        /// <summary>
        /// score is a string while rank_index and Lv are ints, so numeric comparison of scores
        /// needs parsing first.
        /// </summary>
        public string score { get; set; }
        public string nick_name { get; set; }
        public string headportrait_url { get; set; }

        /// <summary>
        /// Lv and Nickname are separate members from nick_name. Nothing here copies one name field
        /// into the other.
        /// </summary>
        public int Lv { get; set; }
        public string Nickname { get; set; }
    }


    public class MallGoods
    {
        public string code { get; set; }
        public ObjGoods obj { get; set; }
    }
    public class ObjGoods
    {
        public GoodInfo[] goods;
        public string mall_id { get; set; }
    }
    public class GoodInfo
    {
        public string id { get; set; }
        public string desc { get; set; }
        public string name { get; set; }
        public string icon { get; set; }
        /// <summary>
        /// price is a double, discount an int and ispay an int flag.
        /// </summary>
        public double price { get; set; }
        public int discount { get; set; }
        public int ispay { get; set; }
    }
    public class FriendObjs
    {
        public FriendDetail[] result { get; set; }
    }
    public class FriendDetail
    {
        public string FriendHeadPortraitUrl { get; set; }
        public string FriendId { get; set; }
        public string FriendName { get; set; }

        /// <summary>
        /// From UserId onward, FriendDetail repeats the member set of UserInfo beside the three
        /// Friend-prefixed members.
        /// </summary>
        public string UserId { get; set; }
        public int Lv { get; set; }
        public int Exp { get; set; }
        public string Nickname { get; set; }
        public int IsOnline { get; set; }
        public string PetId { get; set; }
        public string PetName { get; set; }
        public int PetLv { get; set; }
    }

    public class FrinedApplyList
    {
        public string code { get; set; }
        public FriendApplyObjs obj { get; set; }
    }

    public class FriendApplyObjs
    {
        public FriendApplyDetail[] result { get; set; }
    }

    public class FriendApplyDetail
    {
        public string Guid { get; set; }
        public string Username { get; set; }
        public string AvatorUrl { get; set; }
        public string Nickname { get; set; }
        public int Lv { get; set; }
    }

    /// <summary>
    /// FriendOnLine and FriendOffLine each carry only a User_Id, and no field of AppData holds
    /// either.
    /// </summary>
    public class FriendOnLine
    {
        public string User_Id { get; set; }
    }

    public class FriendOffLine
    {
        public string User_Id { get; set; }
    }
}
