using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameServerStub;
using MyFramework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Implements IMsgSender so a test can pass itself as the sender of MsgDispatcher.SendLogicMsg, as
/// the aim-line test does.
/// </summary>
public class BattleTests : IMsgSender
{
    /// <summary>
    /// Path prefixes matched against lines of Show. Panel is Settlement plus a slash, so a child
    /// name can follow it directly: Panel + "lab_coin" gives
    /// "BattleUIManager/battlement/battlementPannel/lab_coin".
    /// </summary>
    const string Tips = "BattleUIManager/battleTip", Settlement = "BattleUIManager/battlement/battlementPannel", Panel = Settlement + "/";

    /// <summary>
    /// The board counts as shown once a BattleCanvas exists and its catsGrid has at least one tile;
    /// with no BattleCanvas the pattern fails and this gives false.
    /// </summary>
    static bool BoardShown() => UnityEngine.Object.FindObjectOfType<BattleCanvas>() is BattleCanvas c && c.catsGrid.childCount > 0;

    [Fact]
    public void MatchShowsTheGuideThenTheTimerCancelsAndAMatchGoesThroughLoadingToTheBattle()
    {
        using (GameRun game = new GameRun())
        {
            game.Login();
            // The first press of the match button opens the three-page guide rather than starting
            // the match at once.
            game.Run("click Canvas/CUI/btn_Match");
            Guide(game, 3);
            // While matching, the timer label's text starts with "0"; the button now shows the
            // cancel image.
            Assert.True(game.Until(() => game.Show().Contains("Canvas/CUI/lab_matchTime \"0")));
            Assert.NotNull(GameObject.Find("Canvas/CUI/CancelImg"));
            // A second press cancels: the label is emptied and the cancel image removed.
            game.Run("click Canvas/CUI/btn_Match");
            Assert.True(game.Until(() => game.Show().Contains("Canvas/CUI/lab_matchTime \"\"") && GameObject.Find("Canvas/CUI/CancelImg") == null, 5));
            // Waits the server's full match time to show that a cancelled match never turns into a
            // battle and the main screen stays.
            game.Run("wait " + game.Server.Rules.MatchSeconds);
            Assert.NotNull(GameObject.Find("Canvas/CUI"));
            // The guide is shown again, at its last page.
            game.Run("click Canvas/CUI/btn_Match");
            Guide(game, 1);
            // The loading screen must appear before the board; both are polled with the default
            // 30-second limit.
            Assert.True(game.Until(() => GameObject.Find("LoadingUI") != null));
            Assert.True(game.Until(BoardShown));
            string screen = game.Show();
            Assert.Contains(Tips + "Self/roleName \"Tom\"", screen);
            Assert.Contains(Tips + "Enmy/roleName \"" + game.Server.Rules.BotName + "\"", screen);
            // The shown HP must equal role A's Hp in the battle data the server sent.
            Assert.Contains(Tips + "Self/HpText \"" + MqttData.Instance().battleCreateData.roleA.Hp + "\"", screen);
        }
    }

    [Fact]
    public void TappedTilesFireAndTheRoundsPlayInTurnsUntilOneCatHasNoHp()
    {
        using (GameRun game = new GameRun())
        {
            // Gives the user's fighting pet the value 21 before matching; the board is shown when
            // Fight returns.
            Fight(game, u => u.Pets[u.FightPetId] = 21);
            BattleData.StageInfo fight = MqttData.Instance().battleCreateData;
            // Rounds returns the manager's own dictionary, so rounds received later show up in it
            // without calling it again.
            Dictionary<int, BattleData.OnRound> rounds = Rounds();
            CatNodeA tile = GameObject.Find("BattleCanvas/catsGrid").transform.GetChild(0).GetComponent<CatNodeA>();
            // The direction is saved before the tap so that the turn of the tapped cat can be
            // checked after it.
            int dx = tile.curNode.Direction_X, dy = tile.curNode.Direction_Y;
            game.Run("click BattleCanvas/catsGrid/" + tile.name);
            Assert.True(game.Until(() => rounds.ContainsKey(1), 5));
            // Round 1 must be fired by player A, the local user, at the tapped tile's cell.
            Assert.Equal(new object[] { fight.playerA.User_Id, tile.curNode.Pos_X, tile.curNode.Pos_Y }, new object[] { rounds[1].Fire_User, rounds[1].Pos_X, rounds[1].Pos_Y });
            // The tapped cat turns.
            Assert.True(game.Until(() => tile.curNode.Direction_X != dx || tile.curNode.Direction_Y != dy, 5));
            PlayOut(game);
            int n = rounds.Count;
            // Rounds are keyed by turn from 1 to n, and no two neighbouring turns have the same
            // shooter; with one round the range is empty and this passes.
            Assert.All(Enumerable.Range(1, n - 1), k => Assert.NotEqual(rounds[k].Fire_User, rounds[k + 1].Fire_User));
            // Only the last round is marked over.
            Assert.Equal(1, rounds[n].Is_Over);
            // Expected HP is the start HP less the damage of every round in which that side was
            // hit (0 is the user, 1 the bot), floored at zero: Hp 100 hit for 40 and 70 gives
            // max(0, -10) = 0.
            int self = Math.Max(0, fight.roleA.Hp - rounds.Values.Where(r => r.Attacked_User == 0).Sum(r => r.Damage));
            int bot = Math.Max(0, fight.roleB.Hp - rounds.Values.Where(r => r.Attacked_User == 1).Sum(r => r.Damage));
            string screen = game.Show();
            Assert.Contains(Tips + "Self/HpText \"" + self + "\"", screen);
            Assert.Contains(Tips + "Enmy/HpText \"" + bot + "\"", screen);
            // At least one side must be at zero HP when the battle ends.
            Assert.Equal(0, Math.Min(self, bot));
        }
    }

    [Fact]
    public void TheSettlementCountsTheWinUpAnAdDoublesTheCoinsAndOkShowsTheNewProfile()
    {
        using (GameRun game = new GameRun())
        {
            // Exp is set to 900 before the fight so that this win's experience takes the profile
            // to level 2.
            User user = Fight(game, u => { u.Pets[u.FightPetId] = 21; u.Exp = 900; });
            // The coin count is taken before the fight; user is the server's live record and keeps
            // changing.
            int coin = user.Coin;
            PlayOut(game);
            BattleRules rules = game.Server.Rules;
            // The coin label counts up, so the test waits for it to reach the server's WinCoin
            // instead of reading it once.
            Assert.True(game.Until(() => game.Show().Contains(Panel + "lab_coin \"" + rules.WinCoin + "\""), 10));
            Assert.True(game.Until(() => game.Show().Contains(Panel + "background2/Group_0/Text \"2\""), 10));
            string screen = game.Show();
            Assert.Contains(Panel + "victory_001", screen);
            Assert.Contains(Panel + "lab_exp \"" + rules.WinExp + "\"", screen);
            Assert.Contains(Panel + "Lv \"LV: 2\"", screen);
            // The ad button doubles the coins; the panel then shows the extra WinCoin.
            game.Run("click " + Panel + "btnBaoXiang");
            Assert.True(game.Until(() => game.Show().Contains(Panel + "goldDoubleUp \"+ " + rules.WinCoin + "\""), 5));
            game.Run("click " + Panel + "btnOk");
            Assert.True(game.Until(() => game.Show().Contains("Canvas/MainPanelFixed/experienceText \"LV: 2\"")));
            // Gold ends at the start coins plus twice WinCoin: 1500 start coins and WinCoin 50
            // give 1600.
            Assert.Contains("Canvas/MainPanelFixed/goldText \"" + (coin + 2 * rules.WinCoin) + "\"", game.Show());
        }
    }

    [Fact]
    public void WhenTheServerStopsInBattleTheNoticesButtonLeavesForTheMainScreen()
    {
        using (GameRun game = new GameRun())
        {
            Fight(game);
            // Stopping the server in the middle of a battle must raise notice type 0 within 10
            // seconds.
            game.Server.Stop();
            Assert.True(game.Until(() => GameObject.Find("BattleUIManager/noticePanel/noticeType0") != null, 10));
            game.Run("click BattleUIManager/noticePanel/noticeType0/Button");
            // The notice's button returns to the main screen and sets the app state back to
            // MainUI.
            Assert.True(game.Until(() => GameObject.Find("Canvas/CUI") != null && App.Instance().gmState == GameState.MainUI));
        }
    }

    [Fact]
    public void RoundsWaitForTheirTurnAndAnOverRoundShowsTheSettlesWinnerOrLoser()
    {
        using (GameRun game = new GameRun())
        {
            Fight(game);
            // Round and settle messages are fed straight to the manager here, without the server,
            // to control their order.
            BattleManager manager = BattleManager.Instance();
            Transform banners = GameObject.Find("BattleUIManager/pushTrs").transform;
            // Turn 2 arrives before turn 1; after half a second no banner may show, because a
            // round waits until the one before it has played.
            manager.OnRoundCallBack(new BattleData.OnRound { Turn_Num = 2, Is_TimeOut = 1, Is_Over = 1 });
            game.Run("wait 0.5");
            Assert.Equal(0, banners.childCount);
            // Turn 1 hands the turn to the bot; turn 2 then ends the battle and waits for the settle.
            manager.OnRoundCallBack(new BattleData.OnRound { Turn_Num = 1, Is_TimeOut = 0 });
            // Once turn 1 arrives, both rounds play and exactly one banner is left under pushTrs.
            Assert.True(game.Until(() => banners.childCount == 1, 3));
            // The banner's lab2 child must be active.
            Assert.True(banners.GetChild(0).Find("lab2").gameObject.activeSelf);
            game.Run("wait 0.5");
            // The over round alone does not open the settlement; it waits for the settle message.
            Assert.Null(GameObject.Find(Settlement));
            // Naming player B the winner makes the user the loser, so the panel takes the defeat
            // sprite and hides the victory art.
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
            // Clears the board the server built; the short wait lets that take effect before a
            // board of the test's own is made.
            canvas.QuitRoom();
            game.Run("wait 0.1");
            // One row: A turns clockwise, D turns about and steps two, B turns the other way, C turns about.
            fight.stage.Max_X = 4;
            fight.stage.Max_Y = 1;
            fight.stage.nodes = new[] { Cat(0, 0, 0, 1), Cat(1, 3, -1, 0), Cat(2, 1, 0, 1), Cat(3, 2, 1, 0) };
            // The map is rebuilt from the edited battle data, so the four cats of the test replace
            // the server's board.
            canvas.CreateMapEx(fight);
            canvas.LightNode(new BattleData.OnFire { Pos_X = 0, Pos_Y = 0 });
            // smallCatMoveFinish turns true when the whole chain of turns and steps has ended.
            Assert.True(game.Until(() => BattleManager.Instance().smallCatMoveFinish, 10));
            // A -> D -> C -> B -> D, which now jumps off the board: five cats lit, the count passed on one more.
            Assert.Equal(new[] { 1, 6 }, new[] { canvas.lastNode.Node.Pos_X, canvas.lastNode.Count });
            // Reads the final (Direction_X, Direction_Y) of the cells "0,0" to "3,0" in order,
            // flattened into one array of eight numbers.
            int[] directions = Enumerable.Range(0, 4).SelectMany(x =>
            {
                BattleData.nodes n = GameObject.Find("BattleCanvas/catsGrid/" + x + ",0").GetComponent<CatNodeA>().curNode;
                return new[] { n.Direction_X, n.Direction_Y };
            }).ToArray();
            // After the chain, A faces right and B, C and D face left.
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
            // Taps the first tile of the board that is still shown; the server no longer has this
            // battle.
            game.Run("click BattleCanvas/catsGrid/" + GameObject.Find("BattleCanvas/catsGrid").transform.GetChild(0).name);
            Assert.True(game.Until(() => GameObject.Find("BattleUIManager/noticePanel/noticeType0") != null, 5));
            game.Run("click BattleUIManager/noticePanel/noticeType0/Button");
            // The notice's button returns to the main screen here as well.
            Assert.True(game.Until(() => GameObject.Find("Canvas/CUI") != null));
        }
    }

    /// <summary>
    /// Builds a cat in row 0; Pos_Y keeps its default of 0.
    /// </summary>
    static BattleData.nodes Cat(int x, int type, int dx, int dy)
        => new BattleData.nodes { Pos_X = x, Type = type, Direction_X = dx, Direction_Y = dy };

    /// <summary>
    /// Presses the guide's OK on each of its pages.
    /// </summary>
    static void Guide(GameRun game, int pages)
    {
        // Each page must appear within 5 seconds; the test waits 0.4 seconds after it appears
        // before pressing OK.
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
        // A new run logs in a new user, so setup changes only that user.
        game.Login();
        User user;
        // The server's state is changed under its Sync lock, the lock the tests take around every
        // read or write of server data.
        lock (game.Server.Sync)
        {
            user = game.Me;
            setup?.Invoke(user);
            // Half a second for the match and the bot, and no step time, keep the battle short;
            // the rules belong to this run's server only.
            game.Server.Rules.MatchSeconds = 0.5;
            game.Server.Rules.BotSeconds = 0.5;
            game.Server.Rules.StepSeconds = 0;
        }
        game.Run("click Canvas/CUI/btn_Match");
        // A new user sees all three guide pages on its first match.
        Guide(game, 3);
        Assert.True(game.Until(BoardShown));
        // Returns the server's live record, so values read later change as the game goes on.
        return user;
    }

    /// <summary>
    /// Taps the tiles in turn until the settlement shows.
    /// </summary>
    static void PlayOut(GameRun game)
    {
        Transform tiles = GameObject.Find("BattleCanvas/catsGrid").transform;
        // At most 80 taps, half a second apart, going round the tiles by i % childCount: with 16
        // tiles the 17th tap is tile 0 again. The loop stops as soon as the settlement shows.
        for (int i = 0; i < 80 && GameObject.Find(Settlement) == null; i++)
        {
            game.Run("click BattleCanvas/catsGrid/" + tiles.GetChild(i % tiles.childCount).name);
            game.Run("wait 0.5");
        }
        // Fails the test if 80 taps did not end the battle.
        Assert.NotNull(GameObject.Find(Settlement));
    }

    /// <summary>
    /// Reads the private onRoundDatas of the BattleManager singleton and returns the same
    /// dictionary, not a copy.
    /// </summary>
    static Dictionary<int, BattleData.OnRound> Rounds()
        => (Dictionary<int, BattleData.OnRound>)typeof(BattleManager).GetField("onRoundDatas", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(BattleManager.Instance());

    /// <summary>
    /// Sets a non-public instance field looked up on the target's runtime type; a private field
    /// declared on a base class is not found this way.
    /// </summary>
    static void Set(object target, string field, object value)
        => target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);

    /// <summary>
    /// How many dispatcher entries for these messages belong to this receiver.
    /// </summary>
    static int Listeners(object receiver, params string[] msgs)
    {
        // The dispatcher's static listeners table, keyed by message.
        IDictionary all = (IDictionary)typeof(MsgDispatcher).GetField("listeners", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        // Messages with no entry are skipped; entries are matched to the receiver by reference
        // through their public receiver field and counted over all the given messages, so two
        // messages with one entry each give 2.
        return msgs.Where(all.Contains).SelectMany(m => ((IEnumerable)all[m]).Cast<object>()).Count(l => l.GetType().GetField("receiver").GetValue(l) == receiver);
    }

    /// <summary>
    /// CameraControl, G: easing home after a zoom brings the view size back up to ViewSize, never past it.
    /// </summary>
    [Fact]
    public void TheCameraEasingHomeAfterAZoomNeverGrowsPastItsViewSize()
    {
        using (GameRun game = new GameRun(false))
        {
            // A bare engine, with no game scene or server, is stepped once before objects are
            // made.
            Host.Step();
            GameObject go = new GameObject("FightCamera");
            Camera camera = go.AddComponent<Camera>();
            CameraControl control = go.AddComponent<CameraControl>();
            control.TargetOne = new GameObject("TargetOne").transform;
            control.TargetTwo = new GameObject("TargetTwo").transform;
            control.TargetTwo.position = new Vector3(10, 0, 0);
            control.MoveSpeed = 0.3f;
            control.ZoomInRate = 1;
            Host.Step();
            // As F leaves it: moved 10 away from home and zoomed in to half the view; then G is pressed.
            go.transform.position = new Vector3(0, 0, -10);
            camera.orthographicSize = 9.75f;
            // The private fields are forced to the state the F key leaves: a small view of 9.75,
            // 10 units from home, and easing home (back) turned on.
            Set(control, "SmallViewSize", 9.75f);
            Set(control, "zoomOutOriginalDistance", 10f);
            Set(control, "back", true);
            float largest = 0;
            // Records the largest orthographic size seen on every poll until the camera is back at
            // the origin.
            Assert.True(game.Until(() => { largest = Math.Max(largest, camera.orthographicSize); return go.transform.position == Vector3.zero; }, 5));
            // The size may only grow from 9.75 and never past ViewSize.
            Assert.InRange(largest, 9.75f, control.ViewSize);
        }
    }

    /// <summary>
    /// SoldierCard: a card in a row away from the world origin reaches its target in the row and stops there.
    /// </summary>
    [Fact]
    public void ACardInARowAwayFromTheOriginSettlesOnItsTarget()
    {
        using (GameRun game = new GameRun(false))
        {
            Host.Step();
            GameObject row = new GameObject("Row");
            // The row is put far from the world origin so that local and world positions differ.
            row.transform.position = new Vector3(300, 200, 0);
            GameObject go = new GameObject("soldierCard1_1");
            go.transform.SetParent(row.transform, false);
            go.transform.localPosition = new Vector3(0, -150, 0);
            SoldierCard card = go.AddComponent<SoldierCard>();
            card.CardRoot = (RectTransform)row.transform;
            card.Index = 0;
            card.TargetPos = new Vector3(40, 0, 0);
            // The card must reach the target exactly in the row's local space, (40, 0, 0), not in
            // world space.
            Assert.True(game.Until(() => go.transform.localPosition.Equals(new Vector3(40, 0, 0)), 5));
            Assert.Equal(Vector3.one, go.transform.localScale);
        }
    }

    /// <summary>
    /// SoldierShadow: a shadow that starts on the ground under a raised soldier stays on the ground.
    /// </summary>
    [Fact]
    public void AShadowStaysOnTheGroundUnderASoldierAwayFromTheOrigin()
    {
        using (GameRun game = new GameRun(false))
        {
            Host.Step();
            GameObject soldier = new GameObject("Soldier");
            soldier.transform.position = new Vector3(5, 2, 5);
            GameObject shadow = new GameObject("Shadow");
            shadow.transform.SetParent(soldier.transform, false);
            // The shadow starts at world height 0: the soldier at y = 2 plus the local -2.
            shadow.transform.localPosition = new Vector3(0, -2, 0);
            shadow.AddComponent<SoldierShadow>();
            Host.Step();
            // Moving the soldier to (6, 3, 5) would lift a plain child to y = 1; SoldierShadow
            // must keep it at y = 0 while x follows to 6.
            soldier.transform.position = new Vector3(6, 3, 5);
            Host.Step();
            Assert.Equal(0f, shadow.transform.position.y, 3);
            Assert.Equal(6f, shadow.transform.position.x, 3);
        }
    }

    /// <summary>
    /// test (drag lines): a drag after the first line draws a line of its own that follows the pointer.
    /// </summary>
    [Fact]
    public void EachDragDrawsALineOfItsOwnBesideTheFirstOne()
    {
        using (GameRun game = new GameRun(false))
        {
            Host.Step();
            test drawer = Host.CreateBlank("DrawLine").AddComponent<test>();
            // One drag, from the origin to (2, 2); the newest line must hold two points, one for
            // each pointer position.
            drawer.OnPointerDragBegin(Vector3.zero);
            drawer.OnPointerDragging(new Vector3(2, 2, 0));
            LineRenderer drawn = drawer.lines[drawer.lines.Count - 1];
            Assert.NotNull(drawn);
            Assert.Equal(2, drawn.positionCount);
            // Two LineRenderers under drawer.line: the first line and the one this drag made.
            Assert.Equal(2, drawer.line.GetComponentsInChildren<LineRenderer>().Length);
        }
    }

    /// <summary>
    /// Aim: once its object is destroyed the dispatcher no longer holds or calls its aim handlers.
    /// </summary>
    [Fact]
    public void ADestroyedAimNoLongerReceivesAimMessages()
    {
        using (GameRun game = new GameRun(false))
        {
            Host.Step();
            GameObject go = Host.CreateBlank("aimPoint");
            Aim aim = go.AddComponent<Aim>();
            Host.Step();
            // Before destruction the aim has exactly one entry for each of its two messages.
            Assert.Equal(2, Listeners(aim, SysDefine.Events.StartAimming, SysDefine.Events.StopAimming));
            UnityEngine.Object.Destroy(go);
            // Destroy takes effect in the next frame, so the engine is stepped before counting
            // again.
            Host.Step();
            Assert.Equal(0, Listeners(aim, SysDefine.Events.StartAimming, SysDefine.Events.StopAimming));
        }
    }

    /// <summary>
    /// Aim: a line that bounces more often than its fifteen points hold is drawn up to the last point, without an error.
    /// </summary>
    [Fact]
    public void AnAimLineWithMoreBouncesThanItsPointsHoldEndsAtTheLastPoint()
    {
        using (GameRun game = new GameRun(false))
        {
            Host.Step();
            // The camera is tagged MainCamera so the aim can find the main camera.
            GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
            cam.AddComponent<Camera>();
            GameObject go = Host.CreateBlank("aimPoint");
            Aim aim = go.AddComponent<Aim>();
            aim.isMatch = true;
            aim.Length = 100;
            Host.Step();
            // Starts aiming by sending the message the aim listens for, with this test as sender.
            MsgDispatcher.SendLogicMsg(this, SysDefine.Events.StartAimming);
            new GameObject("Wall").transform.position = new Vector3(0, 0, 5);
            // A touch on the wall while aiming: every ray of the line hits it again.
            game.Run("click Wall");
            // The line's point count stays at 15, its full size, however many bounces there are.
            Assert.Equal(15, go.GetComponent<LineRenderer>().positionCount);
        }
    }

    /// <summary>
    /// Fight.ManageWeaponPool: Create with a pooled weapon of that type sets the type on the reused weapon, not on the prefab.
    /// </summary>
    [Fact]
    public void AWeaponTakenFromThePoolGetsTheTypeAndThePrefabKeepsItsOwn()
    {
        using (GameRun game = new GameRun(false))
        {
            Host.Step();
            Fight fight = new GameObject("Fight").AddComponent<Fight>();
            GameObject pooled = Host.CreateBlank("Bread");
            pooled.AddComponent<Weapon>();
            GameObject prefab = Host.CreateBlank("BreadPrefab");
            prefab.AddComponent<Weapon>();
            // Cancel puts the pooled object into the pool under type 3.
            fight.ManageWeaponPool(WeaponCommand.Cancel, 3, null, pooled);
            // Create for type 3 must take the pooled object, activate it and set its type, leaving
            // the prefab's Weapon at its default 0.
            fight.ManageWeaponPool(WeaponCommand.Create, 3, new GameObject("Hand").transform, prefab);
            Assert.True(pooled.activeSelf);
            Assert.Equal(3, pooled.GetComponent<Weapon>().Type);
            Assert.Equal(0, prefab.GetComponent<Weapon>().Type);
        }
    }

    /// <summary>
    /// Soldier.CatchUpChariot: a soldier close to the chariot in the TopOfJump state starts its landing.
    /// </summary>
    [Fact]
    public void ASoldierCatchingUpInTheTopOfJumpStateStartsItsLanding()
    {
        using (GameRun game = new GameRun(false))
        {
            Host.Step();
            GameObject go = Host.CreateBlank("Knight");
            Soldier soldier = go.AddComponent<Soldier>();
            // One frame runs before the Animator is read and the trigger set.
            Host.Step();
            Animator ani = go.GetComponent<Animator>();
            ani.SetTrigger("TopOfJump");
            soldier.CatchUpChariot(new Vector3(0, 0, 0.5f));
            // Reads the private bools table of the Animator class to see which bool the soldier
            // set.
            Dictionary<string, bool> bools = (Dictionary<string, bool>)typeof(Animator).GetField("bools", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ani);
            Assert.True(bools.TryGetValue("JumpToGround", out bool landing) && landing);
        }
    }
}
