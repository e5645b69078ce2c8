// Stand-in for the game's server: matchmaking, the cat-domino battle (against a bot of its own or a friend) and its settlement; see README.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GameServerStub
{
    /// <summary>The seed's "Battle" settings: the stage sent in OnFight, the bot, the rewards and the timing (seconds).</summary>
    public class BattleRules
    {
        public string Name, BotName, BotPetId;
        public int Lv, Max_X, Max_Y, Damage, Countdown_Max, Hit_Min, FightAnimationAttackCountdown, AnimationStartFightCountdown, StartFightCountdown;
        public int Seed, WinExp, LoseExp, WinCoin, LoseCoin;
        public double Size, Offer, TopMargin, Empty, MatchSeconds, StartSeconds, StepSeconds, BotSeconds;
    }

    public partial class GameServer
    {
        /// <summary>The battle settings read from the seed; a test may change them before a match.</summary>
        public BattleRules Rules;
        private readonly Dictionary<User, Battle> battles = new Dictionary<User, Battle>();
        /// <summary>Users waiting for an opponent, each with the number of its match request.</summary>
        private readonly Dictionary<User, int> matching = new Dictionary<User, int>();
        /// <summary>The coins of a user's last settle, which one ad may double.</summary>
        private readonly Dictionary<User, int> adCoins = new Dictionary<User, int>();
        private int battleCount, matchCount;

        /// <summary>One side of a battle: a user on its connection, or the bot (User null).</summary>
        private class Side
        {
            public User User;
            public Conn Conn;
            public string Id, Name, PetId, PetName;
            public int Lv, PetLv, Hp, Damage;
            public bool Gone;
        }

        private class Battle
        {
            public Side[] Sides;
            /// <summary>The stage's cats, kept as a foster board so that the foster board's chain (GameState.cs) plays them.</summary>
            public Foster Board = new Foster();
            public Random Rng;
            /// <summary>Turn: the side to fire; Step: bumped on each change, so that a stale timer does nothing.</summary>
            public int Turn, TurnNum, Step;
            public bool Over, Friend;
        }

        private void AddBattleHandlers()
        {
            Rules = seed.Battle;
            handlers["Catdomino/HD_Match"] = Match;
            handlers["Catdomino/HD_CancelMatch"] = x => matching.Remove(x.User) ? string.Empty : "没有正在进行的匹配";
            handlers["Catdomino/HD_Fire"] = Fire;
            handlers["Catdomino/HD_ExitRoom"] = x => Leave(x, x.User, false);
            handlers["Catdomino/HD_ADReward"] = ADReward;
        }

        /// <summary>Leaves any battle and waits MatchSeconds for an opponent: the bot, unless the request was cancelled or made again.</summary>
        private string Match(Ctx x)
        {
            User u = x.User;
            Conn c = x.Conn;
            Leave(x, u, false);
            int number = matching[u] = ++matchCount;
            Later(Rules.MatchSeconds, y =>
            {
                if (matching.TryGetValue(u, out int n) && n == number && !c.Closed)
                {
                    StartBattle(y, c, null);
                }
            });
            return string.Empty;
        }

        /// <summary>
        /// Starts a battle of inviter's user (who fires first) against invited's, or against the bot when
        /// invited is null: ends their matching and any battle they are in, and pushes each side its
        /// OnFight (in x's pushes, which go out after x's reply).
        /// </summary>
        private void StartBattle(Ctx x, Conn inviter, Conn invited)
        {
            BattleRules r = Rules;
            Battle bt = new Battle { Friend = invited != null, Rng = new Random(r.Seed + ++battleCount) };
            AddCats(bt.Rng, r.Max_X, r.Max_Y, r.Empty, bt.Board.Nodes, null);
            Side bot = new Side { Id = "bot-" + battleCount, Name = r.BotName, Lv = inviter.User.Lv };
            bt.Sides = new[] { NewSide(inviter, null), NewSide(invited, invited != null ? null : bot) };
            foreach (Side s in bt.Sides.Where(s => s.User != null))
            {
                Leave(x, s.User, false);
                matching.Remove(s.User);
                adCoins.Remove(s.User);
                battles[s.User] = bt;
            }
            for (int i = 0; i < 2; i++)
            {
                Side me = bt.Sides[i], other = bt.Sides[1 - i];
                Send(x, me, "OnFight", new
                {
                    playerA = new { User_Id = me.Id, me.Name, me.Lv },
                    playerB = new { User_Id = other.Id, other.Name, other.Lv },
                    roleA = new { Name = me.PetName, me.Hp, Lv = me.PetLv, Pet_Id = me.PetId, me.Damage },
                    roleB = new { Name = other.PetName, other.Hp, Lv = other.PetLv, Pet_Id = other.PetId, other.Damage },
                    isFirst = i == bt.Turn ? 1 : 0,
                    stage = new
                    {
                        r.Lv, r.Name, r.Max_X, r.Max_Y, r.Size, r.Offer, r.TopMargin, r.Damage, r.Countdown_Max, r.Hit_Min,
                        r.FightAnimationAttackCountdown, r.AnimationStartFightCountdown, r.StartFightCountdown, nodes = bt.Board.Nodes,
                    },
                });
            }
            Await(bt, r.StartSeconds);
        }

        /// <summary>A user's side with its fighting pet, or the bot's with the seed's pet at its opponent's level.</summary>
        private Side NewSide(Conn c, Side bot)
        {
            Side s = bot ?? new Side { User = c.User, Conn = c, Id = c.User.UserId, Name = c.User.Name, Lv = c.User.Lv };
            s.PetId = bot != null ? Rules.BotPetId : s.User.FightPetId;
            s.PetLv = bot != null ? bot.Lv : PetLv(s.User, s.PetId);
            PetDef d = Pet(s.PetId);
            s.PetName = d.Name;
            (s.Hp, s.Damage) = Stats(d, s.PetLv);
            return s;
        }

        /// <summary>A shot of the user whose turn it is, at a tile of the board.</summary>
        private string Fire(Ctx x)
        {
            Battle b;
            if (!battles.TryGetValue(x.User, out b))
            {
                // The client still shows a battle that is gone here: it ends it as a disconnect.
                Push(x, "OnFightSync", new { });
                return "不在战斗中";
            }
            int px = Int(x.Body, "Pos_X"), py = Int(x.Body, "Pos_Y");
            Node n = NodeAt(b.Board, px, py);
            if (b.Sides[b.Turn].User != x.User)
            {
                return "还没轮到你";
            }
            if (n == null)
            {
                return "这里没有猫";
            }
            Shoot(x, b, n);
            return string.Empty;
        }

        /// <summary>The side whose turn it is fires: a chain of Hit_Min cats or more deals the role's damage plus the stage's for each further cat.</summary>
        private void Shoot(Ctx x, Battle b, Node n)
        {
            Side f = b.Sides[b.Turn], t = b.Sides[1 - b.Turn];
            int px = n.Pos_X, py = n.Pos_Y, count = Chain(b.Board, n);
            int damage = count >= Rules.Hit_Min ? f.Damage + Rules.Damage * (count - Rules.Hit_Min) : 0;
            t.Hp = Math.Max(0, t.Hp - damage);
            Round(x, b, f.Id, px, py, count, damage, 1 - b.Turn, t.Hp == 0 ? 1 : 0, -1);
            if (t.Hp == 0)
            {
                Settle(x, b, b.Turn, -1, false);
                return;
            }
            b.Turn = 1 - b.Turn;
            // The other side's time starts once the client has played the chain.
            Await(b, 1 + Rules.StepSeconds * count);
        }

        /// <summary>
        /// Sends one OnRound to each side: hit is the side that took the shot, turn the side whose turn
        /// comes after a round with no shot (-1 for a shot).
        /// </summary>
        private void Round(Ctx x, Battle b, string fireUser, int px, int py, int count, int damage, int hit, int over, int turn)
        {
            b.TurnNum++;
            for (int i = 0; i < 2; i++)
            {
                Send(x, b.Sides[i], "OnRound", new
                {
                    Fire_User = fireUser, Pos_X = px, Pos_Y = py, Attacked_User = i == hit ? 0 : 1, Pathways_Count = count,
                    Damage = damage, Is_Over = over, Is_TimeOut = turn < 0 ? -1 : turn == i ? 1 : 0, Turn_Num = b.TurnNum,
                });
            }
        }

        /// <summary>Waits for the side whose turn it is: the bot fires at a tile of its choice, a user who does not fire in Countdown_Max loses the turn.</summary>
        private void Await(Battle b, double delay)
        {
            int step = ++b.Step;
            bool bot = b.Sides[b.Turn].User == null;
            Later(delay + (bot ? Rules.BotSeconds : Rules.Countdown_Max), x =>
            {
                if (b.Step != step || b.Over)
                {
                    return;
                }
                for (int i = 0; i < 2; i++)
                {
                    if (b.Sides[i].User != null && b.Sides[i].Conn.Closed)
                    {
                        Quit(x, b, i, true);
                        return;
                    }
                }
                if (bot)
                {
                    Shoot(x, b, b.Board.Nodes[b.Rng.Next(b.Board.Nodes.Count)]);
                    return;
                }
                b.Turn = 1 - b.Turn;
                Round(x, b, string.Empty, 0, 0, 0, 0, -1, 0, b.Turn);
                Await(b, 0);
            });
        }

        /// <summary>A user's leaving (exit, a new match, a lost connection) ends its battle: the other side wins.</summary>
        private string Leave(Ctx x, User u, bool offline)
        {
            Battle b;
            if (battles.TryGetValue(u, out b))
            {
                Quit(x, b, b.Sides[0].User == u ? 0 : 1, offline);
            }
            return string.Empty;
        }

        private void Quit(Ctx x, Battle b, int i, bool offline)
        {
            b.Sides[i].Gone = true;
            Round(x, b, string.Empty, 0, 0, 0, 0, -1, 1, 1 - i);
            Settle(x, b, 1 - i, i, offline);
        }

        /// <summary>
        /// Ends the battle: each user who stayed gets the winner's or the loser's experience (a level for
        /// each ExpPerLv) and coins, its OnSettle and its new profile (OnLogin); one who left gets nothing.
        /// </summary>
        private void Settle(Ctx x, Battle b, int winner, int quitter, bool offline)
        {
            b.Over = true;
            for (int i = 0; i < 2; i++)
            {
                User u = b.Sides[i].User;
                if (u == null)
                {
                    continue;
                }
                if (battles.TryGetValue(u, out Battle cur) && cur == b)
                {
                    battles.Remove(u);
                }
                if (i == quitter)
                {
                    continue;
                }
                int exp = i == winner ? Rules.WinExp : Rules.LoseExp, coin = i == winner ? Rules.WinCoin : Rules.LoseCoin;
                int lv = u.Lv, before = u.Exp;
                u.Coin += coin;
                for (u.Exp += exp; u.Exp >= seed.ExpPerLv; u.Exp -= seed.ExpPerLv)
                {
                    u.Lv++;
                }
                adCoins[u] = coin;
                Send(x, b.Sides[i], "OnSettle", new
                {
                    Exp = exp, BeforeLv = lv, BeforeExp = before, BeforeExpMax = seed.ExpPerLv, AfterLv = u.Lv, AfterExp = u.Exp,
                    AfterExpMax = seed.ExpPerLv, Coin = coin, Is_Offline = offline ? 1 : 0, Is_Exit = quitter >= 0 ? 1 : 0,
                    Is_Friend = b.Friend ? 1 : 0, Winner_User_Id = b.Sides[winner].Id, Turn_Num = b.TurnNum, Is_AD = coin > 0 ? 1 : 0,
                });
                Send(x, b.Sides[i], "OnLogin", LoginBody(u, 0));
            }
        }

        /// <summary>Watching the ad pays the last settle's coins once more.</summary>
        private string ADReward(Ctx x)
        {
            int coin;
            if (!adCoins.TryGetValue(x.User, out coin))
            {
                return "没有可以翻倍的奖励";
            }
            adCoins.Remove(x.User);
            x.User.Coin += coin;
            Coins(x);
            return string.Empty;
        }

        /// <summary>A push to a side that is a user still in the battle.</summary>
        private static void Send(Ctx x, Side s, string topic, object body)
        {
            if (s.User != null && !s.Gone && !s.Conn.Closed)
            {
                x.Pushes.Add(Tuple.Create(s.Conn, "Catdomino/" + topic, body));
            }
        }

        /// <summary>Runs act after a delay, holding the state, then sends its pushes.</summary>
        private void Later(double seconds, Action<Ctx> act)
        {
            Task.Delay(TimeSpan.FromSeconds(seconds)).ContinueWith(_ =>
            {
                lock (Sync)
                {
                    Ctx x = new Ctx();
                    try
                    {
                        act(x);
                    }
                    catch (Exception ex)
                    {
                        Log?.Invoke("battle timer failed: " + ex);
                        x.Pushes.Clear();
                    }
                    Flush(x);
                }
            });
        }
    }
}
