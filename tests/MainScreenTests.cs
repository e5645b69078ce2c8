/*
 * Plays the main screens after login as the player does: the shop and malls, pet cards, the foster
 * harvest, the rank, friends and invites, settings, saved user and language files, and the UI
 * manager's panels, windows and widgets. Every test starts its own GameRun, so the engine,
 * singletons and server are new each time. The screen is read through Show, whose lines are a path
 * followed by a quoted text or a value, and polled with Until. Server state is read or changed
 * only under its Sync lock, through Locked or a lock block. Peer adds a second player as an MQTT
 * client on the same server.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using GameServerStub;
using MyFramework;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using uPLibrary.Networking.M2Mqtt;
using Xunit;

/// <summary>
/// The main screens' jobs after login, as the player clicks them, against the game server stand-in.
/// </summary>
public class MainScreenTests
{
    /// <summary>
    /// Notice and Gold end in a space, so adding a quoted text gives one full line of Show, such as
    /// Gold + "\"500\"".
    /// </summary>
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
        /// <summary>
        /// Connects on the loopback to the port in AppData's gsPost, the same server the game uses;
        /// AppData must have loaded it, so a Peer is made only after login.
        /// </summary>
        readonly MqttClient client = new MqttClient(IPAddress.Loopback, AppData.Instance().gsPost, false, null);
        public readonly ConcurrentQueue<string> Got = new ConcurrentQueue<string>();

        public Peer(string userId, string nickname = null)
        {
            // Keeps each received message as its topic, a space, then its UTF-8 payload, so tests
            // can match on the topic prefix.
            client.MqttMsgPublishReceived += (s, e) => Got.Enqueue(e.Topic + " " + Encoding.UTF8.GetString(e.Message));
            client.Connect("peer-" + userId);
            // Listens to every Catdomino topic at QoS 2.
            client.Subscribe(new[] { "Catdomino/#" }, new byte[] { 2 });
            // Logs in as userId; with a nickname it also sends a profile naming it.
            Send("Login/HD_Login", "{\"userName\":\"" + userId + "\",\"passWord\":\"pw\"}");
            if (nickname != null) Send("Catdomino/HD_Profile", "{\"nickname\":\"" + nickname + "\"}");
        }

        /// <summary>
        /// Every request goes to its topic plus a slash and a fresh GUID, at QoS 2 and not
        /// retained.
        /// </summary>
        public void Send(string request, string json) => client.Publish(request + "/" + Guid.NewGuid(), Encoding.UTF8.GetBytes(json), 2, false);

        public void Dispose() => client.Disconnect();
    }


    static T Locked<T>(GameRun game, Func<T> read)
    {
        // Reads server data under the same lock the server uses, so a read never sees a half-made
        // change.
        lock (game.Server.Sync) return read();
    }

    /// <summary>
    /// Splits the screen into lines, drops a trailing \r and needs every given line to match a
    /// whole line exactly; Gold + "\"500\"" therefore does not match a gold text of 5000.
    /// </summary>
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
            // Before buying: the coin pack shows its price, Snow costs 1000 and Orange is already
            // owned.
            Assert.True(Shows(game, "Canvas/AGroupView/Cost6Button/Text \"¥ 6\"", Shop + "Snow/BuyBtn/Text \"1000\"", Shop + "Orange/BuyBtn/Text \"已购买\""));
            game.Run("click " + Shop + "Snow/BuyBtn");
            Assert.True(game.Until(() => Shows(game, Notice + "\"确认购买Snow\""), 3));
            game.Run("click PushPanel/noticUI/Button1");
            // Buying Snow for 1000 out of the 1500 start coins leaves 500, and its button now
            // shows it as bought.
            Assert.True(game.Until(() => Shows(game, Gold + "\"500\"", Shop + "Snow/BuyBtn/Text \"已购买\""), 5));
            game.Run("click " + Shop + "Shadow/BuyBtn");
            // Shadow is refused with 500 coins, and the server's coins stay unchanged.
            game.Run("click PushPanel/noticUI/Button1");
            Assert.True(game.Until(() => Shows(game, Notice + "\"金币不足\""), 5));
            Assert.Equal(500, Locked(game, () => game.Me.Coin));
            game.Run("click PushPanel/noticUI/Button1");
            // The coin pack button only raises a notice.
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
            // Both mall lists arrive after login; the poll waits up to 5 seconds for each.
            Assert.True(game.Until(() => AppData.Instance().maketGold != null && AppData.Instance().maketPets != null, 5));
            Assert.Equal(GameServer.MallGold, AppData.Instance().maketGold.obj.mall_id);
            Assert.Equal(GameServer.MallPets, AppData.Instance().maketPets.obj.mall_id);
            // The shop lists the pet mall only; the gold mall gives the coin button its price.
            Transform group = UnityEngine.Object.FindObjectOfType<AGroupView>().transform.Find("group");
            // The shop grid lists the three pets of the pet mall, in this order.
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
            // Orange, the start pet, is at level 1 with both sliders at 0.2, an upgrade cost of
            // 100 and the fighting mark.
            Assert.True(Shows(game, Pets + "Orange/lv \"LV: 1\"", Pets + "Orange/mname \"Orange\"", Pets + "Orange/sliderHp = 0.2",
                Pets + "Orange/sliderAtt = 0.2", Pets + "Orange/upCoin \"升级消耗:100鱼干\"", Pets + "Orange/btnFight/Text \"已出战\""));
            game.Run("click " + Pets + "Orange/btnUpLV");
            // One upgrade: level 2, HP slider 0.24, next cost 200, and gold 1500 - 100 = 1400.
            Assert.True(game.Until(() => Shows(game, Pets + "Orange/lv \"LV: 2\"", Pets + "Orange/sliderHp = 0.24",
                Pets + "Orange/upCoin \"升级消耗:200鱼干\"", Gold + "\"1400\""), 5));
            game.Run("click " + Shop + "Snow/BuyBtn");
            game.Run("click PushPanel/noticUI/Button1");
            // Buying Snow adds its card at level 1.
            Assert.True(game.Until(() => Shows(game, Pets + "Snow/lv \"LV: 1\""), 5));
            game.Run("click " + Pets + "Snow/btnFight");
            Assert.True(game.Until(() => Shows(game, Pets + "Snow/btnFight/Text \"已出战\""), 5));
            Assert.False(Shows(game, Pets + "Orange/btnFight/Text \"已出战\""));
            // Only one pet fights: Snow takes the mark from Orange, and the server stores 2 as the
            // fighting pet id.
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
            // The board is filled from the server's foster list once the D tab opens.
            Assert.True(game.Until(() => view.catsGrid.childCount > 0, 5));
            game.Run("click " + Board + "btn_Pick");
            // Starting the harvest changes the button text and shows 10 touches left.
            Assert.True(game.Until(() => Shows(game, Board + "btn_Pick/Text \"结束收获\"", Board + "go_shengYu/ShenYuCishu \"10\""), 5));
            Node cat = Locked(game, () => game.Me.Foster.Nodes[0]);
            // Tiles are named "x,y", so the cat is clicked by its cell on the server's board.
            game.Run("click " + Board + "catsGrid/" + cat.Pos_X + "," + cat.Pos_Y);
            Assert.True(game.Until(() => Locked(game, () => game.Me.Foster.Turn) == 1, 5));
            // The reward is read from the server after the first turn, so the screen checks below
            // use the server's number.
            int total = Locked(game, () => game.Me.Foster.Total);
            Assert.True(total > 0);
            // One touch used leaves 9; the reward label and gold (1500 + total) both follow the
            // server, and a coin effect appears on the board.
            Assert.True(game.Until(() => Shows(game, Board + "go_shengYu/ShenYuCishu \"9\"", Board + "go_baoChou/BaoChou \"" + total + "\"",
                Gold + "\"" + (1500 + total) + "\"", Board + "catsGrid/fabCoin(Clone)"), 5));
            // The chain must come to its end before the harvest is stopped.
            Assert.True(game.Until(() => view.lastNode != null && view.catState == DGroupView.CatsState.moveend, 30));
            game.Run("click " + Board + "btn_Pick");
            // Stopping brings back the start text and the FuMoFinish state, and the server stops
            // running the board.
            Assert.True(game.Until(() => Shows(game, Board + "btn_Pick/Text \"点击收获\"") && App.Instance().yanChengState == YangChengState.FuMoFinish, 5));
            Assert.False(Locked(game, () => game.Me.Foster.Running));
        }
    }

    /// <summary>
    /// Builds a server-side node with both coordinates.
    /// </summary>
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
            // The server's board is replaced under its lock, then the list is requested again so
            // the client shows it.
            lock (game.Server.Sync) game.Me.Foster = board;
            mqantData.Instance().Send_HD_FosterCatList();
            DGroupView view = UnityEngine.Object.FindObjectOfType<DGroupView>();
            // Exactly the four cells of the test's board.
            Assert.True(game.Until(() => view.catsGrid.childCount == 4, 5));
            // Each cat of type 0, 1 or 2 wears the skeleton of its type.
            foreach (Node cat in board.Nodes.Where(n => n.Type < 3))
            {
                // Each type indexes skeletonDataAsset, so type 1 wears the asset at index 1.
                Assert.Same(view.skeletonDataAsset[cat.Type], view.catsGrid.Find(cat.Pos_X + ",0/RotaForm/CatAnimtion/SKAnimtion").GetComponent<SkeletonAnimation>().skeletonDataAsset);
            }
            game.Run("click " + Board + "btn_Pick");
            Assert.True(game.Until(() => App.Instance().yanChengState == YangChengState.FuMo, 5));
            game.Run("click " + Board + "catsGrid/0,0");
            // The first touch must give a reward of 15.
            Assert.True(game.Until(() => Shows(game, Board + "go_baoChou/BaoChou \"15\""), 5));
            Assert.True(game.Until(() => view.lastNode != null && view.catState == DGroupView.CatsState.moveend, 20));
            // The chain ends on (3, 0).
            Assert.Equal(3, view.lastNode.Node.Pos_X);
            // Final directions of cells 0 to 3: the first three face (1, 0) and the last (0, 1).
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
                // One touch left, so the first touch ends the harvest.
                game.Me.Foster.Left = 1;
                cat = game.Me.Foster.Nodes[0];
            }
            game.Run("click " + Board + "btn_Pick");
            Assert.True(game.Until(() => App.Instance().yanChengState == YangChengState.FuMo, 5));
            game.Run("click " + Board + "catsGrid/" + cat.Pos_X + "," + cat.Pos_Y);
            Assert.True(game.Until(() => Shows(game, Board + "btn_Pick/Text \"点击收获\"") && App.Instance().yanChengState == YangChengState.FuMoFinish, 30));
            game.Run("click " + Board + "btn_Pick");
            // Another press with no touches left raises a notice instead of starting.
            Assert.True(game.Until(() => Shows(game, Notice + "\"收获次数已用完, 请稍后再来\""), 5));
            // The board shows the next cat with its countdown; once its time has passed the touches are back.
            mqantData.Instance().Send_HD_FosterCatList();
            // exNode is the next cat shown on the board with its countdown.
            Assert.True(game.Until(() => Shows(game, Board + "catsGrid/exNode"), 5));
            long next;
            lock (game.Server.Sync) next = game.Me.Foster.NextTime;
            // The countdown is NextTime as a time of day at UTC+8: NextTime 0 gives "08:00:00".
            Assert.Equal(DateTimeOffset.FromUnixTimeSeconds(next).ToOffset(TimeSpan.FromHours(8)).ToString("HH:mm:ss"), view.countDown.GetComponent<Text>().text);
            // A NextTime of 1 is long past, so touches are available again.
            lock (game.Server.Sync) game.Me.Foster.NextTime = 1;
            // The open notice is closed before the button is pressed again.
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
            // Rows are named by nickname: Luna first at level 8 with the title getTitle(8) gives,
            // and Luna and Coco have a medal image.
            Assert.True(game.Until(() => Shows(game, Rows + "Luna/rank \"1\"", Rows + "Luna/lv \"LV:8\"", Rows + "Luna/title \"" + catHelper.getTitle(8) + "\"",
                Rows + "Luna/img", Rows + "Mimi/rank \"2\"", Rows + "Coco/rank \"3\"", Rows + "Coco/img", Rows + "Tom/rank \"4\""), 5));
            // Tom, at rank 4, has no image.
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
            // Mimi and Coco are shown offline.
            Assert.True(Shows(game, Rows + "Mimi/lv \"LV:5\"", Rows + "Mimi/exp \"300\"", offline, Rows + "Coco/btn_askFright/Text \"离线\""));
            ConcurrentQueue<string> requests = new ConcurrentQueue<string>();
            // Records every request the server receives from now on.
            game.Server.Log = requests.Enqueue;
            game.Run("click " + Rows + "Mimi/btn_askFright");
            game.Run("wait 1");
            // An invite to an offline friend sends nothing to the server within one second.
            Assert.DoesNotContain(requests, r => r.Contains("HD_MatchFriend"));
            // A peer logged in as u1001 puts Mimi online until it is disposed.
            using (Peer mimi = new Peer("u1001"))
            {
                Assert.True(game.Until(() => Shows(game, Rows + "Mimi/lv \"LV:5\"") && !Shows(game, offline), 5));
                game.Run("click " + Rows + "Mimi/btn_askFright");
                // Once online, the invite reaches Mimi as OnMatchFriend with the user's id.
                Assert.True(game.Until(() => mimi.Got.Any(m => m.StartsWith("Catdomino/OnMatchFriend ") && m.Contains(me)), 5));
            }
            // Disconnecting the peer shows Mimi offline again.
            Assert.True(game.Until(() => Shows(game, offline), 5));
            using (Peer mimi = new Peer("u1001"))
            {
                Assert.True(game.Until(() => !Shows(game, offline), 5));
                // This time Mimi invites the user, which raises a notice naming Mimi.
                mimi.Send("Catdomino/HD_MatchFriend", "{\"User_Id\":\"" + me + "\"}");
                Assert.True(game.Until(() => Shows(game, Notice + "\"Mimi的友谊赛请求\""), 5));
                game.Run("click PushPanel/noticUI/Button1");
                // Pressing the notice's button answers the invite, and the server drops Mimi's
                // invites.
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
            // Searching u1003 lists Luna at level 8.
            Assert.True(game.Until(() => Shows(game, "Canvas/EGroupView/addFriendGroup/grid/Luna/mname \"Luna\"", "Canvas/EGroupView/addFriendGroup/grid/Luna/lv \"8\""), 5));
            game.Run("click Canvas/EGroupView/addFriendGroup/grid/Luna/btnAdd");
            // Adding her stores a request from the user to u1003 on the server.
            Assert.True(game.Until(() => Locked(game, () => game.Server.Requests.Any(r => r.From == me && r.To == "u1003")), 5));
            game.Run("type Canvas/EGroupView/addFriendGroup/playerid nobody");
            game.Run("click Canvas/EGroupView/addFriendGroup/searchBtn");
            // An unknown id raises a notice instead of a row.
            Assert.True(game.Until(() => Shows(game, Notice + "\"没有找到该用户\""), 5));
            game.Run("click PushPanel/noticUI/Button1");

            game.Run("click Canvas/EGroupView/btn_request");
            // The request list, keyed by user id, holds a row for u1003 named Luna.
            Assert.True(Shows(game, Requests + "u1003/pname \"Luna\""));
            game.Run("click " + Requests + "u1003/btn_Cancle");
            Assert.True(game.Until(() => !game.Show().Contains(Requests + "u1003"), 5));
            // Refusing removes the row and adds no friend.
            Assert.DoesNotContain("u1003", Locked(game, () => game.Me.Friends.ToList()));
            using (Peer neko = new Peer("neko", "Neko"))
            {
                // The peer Neko asks the user for friendship.
                neko.Send("Catdomino/HD_FriendAdd", "{\"object_id\":\"" + me + "\"}");
                Assert.True(game.Until(() => Shows(game, Requests + "neko/pname \"Neko\""), 5));
                game.Run("click " + Requests + "neko/btn_OK");
                Assert.True(game.Until(() => !game.Show().Contains(Requests + "neko"), 5));
                game.Run("click Canvas/EGroupView/btn_friend");
                Assert.True(game.Until(() => Shows(game, Rows + "Neko/lv \"LV:1\""), 5));
                // Accepting removes the row, lists Neko at level 1 among the friends and adds the
                // user to Neko's friends on the server.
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
            // Both lists must have arrived before the scene is loaded again.
            Assert.True(game.Until(() => AppData.Instance().onRanList != null && AppData.Instance().frientList != null, 5));
            // As after a battle: the views wake with the lists already there.
            SceneManager.LoadScene(SysDefine.Scenes.MainUI);
            Assert.True(game.Until(() => Shows(game, Rows + "Luna/rank \"1\""), 5));
            // The rank is drawn from the lists already held, and no friend row with its invite
            // button is shown.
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
            // A short wait after the panel appears before its parts are read.
            game.Run("wait 0.1");
            Site site = UnityEngine.Object.FindObjectOfType<Site>();
            Image sound = site.transform.Find("Sound").GetComponent<Image>(), music = site.transform.Find("Music").GetComponent<Image>();
            // The first AudioSource of MusicManager is the one that plays the music.
            AudioSource player = MusicManager.Instance().gameObject.GetComponents<AudioSource>()[0];
            MusicManager.Instance().PlayMusic(UnityEngine.Object.FindObjectOfType<CUI>().time, true, true);
            Assert.True(player.isPlaying);
            // At first both icons use img2.
            Assert.Equal(new[] { "img2", "img2" }, new[] { sound.sprite.name, music.sprite.name });

            game.Run("click PushPanel/site/music");
            // Turning the music off stops the player at once.
            Assert.False(player.isPlaying);
            game.Run("click PushPanel/site/sound");
            // With both turned off both prefs read 1 and both icons img1.
            Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("Music") });
            Assert.Equal(new[] { "img1", "img1" }, new[] { sound.sprite.name, music.sprite.name });
            game.Run("click PushPanel/site/music");
            Assert.Equal(0, PlayerPrefs.GetInt("Music"));
            // Turning the music on again stores 0 and restores img2, and music can play again.
            Assert.Equal("img2", music.sprite.name);
            MusicManager.Instance().PlayMusic(UnityEngine.Object.FindObjectOfType<CUI>().time, true, true);
            Assert.True(player.isPlaying);

            game.Run("click PushPanel/site/Close");
            // Close hides the panel rather than destroying it.
            Assert.False(site.gameObject.activeSelf);
        }
    }

    /// <summary>
    /// SaveUserXml writes the player's name and first flag to the saved user file: the first save,
    /// with no file there yet, starts from the streaming copy; the next one rewrites it.
    /// </summary>
    [Fact]
    public void SavingTheUserCreatesThenRewritesTheSavedUserFile()
    {
        using (GameRun game = new GameRun())
        {
            game.Login();
            string saved = Application.persistentDataPath + "/User.xml";
            // Deleting the file makes the first save start from the streaming copy.
            File.Delete(saved);
            AppData.Instance().Username = "Kate";
            ConfigData.Instance().SaveUserXml();
            // The file is polled, since the write may finish after SaveUserXml returns.
            Assert.True(game.Until(() => File.Exists(saved) && File.ReadAllText(saved).Contains("name=\"Kate\""), 3));
            AppData.Instance().Username = "Lily";
            AppData.Instance().bFirst = 0;
            ConfigData.Instance().SaveUserXml();
            Assert.True(game.Until(() => File.ReadAllText(saved).Contains("name=\"Lily\""), 3));
            Assert.Contains("first=\"0\"", File.ReadAllText(saved));
            // The saved file is removed so that later runs start without it.
            File.Delete(saved);
        }
    }

    /// <summary>A language chosen with SetLanguage is the one the next start reads its tables in.</summary>
    [Fact]
    public void TheChosenLanguageIsUsedOnTheNextStart()
    {
        using (GameRun game = new GameRun())
        {
            game.Login();
            // Temporary tables for ChineseSimplified are written next to the game's language files
            // and deleted in the finally block.
            string tables = Application.dataPath + "/Resources/Files/Jsons/Languages/ChineseSimplified_";
            try
            {
                File.WriteAllText(tables + "Text.json", "{\"hello\":\"你好\"}");
                File.WriteAllText(tables + "Image.json", "{}");
                LanguageService.Instance().SetLanguage("ChineseSimplified");
                // Init is called again, as on a new start, so the tables are read for the stored
                // language.
                LanguageService.Instance().Init();
                Assert.Equal("ChineseSimplified", LanguageService.Instance().CurrentLanguage);
                Assert.Equal("你好", LanguageService.Instance().GetTextContent("hello", "hello"));
            }
            finally
            {
                File.Delete(tables + "Text.json");
                File.Delete(tables + "Image.json");
            }
        }
    }

    /// <summary>SetText and SetImage with no key, or an empty one, clear the label and the image for good.</summary>
    [Fact]
    public void SetTextOrImageWithNoKeyClearsIt()
    {
        using (GameRun game = new GameRun())
        {
            game.Login();
            LanguageText text = new GameObject("label").AddComponent<LanguageText>();
            Text label = text.GetComponent<Text>();
            label.text = "old";
            text.SetText();
            // SetText with no key empties the label at once.
            Assert.Equal(string.Empty, label.text);
            LanguageImage picture = new GameObject("picture").AddComponent<LanguageImage>();
            Image image = picture.GetComponent<Image>();
            image.sprite = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), new Vector2(0.5f, 0.5f));
            picture.SetImage("");
            // The image is checked after 0.2 seconds, and the same holds for an empty key and for
            // no key.
            game.Run("wait 0.2");
            Assert.Null(image.sprite);
            image.sprite = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), new Vector2(0.5f, 0.5f));
            picture.SetImage();
            game.Run("wait 0.2");
            Assert.Null(image.sprite);
        }
    }

    static object OpenArg(object panel, System.Type type)
    {
        // Reads the private m_openArg declared on the given type; the declaring type is passed
        // because a private base-class field is not found on the runtime type.
        return type.GetField("m_openArg", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(panel);
    }

    /// <summary>
    /// The UI manager opens a normal panel with the caller's argument, once while it is shown, and
    /// the UI root finds it by name; closed and opened again from the cache, it closes again.
    /// </summary>
    [Fact]
    public void ANormalPanelOpensWithItsArgumentOnceAndClosesAgainAfterReopening()
    {
        using (GameRun game = new GameRun())
        {
            // Only waits for the UI root; no login is needed here.
            Assert.True(game.Until(() => GameObject.Find("Canvas") != null));
            UIManager ui = UIManager.Instance();
            UINormalPanel panel = ui.OpenNormalPanel("Bag", "sword");
            Assert.Equal("sword", OpenArg(panel, typeof(UINormalPanel)));
            Assert.Same(panel, UIRoot.FindUiPanel<UINormalPanel>("Bag"));
            // A second open while the panel is shown gives null instead of another panel.
            Assert.Null(ui.OpenNormalPanel("Bag"));
            Assert.True(panel.IsOpen);
            ui.CloseNormalPanel("Bag");
            // Reopening after a close gives the cached instance, and closing it again gives it
            // back and hides it.
            Assert.Same(panel, ui.OpenNormalPanel("Bag"));
            Assert.Same(panel, ui.CloseNormalPanel("Bag"));
            Assert.False(panel.IsOpen);
        }
    }

    /// <summary>The first window opens with the caller's argument and gets the blocking mask just beneath it.</summary>
    [Fact]
    public void TheFirstWindowOpensWithItsArgumentAboveTheMask()
    {
        using (GameRun game = new GameRun())
        {
            Assert.True(game.Until(() => GameObject.Find("Canvas") != null));
            UIWindow window = UIManager.Instance().OpenWindow("Shop", "gift");
            // The argument is kept in UIPushPanel's field.
            Assert.Equal("gift", OpenArg(window, typeof(UIPushPanel)));
            Transform mask = UIManager.Instance().CollisionMask;
            Assert.True(mask.GetComponent<CanvasGroup>().blocksRaycasts);
            // The mask blocks raycasts and sits just below the window among its siblings.
            Assert.Equal(window.transform.GetSiblingIndex() - 1, mask.GetSiblingIndex());
        }
    }

    /// <summary>A widget opens once while it is shown, and closing it hides it.</summary>
    [Fact]
    public void AWidgetOpensOnceAndClosingItHidesIt()
    {
        using (GameRun game = new GameRun())
        {
            Assert.True(game.Until(() => GameObject.Find("Canvas") != null));
            UIWidget widget = UIManager.Instance().OpenWidget("Clock");
            // Opening the widget again while it is shown gives null.
            Assert.Null(UIManager.Instance().OpenWidget("Clock"));
            Assert.True(widget.IsOpen);
            Assert.Same(widget, UIManager.Instance().CloseWidget("Clock"));
            Assert.False(widget.IsOpen);
        }
    }
    /// <summary>A list longer than its page stays extended by its extra rows on every drag.</summary>
    [Fact]
    public void ALongListStaysExtendedOnTheSecondDrag()
    {
        using (GameRun game = new GameRun())
        {
            Assert.True(game.Until(() => GameObject.Find("Canvas") != null));
            // A list inside a parent page scroll, with 16 rows and a content of zero size.
            VHScrollRect list = new GameObject("List").AddComponent<VHScrollRect>();
            list.parentScroll = new GameObject("Page").AddComponent<ScrollRect>();
            RectTransform content = (RectTransform)new GameObject("Content").transform;
            content.sizeDelta = Vector2.zero;
            content.gameObject.AddComponent<VerticalLayoutGroup>();
            for (int i = 0; i < 16; i++)
            {
                new GameObject("Row" + i).transform.SetParent(content, false);
            }
            list.content = content;
            list.OnBeginDrag(new PointerEventData(null));
            // The first drag stretches the content's bottom edge down to -240.
            Assert.Equal(-240f, content.offsetMin.y);
            list.OnBeginDrag(new PointerEventData(null));
            // A second drag leaves it at -240 instead of stretching it again.
            Assert.Equal(-240f, content.offsetMin.y);
        }
    }

    /// <summary>The smooth slider ends on the value assigned, up to 1 and back down to 0.</summary>
    [Fact]
    public void TheSmoothSliderReachesTheAssignedValue()
    {
        using (GameRun game = new GameRun())
        {
            Assert.True(game.Until(() => GameObject.Find("Canvas") != null));
            SliderSmooth slider = new GameObject("Exp").AddComponent<SliderSmooth>();
            slider.value = 1f;
            // The slider moves over several frames, so the value is polled until it lands exactly
            // on 1, then on 0.
            Assert.True(game.Until(() => slider.value == 1f, 3));
            slider.value = 0f;
            Assert.True(game.Until(() => slider.value == 0f, 3));
        }
    }

    /// <summary>A prefab loads from the same local bundle file twice.</summary>
    [Fact]
    public void APrefabLoadsFromTheSameLocalBundleTwice()
    {
        using (GameRun game = new GameRun())
        {
            // A new empty temp file is used as the bundle, and it is deleted in the finally block.
            string file = Path.GetTempFileName();
            try
            {
                Assert.NotNull(AssetBundleManager.LoadFromLocal(file, "Cat"));
                // The second load from the same path must also give a prefab.
                Assert.NotNull(AssetBundleManager.LoadFromLocal(file, "Cat"));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
