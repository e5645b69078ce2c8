using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using GameServerStub;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using uPLibrary.Networking.M2Mqtt;
using Xunit;

/// <summary>
/// The main screens' jobs after login, as the player clicks them, against the game server stand-in.
/// </summary>
public class MainScreenTests
{
    const string Notice = "PushPanel/noticUI/notic_2 ";
    const string Gold = "Canvas/MainPanelFixed/goldText ";
    const string Shop = "Canvas/AGroupView/group/";
    const string Pets = "Canvas/BGroupView/rect/ListRect/";
    const string Board = "Canvas/DGroupView/";
    const string Rows = "Canvas/EGroupView/friendListGroup/rect/ListRect/";
    const string Requests = "Canvas/EGroupView/requestListGroup/rect/m_Content/";

    /// <summary>Another player: an MQTT client of its own that logs in and keeps what it is sent.</summary>
    sealed class Peer : IDisposable
    {
        readonly MqttClient client = new MqttClient(IPAddress.Loopback, AppData.Instance().gsPost, false, null);
        public readonly ConcurrentQueue<string> Got = new ConcurrentQueue<string>();

        public Peer(string userId, string nickname = null)
        {
            client.MqttMsgPublishReceived += (s, e) => Got.Enqueue(e.Topic + " " + Encoding.UTF8.GetString(e.Message));
            client.Connect("peer-" + userId);
            client.Subscribe(new[] { "Catdomino/#" }, new byte[] { 2 });
            Send("Login/HD_Login", "{\"userName\":\"" + userId + "\",\"passWord\":\"pw\"}");
            if (nickname != null) Send("Catdomino/HD_Profile", "{\"nickname\":\"" + nickname + "\"}");
        }

        public void Send(string request, string json) => client.Publish(request + "/" + Guid.NewGuid(), Encoding.UTF8.GetBytes(json), 2, false);

        public void Dispose() => client.Disconnect();
    }


    static T Locked<T>(GameRun game, Func<T> read)
    {
        lock (game.Server.Sync) return read();
    }

    static bool Shows(GameRun game, params string[] lines)
    {
        HashSet<string> screen = new HashSet<string>(game.Show().Split('\n').Select(l => l.TrimEnd('\r')));
        return lines.All(screen.Contains);
    }

    [Fact]
    public void TheShopSellsAPetForCoinsAndShowsTheServersRefusal()
    {
        using (GameRun game = new GameRun())
        {
            game.Login();
            game.Run("click Canvas/UIBtmButtonGroup/Button_A");
            Assert.True(Shows(game, "Canvas/AGroupView/Cost6Button/Text \"¥ 6\"", Shop + "Snow/BuyBtn/Text \"1000\"", Shop + "Orange/BuyBtn/Text \"已购买\""));
            game.Run("click " + Shop + "Snow/BuyBtn");
            Assert.True(game.Until(() => Shows(game, Notice + "\"确认购买Snow\""), 3));
            game.Run("click PushPanel/noticUI/Button1");
            Assert.True(game.Until(() => Shows(game, Gold + "\"500\"", Shop + "Snow/BuyBtn/Text \"已购买\""), 5));
            game.Run("click " + Shop + "Shadow/BuyBtn");
            game.Run("click PushPanel/noticUI/Button1");
            Assert.True(game.Until(() => Shows(game, Notice + "\"金币不足\""), 5));
            Assert.Equal(500, Locked(game, () => game.Me.Coin));
            game.Run("click PushPanel/noticUI/Button1");
            game.Run("click Canvas/AGroupView/Cost6Button");
            Assert.True(game.Until(() => Shows(game, Notice + "\"该版本尚未开放支付功能\""), 3));
        }
    }

    [Fact]
    public void TheTwoMallsAreKeptApartByMallId()
    {
        using (GameRun game = new GameRun())
        {
            game.Login();
            Assert.True(game.Until(() => AppData.Instance().maketGold != null && AppData.Instance().maketPets != null, 5));
            Assert.Equal(GameServer.MallGold, AppData.Instance().maketGold.obj.mall_id);
            Assert.Equal(GameServer.MallPets, AppData.Instance().maketPets.obj.mall_id);
            // The shop lists the pet mall only; the gold mall gives the coin button its price.
            Transform group = UnityEngine.Object.FindObjectOfType<AGroupView>().transform.Find("group");
            Assert.Equal(new[] { "Shadow", "Snow", "Orange" }, Enumerable.Range(0, group.childCount).Select(i => group.GetChild(i).name));
            Assert.True(Shows(game, "Canvas/AGroupView/Cost6Button/Text \"¥ 6\""));
        }
    }

    [Fact]
    public void PetCardsLevelUpForCoinsAndSetTheFightingPet()
    {
        using (GameRun game = new GameRun())
        {
            game.Login();
            game.Run("click Canvas/UIBtmButtonGroup/Button_B");
            Assert.True(Shows(game, Pets + "Orange/lv \"LV: 1\"", Pets + "Orange/mname \"Orange\"", Pets + "Orange/sliderHp = 0.2",
                Pets + "Orange/sliderAtt = 0.2", Pets + "Orange/upCoin \"升级消耗:100鱼干\"", Pets + "Orange/btnFight/Text \"已出战\""));
            game.Run("click " + Pets + "Orange/btnUpLV");
            Assert.True(game.Until(() => Shows(game, Pets + "Orange/lv \"LV: 2\"", Pets + "Orange/sliderHp = 0.24",
                Pets + "Orange/upCoin \"升级消耗:200鱼干\"", Gold + "\"1400\""), 5));
            game.Run("click " + Shop + "Snow/BuyBtn");
            game.Run("click PushPanel/noticUI/Button1");
            Assert.True(game.Until(() => Shows(game, Pets + "Snow/lv \"LV: 1\""), 5));
            game.Run("click " + Pets + "Snow/btnFight");
            Assert.True(game.Until(() => Shows(game, Pets + "Snow/btnFight/Text \"已出战\""), 5));
            Assert.False(Shows(game, Pets + "Orange/btnFight/Text \"已出战\""));
            Assert.Equal("2", Locked(game, () => game.Me.FightPetId));
        }
    }

    [Fact]
    public void AHarvestLightsCatsPaysCoinsAndStops()
    {
        using (GameRun game = new GameRun())
        {
            game.Login();
            game.Run("click Canvas/UIBtmButtonGroup/Button_D");
            DGroupView view = UnityEngine.Object.FindObjectOfType<DGroupView>();
            Assert.True(game.Until(() => view.catsGrid.childCount > 0, 5));
            game.Run("click " + Board + "btn_Pick");
            Assert.True(game.Until(() => Shows(game, Board + "btn_Pick/Text \"结束收获\"", Board + "go_shengYu/ShenYuCishu \"10\""), 5));
            Node cat = Locked(game, () => game.Me.Foster.Nodes[0]);
            game.Run("click " + Board + "catsGrid/" + cat.Pos_X + "," + cat.Pos_Y);
            Assert.True(game.Until(() => Locked(game, () => game.Me.Foster.Turn) == 1, 5));
            int total = Locked(game, () => game.Me.Foster.Total);
            Assert.True(total > 0);
            Assert.True(game.Until(() => Shows(game, Board + "go_shengYu/ShenYuCishu \"9\"", Board + "go_baoChou/BaoChou \"" + total + "\"",
                Gold + "\"" + (1500 + total) + "\"", Board + "catsGrid/fabCoin(Clone)"), 5));
            Assert.True(game.Until(() => view.lastNode != null && view.catState == DGroupView.CatsState.moveend, 30));
            game.Run("click " + Board + "btn_Pick");
            Assert.True(game.Until(() => Shows(game, Board + "btn_Pick/Text \"点击收获\"") && App.Instance().yanChengState == YangChengState.FuMoFinish, 5));
            Assert.False(Locked(game, () => game.Me.Foster.Running));
        }
    }

    static Node Cat(int x, int y, int type, int dx, int dy) => new Node { Pos_X = x, Pos_Y = y, Type = type, Direction_X = dx, Direction_Y = dy };

    [Fact]
    public void TheFosterChainTurnsEachCatAndStepsOnUntilNoCatIsNext()
    {
        using (GameRun game = new GameRun())
        {
            game.Login();
            // (0,0) turns to the right onto (1,0), which turns about and jumps two cells over (2,0)
            // to (3,0), which turns upwards off the board: three cats, (2,0) untouched.
            Foster board = new Foster { Left = 5, Nodes = { Cat(0, 0, 1, 0, -1), Cat(1, 0, 3, -1, 0), Cat(2, 0, 0, 1, 0), Cat(3, 0, 2, 0, -1) }, NodeNext = Cat(5, 6, -1, 0, 1) };
            lock (game.Server.Sync) game.Me.Foster = board;
            mqantData.Instance().Send_HD_FosterCatList();
            DGroupView view = UnityEngine.Object.FindObjectOfType<DGroupView>();
            Assert.True(game.Until(() => view.catsGrid.childCount == 4, 5));
            game.Run("click " + Board + "btn_Pick");
            Assert.True(game.Until(() => App.Instance().yanChengState == YangChengState.FuMo, 5));
            game.Run("click " + Board + "catsGrid/0,0");
            Assert.True(game.Until(() => Shows(game, Board + "go_baoChou/BaoChou \"15\""), 5));
            Assert.True(game.Until(() => view.lastNode != null && view.catState == DGroupView.CatsState.moveend, 20));
            Assert.Equal(3, view.lastNode.Node.Pos_X);
            int[][] turned = { new[] { 1, 0 }, new[] { 1, 0 }, new[] { 1, 0 }, new[] { 0, 1 } };
            for (int i = 0; i < 4; i++)
            {
                BattleData.nodes shown = view.catsGrid.Find(i + ",0").GetComponent<NodeBase>().curNode;
                Assert.Equal(turned[i], new[] { shown.Direction_X, shown.Direction_Y });
            }
        }
    }

    [Fact]
    public void TheLastTouchEndsTheHarvestUntilTheTouchesComeBack()
    {
        using (GameRun game = new GameRun())
        {
            game.Login();
            DGroupView view = UnityEngine.Object.FindObjectOfType<DGroupView>();
            Assert.True(game.Until(() => view.catsGrid.childCount > 0, 5));
            Node cat;
            lock (game.Server.Sync)
            {
                game.Me.Foster.Left = 1;
                cat = game.Me.Foster.Nodes[0];
            }
            game.Run("click " + Board + "btn_Pick");
            Assert.True(game.Until(() => App.Instance().yanChengState == YangChengState.FuMo, 5));
            game.Run("click " + Board + "catsGrid/" + cat.Pos_X + "," + cat.Pos_Y);
            Assert.True(game.Until(() => Shows(game, Board + "btn_Pick/Text \"点击收获\"") && App.Instance().yanChengState == YangChengState.FuMoFinish, 30));
            game.Run("click " + Board + "btn_Pick");
            Assert.True(game.Until(() => Shows(game, Notice + "\"收获次数已用完, 请稍后再来\""), 5));
            // The board shows the next cat with its countdown; once its time has passed the touches are back.
            mqantData.Instance().Send_HD_FosterCatList();
            Assert.True(game.Until(() => Shows(game, Board + "catsGrid/exNode"), 5));
            lock (game.Server.Sync) game.Me.Foster.NextTime = 1;
            game.Run("click PushPanel/noticUI/Button1");
            game.Run("click " + Board + "btn_Pick");
            Assert.True(game.Until(() => App.Instance().yanChengState == YangChengState.FuMo, 5));
        }
    }

    [Fact]
    public void TheRankListsThePlayersWithLevelTitleAndMedal()
    {
        using (GameRun game = new GameRun())
        {
            game.Login();
            game.Run("click Canvas/UIBtmButtonGroup/Button_E");
            Assert.True(game.Until(() => Shows(game, Rows + "Luna/rank \"1\"", Rows + "Luna/lv \"LV:8\"", Rows + "Luna/title \"" + catHelper.getTitle(8) + "\"",
                Rows + "Luna/img", Rows + "Mimi/rank \"2\"", Rows + "Coco/rank \"3\"", Rows + "Coco/img", Rows + "Tom/rank \"4\""), 5));
            Assert.False(Shows(game, Rows + "Tom/img"));
        }
    }

    [Fact]
    public void FriendsShowTheirOnlineStateAndFriendlyMatchInvitesGoBothWays()
    {
        using (GameRun game = new GameRun())
        {
            game.Login();
            string me = AppData.Instance().IEC_SDK_ID, offline = Rows + "Mimi/btn_askFright/Text \"离线\"";
            game.Run("click Canvas/UIBtmButtonGroup/Button_E");
            game.Run("click Canvas/EGroupView/btn_friend");
            Assert.True(Shows(game, Rows + "Mimi/lv \"LV:5\"", Rows + "Mimi/exp \"300\"", offline, Rows + "Coco/btn_askFright/Text \"离线\""));
            using (Peer mimi = new Peer("u1001"))
            {
                Assert.True(game.Until(() => Shows(game, Rows + "Mimi/lv \"LV:5\"") && !Shows(game, offline), 5));
                game.Run("click " + Rows + "Mimi/btn_askFright");
                Assert.True(game.Until(() => mimi.Got.Any(m => m.StartsWith("Catdomino/OnMatchFriend ") && m.Contains(me)), 5));
            }
            Assert.True(game.Until(() => Shows(game, offline), 5));
            using (Peer mimi = new Peer("u1001"))
            {
                Assert.True(game.Until(() => !Shows(game, offline), 5));
                mimi.Send("Catdomino/HD_MatchFriend", "{\"User_Id\":\"" + me + "\"}");
                Assert.True(game.Until(() => Shows(game, Notice + "\"Mimi的友谊赛请求\""), 5));
                game.Run("click PushPanel/noticUI/Button1");
                Assert.True(game.Until(() => Locked(game, () => !game.Server.Invites.Any(i => i.From == "u1001")), 5));
            }
        }
    }

    [Fact]
    public void SearchAddsAFriendRequestAndRequestsAreAcceptedOrRefused()
    {
        using (GameRun game = new GameRun())
        {
            game.Login();
            string me = AppData.Instance().IEC_SDK_ID;
            game.Run("click Canvas/UIBtmButtonGroup/Button_E");
            game.Run("click Canvas/EGroupView/btn_search");
            game.Run("type Canvas/EGroupView/addFriendGroup/playerid u1003");
            game.Run("click Canvas/EGroupView/addFriendGroup/searchBtn");
            Assert.True(game.Until(() => Shows(game, "Canvas/EGroupView/addFriendGroup/grid/Luna/mname \"Luna\"", "Canvas/EGroupView/addFriendGroup/grid/Luna/lv \"8\""), 5));
            game.Run("click Canvas/EGroupView/addFriendGroup/grid/Luna/btnAdd");
            Assert.True(game.Until(() => Locked(game, () => game.Server.Requests.Any(r => r.From == me && r.To == "u1003")), 5));
            game.Run("type Canvas/EGroupView/addFriendGroup/playerid nobody");
            game.Run("click Canvas/EGroupView/addFriendGroup/searchBtn");
            Assert.True(game.Until(() => Shows(game, Notice + "\"没有找到该用户\""), 5));
            game.Run("click PushPanel/noticUI/Button1");

            game.Run("click Canvas/EGroupView/btn_request");
            Assert.True(Shows(game, Requests + "u1003/pname \"Luna\""));
            game.Run("click " + Requests + "u1003/btn_Cancle");
            Assert.True(game.Until(() => !game.Show().Contains(Requests + "u1003"), 5));
            Assert.DoesNotContain("u1003", Locked(game, () => game.Me.Friends.ToList()));
            using (Peer neko = new Peer("neko", "Neko"))
            {
                neko.Send("Catdomino/HD_FriendAdd", "{\"object_id\":\"" + me + "\"}");
                Assert.True(game.Until(() => Shows(game, Requests + "neko/pname \"Neko\""), 5));
                game.Run("click " + Requests + "neko/btn_OK");
                Assert.True(game.Until(() => !game.Show().Contains(Requests + "neko"), 5));
                game.Run("click Canvas/EGroupView/btn_friend");
                Assert.True(game.Until(() => Shows(game, Rows + "Neko/lv \"LV:1\""), 5));
                Assert.Contains(me, Locked(game, () => game.Server.Users["neko"].Friends.ToList()));
            }
        }
    }

    [Fact]
    public void TheMainSceneLoadedAgainShowsTheRankItHas()
    {
        using (GameRun game = new GameRun())
        {
            game.Login();
            Assert.True(game.Until(() => AppData.Instance().onRanList != null && AppData.Instance().frientList != null, 5));
            // As after a battle: the views wake with the lists already there.
            SceneManager.LoadScene(SysDefine.Scenes.MainUI);
            Assert.True(game.Until(() => Shows(game, Rows + "Luna/rank \"1\""), 5));
            Assert.DoesNotContain("btn_askFright", game.Show());
        }
    }

    [Fact]
    public void SettingsToggleSoundAndMusicKeepThemAndCloseAgain()
    {
        using (GameRun game = new GameRun())
        {
            game.Login();
            game.Run("click Canvas/MainPanelFixed/Btn_Site");
            Assert.True(game.Until(() => Shows(game, "PushPanel/site"), 3));
            game.Run("wait 0.1");
            Site site = UnityEngine.Object.FindObjectOfType<Site>();
            Image sound = site.transform.Find("Sound").GetComponent<Image>(), music = site.transform.Find("Music").GetComponent<Image>();
            AudioSource player = MusicManager.Instance().gameObject.GetComponents<AudioSource>()[0];
            MusicManager.Instance().PlayMusic(UnityEngine.Object.FindObjectOfType<CUI>().time, true, true);
            Assert.True(player.isPlaying);
            Assert.Equal(new[] { "img2", "img2" }, new[] { sound.sprite.name, music.sprite.name });

            game.Run("click PushPanel/site/music");
            Assert.False(player.isPlaying);
            game.Run("click PushPanel/site/sound");
            Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("Music") });
            Assert.Equal(new[] { "img1", "img1" }, new[] { sound.sprite.name, music.sprite.name });
            game.Run("click PushPanel/site/music");
            Assert.Equal(0, PlayerPrefs.GetInt("Music"));
            Assert.Equal("img2", music.sprite.name);
            MusicManager.Instance().PlayMusic(UnityEngine.Object.FindObjectOfType<CUI>().time, true, true);
            Assert.True(player.isPlaying);

            game.Run("click PushPanel/site/Close");
            Assert.False(site.gameObject.activeSelf);
        }
    }
}
