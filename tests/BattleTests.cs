using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameServerStub;
using MyFramework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests
{
    const string Tips = "BattleUIManager/battleTip", Settlement = "BattleUIManager/battlement/battlementPannel", Panel = Settlement + "/";

    static bool BoardShown() => UnityEngine.Object.FindObjectOfType<BattleCanvas>() is BattleCanvas c && c.catsGrid.childCount > 0;

    [Fact]
    public void MatchShowsTheGuideThenTheTimerCancelsAndAMatchGoesThroughLoadingToTheBattle()
    {
        using (GameRun game = new GameRun())
        {
            game.Login();
            game.Run("click Canvas/CUI/btn_Match");
            Guide(game, 3);
            Assert.True(game.Until(() => game.Show().Contains("Canvas/CUI/lab_matchTime \"0")));
            Assert.NotNull(GameObject.Find("Canvas/CUI/CancelImg"));
            game.Run("click Canvas/CUI/btn_Match");
            Assert.True(game.Until(() => game.Show().Contains("Canvas/CUI/lab_matchTime \"\"") && GameObject.Find("Canvas/CUI/CancelImg") == null, 5));
            game.Run("wait " + game.Server.Rules.MatchSeconds);
            Assert.NotNull(GameObject.Find("Canvas/CUI"));
            // The guide is shown again, at its last page.
            game.Run("click Canvas/CUI/btn_Match");
            Guide(game, 1);
            Assert.True(game.Until(() => GameObject.Find("LoadingUI") != null));
            Assert.True(game.Until(BoardShown));
            string screen = game.Show();
            Assert.Contains(Tips + "Self/roleName \"Tom\"", screen);
            Assert.Contains(Tips + "Enmy/roleName \"" + game.Server.Rules.BotName + "\"", screen);
            Assert.Contains(Tips + "Self/HpText \"" + MqttData.Instance().battleCreateData.roleA.Hp + "\"", screen);
        }
    }

    [Fact]
    public void TappedTilesFireAndTheRoundsPlayInTurnsUntilOneCatHasNoHp()
    {
        using (GameRun game = new GameRun())
        {
            Fight(game, u => u.Pets[u.FightPetId] = 21);
            BattleData.StageInfo fight = MqttData.Instance().battleCreateData;
            Dictionary<int, BattleData.OnRound> rounds = Rounds();
            CatNodeA tile = GameObject.Find("BattleCanvas/catsGrid").transform.GetChild(0).GetComponent<CatNodeA>();
            int dx = tile.curNode.Direction_X, dy = tile.curNode.Direction_Y;
            game.Run("click BattleCanvas/catsGrid/" + tile.name);
            Assert.True(game.Until(() => rounds.ContainsKey(1), 5));
            Assert.Equal(new object[] { fight.playerA.User_Id, tile.curNode.Pos_X, tile.curNode.Pos_Y }, new object[] { rounds[1].Fire_User, rounds[1].Pos_X, rounds[1].Pos_Y });
            // The tapped cat turns.
            Assert.True(game.Until(() => tile.curNode.Direction_X != dx || tile.curNode.Direction_Y != dy, 5));
            PlayOut(game);
            int n = rounds.Count;
            Assert.All(Enumerable.Range(1, n - 1), k => Assert.NotEqual(rounds[k].Fire_User, rounds[k + 1].Fire_User));
            Assert.Equal(1, rounds[n].Is_Over);
            int self = Math.Max(0, fight.roleA.Hp - rounds.Values.Where(r => r.Attacked_User == 0).Sum(r => r.Damage));
            int bot = Math.Max(0, fight.roleB.Hp - rounds.Values.Where(r => r.Attacked_User == 1).Sum(r => r.Damage));
            string screen = game.Show();
            Assert.Contains(Tips + "Self/HpText \"" + self + "\"", screen);
            Assert.Contains(Tips + "Enmy/HpText \"" + bot + "\"", screen);
            Assert.Equal(0, Math.Min(self, bot));
        }
    }

    [Fact]
    public void TheSettlementCountsTheWinUpAnAdDoublesTheCoinsAndOkShowsTheNewProfile()
    {
        using (GameRun game = new GameRun())
        {
            User user = Fight(game, u => { u.Pets[u.FightPetId] = 21; u.Exp = 900; });
            int coin = user.Coin;
            PlayOut(game);
            BattleRules rules = game.Server.Rules;
            Assert.True(game.Until(() => game.Show().Contains(Panel + "lab_coin \"" + rules.WinCoin + "\""), 10));
            Assert.True(game.Until(() => game.Show().Contains(Panel + "background2/Group_0/Text \"2\""), 10));
            string screen = game.Show();
            Assert.Contains(Panel + "victory_001", screen);
            Assert.Contains(Panel + "lab_exp \"" + rules.WinExp + "\"", screen);
            Assert.Contains(Panel + "Lv \"LV: 2\"", screen);
            game.Run("click " + Panel + "btnBaoXiang");
            Assert.True(game.Until(() => game.Show().Contains(Panel + "goldDoubleUp \"+ " + rules.WinCoin + "\""), 5));
            game.Run("click " + Panel + "btnOk");
            Assert.True(game.Until(() => game.Show().Contains("Canvas/MainPanelFixed/experienceText \"LV: 2\"")));
            Assert.Contains("Canvas/MainPanelFixed/goldText \"" + (coin + 2 * rules.WinCoin) + "\"", game.Show());
        }
    }

    [Fact]
    public void WhenTheServerStopsInBattleTheNoticesButtonLeavesForTheMainScreen()
    {
        using (GameRun game = new GameRun())
        {
            Fight(game);
            game.Server.Stop();
            Assert.True(game.Until(() => GameObject.Find("BattleUIManager/noticePanel/noticeType0") != null, 10));
            game.Run("click BattleUIManager/noticePanel/noticeType0/Button");
            Assert.True(game.Until(() => GameObject.Find("Canvas/CUI") != null && App.Instance().gmState == GameState.MainUI));
        }
    }

    [Fact]
    public void RoundsWaitForTheirTurnAndAnOverRoundShowsTheSettlesWinnerOrLoser()
    {
        using (GameRun game = new GameRun())
        {
            Fight(game);
            BattleManager manager = BattleManager.Instance();
            Transform banners = GameObject.Find("BattleUIManager/pushTrs").transform;
            manager.OnRoundCallBack(new BattleData.OnRound { Turn_Num = 2, Is_TimeOut = 1, Is_Over = 1 });
            game.Run("wait 0.5");
            Assert.Equal(0, banners.childCount);
            // Turn 1 hands the turn to the bot; turn 2 then ends the battle and waits for the settle.
            manager.OnRoundCallBack(new BattleData.OnRound { Turn_Num = 1, Is_TimeOut = 0 });
            Assert.True(game.Until(() => banners.childCount == 1, 3));
            Assert.True(banners.GetChild(0).Find("lab2").gameObject.activeSelf);
            game.Run("wait 0.5");
            Assert.Null(GameObject.Find(Settlement));
            manager.OnSettleCallBack(new BattleData.OnSettle { Winner_User_Id = MqttData.Instance().battleCreateData.playerB.User_Id, BeforeExpMax = 1000, AfterExpMax = 1000 });
            Assert.True(game.Until(() => GameObject.Find(Settlement) != null, 5));
            Battlement end = UnityEngine.Object.FindObjectOfType<Battlement>();
            Assert.Same(end.defeatBack, end.battlementPannel.GetComponent<Image>().sprite);
            Assert.False(end.victory_001.activeSelf);
        }
    }

    [Fact]
    public void ALitCatTurnsAndLightsTheCatItNowFacesUntilTheNextCellHasNone()
    {
        using (GameRun game = new GameRun())
        {
            Fight(game);
            BattleCanvas canvas = UnityEngine.Object.FindObjectOfType<BattleCanvas>();
            BattleData.StageInfo fight = MqttData.Instance().battleCreateData;
            canvas.QuitRoom();
            game.Run("wait 0.1");
            // One row: A turns clockwise, D turns about and steps two, B turns the other way, C turns about.
            fight.stage.Max_X = 4;
            fight.stage.Max_Y = 1;
            fight.stage.nodes = new[] { Cat(0, 0, 0, 1), Cat(1, 3, -1, 0), Cat(2, 1, 0, 1), Cat(3, 2, 1, 0) };
            canvas.CreateMapEx(fight);
            canvas.LightNode(new BattleData.OnFire { Pos_X = 0, Pos_Y = 0 });
            Assert.True(game.Until(() => BattleManager.Instance().smallCatMoveFinish, 10));
            // A -> D -> C -> B -> D, which now jumps off the board: five cats lit, the count passed on one more.
            Assert.Equal(new[] { 1, 6 }, new[] { canvas.lastNode.Node.Pos_X, canvas.lastNode.Count });
            int[] directions = Enumerable.Range(0, 4).SelectMany(x =>
            {
                BattleData.nodes n = GameObject.Find("BattleCanvas/catsGrid/" + x + ",0").GetComponent<CatNodeA>().curNode;
                return new[] { n.Direction_X, n.Direction_Y };
            }).ToArray();
            Assert.Equal(new[] { 1, 0, -1, 0, -1, 0, -1, 0 }, directions);
        }
    }

    [Fact]
    public void AShotInABattleTheServerNoLongerHasEndsItAsADisconnect()
    {
        using (GameRun game = new GameRun())
        {
            Fight(game);
            // Leaving the room ends the battle on the server; the next shot is answered with OnFightSync.
            MonoSingleton<BattleMsger>.Instance().ExitRoom();
            game.Run("wait 0.5");
            game.Run("click BattleCanvas/catsGrid/" + GameObject.Find("BattleCanvas/catsGrid").transform.GetChild(0).name);
            Assert.True(game.Until(() => GameObject.Find("BattleUIManager/noticePanel/noticeType0") != null, 5));
            game.Run("click BattleUIManager/noticePanel/noticeType0/Button");
            Assert.True(game.Until(() => GameObject.Find("Canvas/CUI") != null));
        }
    }

    static BattleData.nodes Cat(int x, int type, int dx, int dy)
        => new BattleData.nodes { Pos_X = x, Type = type, Direction_X = dx, Direction_Y = dy };

    /// <summary>
    /// Presses the guide's OK on each of its pages.
    /// </summary>
    static void Guide(GameRun game, int pages)
    {
        for (int i = 0; i < pages; i++)
        {
            Assert.True(game.Until(() => GameObject.Find("PushPanel/XinShou") != null, 5));
            game.Run("wait 0.4");
            game.Run("click PushPanel/XinShou/OK");
        }
    }

    /// <summary>
    /// Logs a new user in, lets setup change it, and matches it against the bot (quickly) until the
    /// battle's board is shown.
    /// </summary>
    static User Fight(GameRun game, Action<User> setup = null)
    {
        game.Login();
        User user;
        lock (game.Server.Sync)
        {
            user = game.Me;
            setup?.Invoke(user);
            game.Server.Rules.MatchSeconds = 0.5;
            game.Server.Rules.BotSeconds = 0.5;
            game.Server.Rules.StepSeconds = 0;
        }
        game.Run("click Canvas/CUI/btn_Match");
        Guide(game, 3);
        Assert.True(game.Until(BoardShown));
        return user;
    }

    /// <summary>
    /// Taps the tiles in turn until the settlement shows.
    /// </summary>
    static void PlayOut(GameRun game)
    {
        Transform tiles = GameObject.Find("BattleCanvas/catsGrid").transform;
        for (int i = 0; i < 80 && GameObject.Find(Settlement) == null; i++)
        {
            game.Run("click BattleCanvas/catsGrid/" + tiles.GetChild(i % tiles.childCount).name);
            game.Run("wait 0.5");
        }
        Assert.NotNull(GameObject.Find(Settlement));
    }

    static Dictionary<int, BattleData.OnRound> Rounds()
        => (Dictionary<int, BattleData.OnRound>)typeof(BattleManager).GetField("onRoundDatas", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(BattleManager.Instance());
}
