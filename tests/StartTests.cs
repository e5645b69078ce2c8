using System.Linq;
using GameServerStub;
using ixdelin.unitysdk;
using UnityEngine;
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
            Assert.Equal(GameState.InitMonoSingletonFinish, App.Instance().gmState);
            game.Login();
            User user = game.Me;
            Assert.Equal("Tom", user.Name);
            Assert.True(game.Until(() => GameObject.Find("PushPanel/loading") == null));
            string screen = game.Show();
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
            game.Run("click PushPanel/login/btn_ok");
            Assert.True(game.Until(() => GameObject.Find("PushPanel/noticUI") != null && GameObject.Find("PushPanel/login") == null));
            game.Run("click PushPanel/noticUI/Button1");
            Assert.True(game.Until(() => GameObject.Find("PushPanel/login") != null));
            Assert.Equal(GameState.Login, App.Instance().gmState);
            game.Run("type PushPanel/login/inputField Tom");
            game.Run("wait 0.4");
            game.Run("click PushPanel/login/btn_ok");
            Assert.True(game.Until(() => App.Instance().gmState == GameState.LoginFinish));
        }
    }

    [Fact]
    public void TheBottomButtonsSwitchTheMainTabs()
    {
        using (GameRun game = new GameRun())
        {
            game.Login();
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
            string device = IxdelinBridge.AddLostOrder("order-7");
            game.Login();
            Assert.True(game.Until(() => { lock (game.Server.Sync) return game.Server.Users[device].Orders.Contains("order-7"); }, 5));
        }
    }

    [Fact]
    public void AfterAConnectionLossTheGameReconnectsAndLogsInAgain()
    {
        using (GameRun game = new GameRun())
        {
            game.Login();
            object profile = AppData.Instance().mprofile;
            game.Server.Stop();
            Assert.True(game.Until(() => game.Show().Contains("网络异常"), 10));
            game.StartServer();
            // The login push arrives again on the new connection.
            Assert.True(game.Until(() => AppData.Instance().mprofile != profile, 20));
        }
    }
}
