/*
 * Drives the game client end to end against a stub game server through the GameRun harness,
 * checking start-up, login, tab switching, lost-order resend, reconnection and the handoff of
 * received MQTT messages between threads. Each test builds a GameRun in a using block so that
 * disposal ends the run, and most log in first and then poll the scene or the singletons with
 * Until, whose boolean tells whether the condition came true within its limit. The queue tests
 * reach the private receive handler through Receiver and call it from a thread of their own while
 * the test or Update reads the buffer. Tests that read the server's users lock its Sync object.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using GameServerStub;
using ixdelin.unitysdk;
using MyFramework;
using UnityEngine;
using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Messages;
using Xunit;

public class StartTests
{
    [Fact]
    public void BootSignsInAndShowsTheMainScreenWithTheProfile()
    {
        using (GameRun game = new GameRun())
        {
            Assert.True(game.Until(() => game.Show().Contains("请使用一键登陆游戏")));
            // The first launch waits for the notice's button before it logs in.
            game.Run("wait 1");
            // After the wait the app is initialised but not yet logged in, so Login below starts
            // from a known state.
            Assert.Equal(GameState.InitMonoSingletonFinish, App.Instance().gmState);
            game.Login();
            User user = game.Me;
            Assert.Equal("Tom", user.Name);
            // The loading overlay must be gone before the screen is dumped, so the dump reflects
            // the main panel.
            Assert.True(game.Until(() => GameObject.Find("PushPanel/loading") == null));
            string screen = game.Show();
            // Show lists each element's path followed by its quoted text, so the expected lines
            // are built from the same profile that Me returns.
            Assert.Contains("Canvas/MainPanelFixed/goldText \"" + user.Coin + "\"", screen);
            Assert.Contains("Canvas/MainPanelFixed/experienceText \"LV: " + user.Lv + "\"", screen);
        }
    }

    [Fact]
    public void AnEmptyNicknameShowsTheServersErrorAndTheEntryComesBack()
    {
        using (GameRun game = new GameRun())
        {
            Assert.True(game.Until(() => game.Show().Contains("请使用一键登陆游戏")));
            game.Run("click PushPanel/noticUI/Button1");
            Assert.True(game.Until(() => GameObject.Find("PushPanel/login") != null));
            // OK is clicked while the input field is still empty; the next wait expects the login
            // panel to close and the notice to return.
            game.Run("click PushPanel/login/btn_ok");
            Assert.True(game.Until(() => GameObject.Find("PushPanel/noticUI") != null && GameObject.Find("PushPanel/login") == null));
            game.Run("click PushPanel/noticUI/Button1");
            Assert.True(game.Until(() => GameObject.Find("PushPanel/login") != null));
            // Reopening the entry after the error must leave the state at Login, not at an earlier
            // stage.
            Assert.Equal(GameState.Login, App.Instance().gmState);
            game.Run("type PushPanel/login/inputField Tom");
            game.Run("wait 0.4");
            game.Run("click PushPanel/login/btn_ok");
            // With a name typed in, the same button now carries the client through to LoginFinish.
            Assert.True(game.Until(() => App.Instance().gmState == GameState.LoginFinish));
        }
    }

    [Fact]
    public void TheBottomButtonsSwitchTheMainTabs()
    {
        using (GameRun game = new GameRun())
        {
            game.Login();
            // The component is looked up once, and its scrollbar value is then polled for the
            // exact position of each tab: Button_E ends at 1 and Button_B at 0.25.
            ScrollContorl pages = Object.FindObjectOfType<ScrollContorl>();
            game.Run("click Canvas/UIBtmButtonGroup/Button_E");
            Assert.True(game.Until(() => pages.m_Scrollbar.value == 1f, 3));
            game.Run("click Canvas/UIBtmButtonGroup/Button_B");
            Assert.True(game.Until(() => pages.m_Scrollbar.value == 0.25f, 3));
        }
    }

    [Fact]
    public void ALostOrderIsSentAgainAfterLogin()
    {
        using (GameRun game = new GameRun())
        {
            // The order is queued before login, and the returned device key is the one under which
            // the server later records it.
            string device = IxdelinBridge.AddLostOrder("order-7");
            game.Login();
            // The server's user table is read under its Sync lock because the server changes it
            // from another thread.
            Assert.True(game.Until(() => { lock (game.Server.Sync) return game.Server.Users[device].Orders.Contains("order-7"); }, 5));
        }
    }

    [Fact]
    public void AfterAConnectionLossTheGameReconnectsAndLogsInAgain()
    {
        using (GameRun game = new GameRun())
        {
            game.Login();
            // The old profile reference is kept so that a reference inequality later shows a fresh
            // profile was stored.
            object profile = AppData.Instance().mprofile;
            game.Server.Stop();
            Assert.True(game.Until(() => game.Show().Contains("网络异常"), 10));
            // The server is restarted only after the client has shown the network error, so the
            // test covers a real drop followed by a recovery.
            game.StartServer();
            // The login push arrives again on the new connection.
            Assert.True(game.Until(() => AppData.Instance().mprofile != profile, 20));
        }
    }

    /// <summary>The client's receive handler, called as the network thread calls it.</summary>
    static System.Action<object, MqttMsgPublishEventArgs> Receiver(object target)
        => (System.Action<object, MqttMsgPublishEventArgs>)System.Delegate.CreateDelegate(typeof(System.Action<object, MqttMsgPublishEventArgs>), target,
            target.GetType().GetMethod("client_MqttMsgPublishReceived", BindingFlags.NonPublic | BindingFlags.Instance));

    /// <summary>Two players on one server: the second one's connect must not drop the first one's connection.</summary>
    [Fact]
    public void ASecondPlayerConnectingToTheSameServerDoesNotDropTheFirst()
    {
        using (GameRun game = new GameRun())
        {
            game.Login();
            MqttClient first = mqant.Instance().client;
            mqant other = new GameObject("otherPlayer").AddComponent<mqant>();
            // The private ConnectServer is called on a second component with the same host and
            // port the game uses.
            typeof(mqant).GetMethod("ConnectServer", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(other, new object[] { "127.0.0.1", AppData.Instance().gsPost });
            Assert.True(other.client.IsConnected);
            // Assert.False means the first client must stay connected for the whole polling
            // window, not just at one instant.
            Assert.False(game.Until(() => !first.IsConnected, 2));
        }
    }

    /// <summary>Messages MyMqtt buffers on the receive thread while the game thread reads them are all read, once each, in order.</summary>
    [Fact]
    public void MessagesBufferedWhileTheGameReadsThemAreAllReadOnceInOrder()
    {
        using (GameRun game = new GameRun(false))
        {
            MyMqtt mq = Singleton<MyMqtt>.Instance();
            System.Action<object, MqttMsgPublishEventArgs> receive = Receiver(mq);
            string topic = SysDefine.Topics.OnChariotPickUpMan;
            // Twenty thousand messages are enough that reads and writes interleave many times on
            // the buffer.
            const int n = 20000;
            Thread network = new Thread(() =>
            {
                for (int i = 0; i < n; i++)
                {
                    receive(null, new MqttMsgPublishEventArgs(topic, Encoding.UTF8.GetBytes("{\"n\":" + i + "}")));
                }
            });
            network.Start();
            List<int> got = new List<int>();
            Dictionary<string, int> shot = null;
            // The test keeps reading while the writer runs so that both sides touch the buffer at
            // once.
            while (network.IsAlive)
            {
                if (mq.AnalyzeJson(topic, ref shot)) got.Add(shot["n"]);
            }
            while (mq.AnalyzeJson(topic, ref shot)) got.Add(shot["n"]);
            // Comparing against 0..n-1 in sequence checks completeness, uniqueness and order all
            // together.
            Assert.Equal(Enumerable.Range(0, n), got);
        }
    }

    /// <summary>A burst that arrives on the network thread while Update drains the queue loses no message and doubles none.</summary>
    [Fact]
    public void ABurstArrivingWhileUpdateDrainsTheQueueLosesNoMessage()
    {
        using (GameRun game = new GameRun())
        {
            game.Login();
            List<int> got = new List<int>();
            mqant.Instance().AddTopicCallBack("Test/Burst", e => got.Add(int.Parse(Encoding.UTF8.GetString(e.Message))));
            System.Action<object, MqttMsgPublishEventArgs> receive = Receiver(mqant.Instance());
            const int n = 150000;
            Thread network = new Thread(() =>
            {
                for (int i = 0; i < n; i++)
                {
                    receive(null, new MqttMsgPublishEventArgs("Test/Burst", Encoding.UTF8.GetBytes(i.ToString())));
                    // A short sleep every 100 messages lets Update run between bursts instead of
                    // draining only once at the end.
                    if (i % 100 == 0) Thread.Sleep(1);
                }
            });
            network.Start();
            Assert.True(game.Until(() => !network.IsAlive, 60));
            // What Update took has been delivered; the rest still waits in the queue.
            List<MqttMsgPublishEventArgs> queued = (List<MqttMsgPublishEventArgs>)typeof(mqant).GetField("mqttMsgArgslist", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mqant.Instance());
            // Null entries map to -1, so any null left in the queue makes the comparison below
            // fail.
            IEnumerable<int> waiting = queued.Where(e => e == null || e.Topic == "Test/Burst").Select(e => e == null ? -1 : int.Parse(Encoding.UTF8.GetString(e.Message)));
            // Sorting delivered and waiting messages together checks only that none is lost or
            // doubled: if message 5 were both delivered and still queued, 5 would appear twice and
            // the sequence would not match.
            Assert.Equal(Enumerable.Range(0, n), got.Concat(waiting).OrderBy(i => i));
        }
    }

    /// <summary>The handler given to SendExitRoom hears the server's reply.</summary>
    [Fact]
    public void TheExitRoomReplyReachesTheCallersHandler()
    {
        using (GameRun game = new GameRun())
        {
            game.Login();
            bool answered = false;
            // The flag is set only by the reply handler, so it shows the reply reached the
            // caller's handler.
            mqantData.Instance().SendExitRoom(e => answered = true);
            Assert.True(game.Until(() => answered, 5));
        }
    }

    /// <summary>After ReConnect the new connection delivers replies and the pushes of the topics subscribed before, and its drop is noticed.</summary>
    [Fact]
    public void AfterReConnectRepliesAndPushesArriveAndADropIsNoticed()
    {
        using (GameRun game = new GameRun())
        {
            game.Login();
            object profile = AppData.Instance().mprofile;
            mqant.Instance().CloseConnect();
            Assert.True(mqant.Instance().ReConnect());
            // ReLogin runs on the new connection and must bring a fresh profile push on the
            // earlier subscription.
            App.Instance().ReLogin();
            // The login push comes on On_Login, subscribed before the connection was lost.
            Assert.True(game.Until(() => AppData.Instance().mprofile != profile, 10));
            // Stopping the server afterwards checks that the drop of the new connection is still
            // detected.
            game.Server.Stop();
            Assert.True(game.Until(() => game.Show().Contains("网络异常"), 10));
        }
    }

    /// <summary>ReConnect while the server is still down answers false instead of throwing, so its caller goes on.</summary>
    [Fact]
    public void ReConnectWhileTheServerIsStillDownAnswersFalse()
    {
        using (GameRun game = new GameRun())
        {
            game.Login();
            mqant.Instance().CloseConnect();
            game.Server.Stop();
            // The server is stopped before ReConnect, so the call has nothing to connect to.
            Assert.False(mqant.Instance().ReConnect());
        }
    }

    /// <summary>A reply callback that throws does not keep later replies from their callbacks.</summary>
    [Fact]
    public void ACallbackThatThrowsDoesNotStopLaterReplies()
    {
        using (GameRun game = new GameRun())
        {
            game.Login();
            bool thrown = false, answered = false;
            mqantData.Instance().Send_HD_FriendList(e => { thrown = true; throw new System.InvalidOperationException("callback failed"); });
            Assert.True(game.Until(() => thrown, 5));
            // The second request is sent only after the first callback has thrown, so this reply
            // must still be delivered.
            mqantData.Instance().Send_HD_FriendList(e => answered = true);
            Assert.True(game.Until(() => answered, 5));
        }
    }
}
