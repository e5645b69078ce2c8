// Stand-in for the game's server: its state (seeded from seed.json) and the request handlers; see README.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace GameServerStub
{
    /// <summary>A player as the server keeps it; Pets maps Pet_Id to its level.</summary>
    public class User
    {
        public string UserId, Password, FightPetId, Name = string.Empty;
        public int Lv = 1, Coin, Exp;
        public Dictionary<string, int> Pets = new Dictionary<string, int>();
        public List<string> Friends = new List<string>(), Orders = new List<string>();
        public Foster Foster;
    }

    /// <summary>A user's foster board and its counters.</summary>
    public class Foster
    {
        public int Collect, Left, Turn, Total;
        /// <summary>Unix seconds when the touches are refilled, -1 while some are left.</summary>
        public long NextTime = -1;
        public bool Running;
        public List<Node> Nodes = new List<Node>();
        public Node NodeNext;
    }

    public class Node
    {
        public int Pos_X, Pos_Y, Type, Direction_X, Direction_Y;
    }

    public class FriendRequest
    {
        public string Guid, From, To;
    }

    /// <summary>A friendly-match invite, open until its time is up.</summary>
    public class MatchInvite
    {
        public string From, To;
        public DateTime Until;
    }

    internal class Seed
    {
        public int StartCoin, ExpPerLv, InviteTimeout;
        public List<PetDef> Pets;
        public Dictionary<string, List<GoodDef>> Malls;
        public List<User> Users;
        public NewUserDef NewUser;
        public BoardDef Board;
        public BattleRules Battle;
    }

    internal class PetDef
    {
        public string Pet_Id, Name;
        public int Hp, Damage, HpUp, DamageUp, Hp_Max, Damage_Max, UpCoin;
    }

    internal class GoodDef
    {
        public string id, pet, name, desc, icon;
        public double price;
        public int discount, coin;
    }

    internal class NewUserDef
    {
        public string FightPetId, RequestFrom;
        public List<string> Friends;
    }

    internal class BoardDef
    {
        public int Max_X, Max_Y, CoinMax, Left, Seed, CoinPerCat, Refill;
        public double Size, Offer, TopMargin, Empty;
    }

    public partial class GameServer
    {
        public const string MallGold = "10000";
        public const string MallPets = "10001";
        private static readonly int[,] directions = { { 1, 0 }, { -1, 0 }, { 0, 1 }, { 0, -1 } };

        /// <summary>Every user by User_Id (seed users first).</summary>
        public readonly Dictionary<string, User> Users = new Dictionary<string, User>();
        /// <summary>Friend requests not yet answered.</summary>
        public readonly List<FriendRequest> Requests = new List<FriendRequest>();
        /// <summary>Friendly-match invites not yet agreed.</summary>
        public readonly List<MatchInvite> Invites = new List<MatchInvite>();
        private readonly HashSet<string> orders = new HashSet<string>();
        private readonly Seed seed;
        private readonly Dictionary<string, Func<Ctx, string>> handlers;

        /// <summary>One request being handled: its pushes are sent after its reply.</summary>
        private class Ctx
        {
            public Conn Conn;
            public JsonElement Body;
            public readonly List<Tuple<Conn, string, object>> Pushes = new List<Tuple<Conn, string, object>>();
            public User User { get { return Conn.User; } }
        }

        public GameServer()
        {
            string dir = Path.GetDirectoryName(typeof(GameServer).Assembly.Location);
            seed = JsonSerializer.Deserialize<Seed>(File.ReadAllText(Path.Combine(dir, "seed.json")), json);
            foreach (User u in seed.Users)
            {
                Users[u.UserId] = u;
            }
            // Requests are keyed by "Module/HD_Name"; a handler returns the reply's error text ("" for success).
            handlers = new Dictionary<string, Func<Ctx, string>>
            {
                ["Login/HD_Login_Ice"] = LoginIce,
                ["Login/HD_Login"] = LoginName,
                ["Catdomino/HD_Profile"] = Profile,
                ["Catdomino/HD_FriendList"] = FriendList,
                ["Catdomino/HD_RankList"] = RankList,
                ["Catdomino/HD_FosterCatList"] = FosterCatList,
                ["Catdomino/HD_Buy"] = Buy,
                ["Catdomino/HD_PetLvUp"] = PetLvUp,
                ["Catdomino/HD_PetSetFight"] = PetSetFight,
                ["Catdomino/HD_FosterStart"] = FosterStart,
                ["Catdomino/HD_FosterTouch"] = FosterTouch,
                ["Catdomino/HD_FosterStop"] = FosterStop,
                ["Catdomino/HD_UserSearch"] = UserSearch,
                ["Catdomino/HD_FriendAdd"] = FriendAdd,
                ["Catdomino/HD_FriendAgree"] = FriendAgree,
                ["Catdomino/HD_MatchFriend"] = MatchFriend,
                ["Catdomino/HD_AgreeMatchFriend"] = AgreeMatchFriend,
            };
            AddBattleHandlers();
        }

        /// <summary>
        /// "Module/HD_Name/uuid" is a request answered on the same topic; "Module/HD_Name" a
        /// notification with no reply.
        /// </summary>
        private void Handle(Conn c, string topic, string body)
        {
            Log?.Invoke("<- " + topic + " " + body);
            string[] parts = topic.Split('/');
            string key = parts.Length > 1 ? parts[0] + "/" + parts[1] : topic;
            lock (Sync)
            {
                Ctx x = new Ctx { Conn = c };
                string error;
                Func<Ctx, string> handler;
                try
                {
                    x.Body = JsonDocument.Parse(body).RootElement.Clone();
                    if (!handlers.TryGetValue(key, out handler))
                    {
                        error = "未知请求: " + key;
                    }
                    else if (c.User == null && parts[0] != "Login")
                    {
                        if (parts.Length == 2 && !c.Deferred.Any(d => d.Item1 == topic))
                        {
                            c.Deferred.Add(Tuple.Create(topic, body));
                        }
                        error = "请先登录";
                    }
                    else
                    {
                        error = handler(x) ?? string.Empty;
                    }
                }
                catch (Exception ex)
                {
                    error = "服务器错误: " + ex.Message;
                    x.Pushes.Clear();
                }
                if (parts.Length > 2)
                {
                    Enqueue(c, topic, new { Error = error }, true);
                }
                Flush(x);
                if (c.User != null && c.Deferred.Count > 0)
                {
                    List<Tuple<string, string>> deferred = new List<Tuple<string, string>>(c.Deferred);
                    c.Deferred.Clear();
                    foreach (Tuple<string, string> d in deferred)
                    {
                        Handle(c, d.Item1, d.Item2);
                    }
                }
            }
        }

        /// <summary>Sends the pushes a handler made, in order.</summary>
        private void Flush(Ctx x)
        {
            foreach (Tuple<Conn, string, object> p in x.Pushes)
            {
                Enqueue(p.Item1, p.Item2, p.Item3, false);
            }
        }

        private static void Push(Ctx x, string topic, object body) => x.Pushes.Add(Tuple.Create(x.Conn, "Catdomino/" + topic, body));

        /// <summary>A push to every connection where that user is logged in.</summary>
        private void PushTo(Ctx x, User u, string topic, object body)
        {
            foreach (Conn c in conns.Where(c => c.User == u))
            {
                x.Pushes.Add(Tuple.Create(c, "Catdomino/" + topic, body));
            }
        }

        /// <summary>Tells the online friends of u that u came online or went offline.</summary>
        private void Tell(User u, string topic)
        {
            foreach (Conn c in conns.Where(c => c.User != null && u.Friends.Contains(c.User.UserId)))
            {
                Enqueue(c, "Catdomino/" + topic, new { User_Id = u.UserId }, false);
            }
        }

        private static int Int(JsonElement e, string name) => int.TryParse(Str(e, name), out int v) ? v : -1;

        private static string Str(JsonElement e, string name)
        {
            JsonElement v;
            if (e.ValueKind != JsonValueKind.Object || !e.TryGetProperty(name, out v) || v.ValueKind == JsonValueKind.Null)
            {
                return string.Empty;
            }
            return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
        }

        private bool Online(User u) => conns.Any(c => c.User == u);

        /// <summary>The ranking score: all the experience a user has gained.</summary>
        private int Score(User u) => (u.Lv - 1) * seed.ExpPerLv + u.Exp;

        private List<User> Ranked() => Users.Values.OrderByDescending(Score).ThenBy(u => u.UserId, StringComparer.Ordinal).ToList();

        private PetDef Pet(string id) => seed.Pets.FirstOrDefault(p => p.Pet_Id == id) ?? seed.Pets[0];

        private static int PetLv(User u, string id) => id != null && u.Pets.TryGetValue(id, out int lv) ? lv : 1;

        // ---- login ----

        private string LoginIce(Ctx x)
        {
            string id = Str(x.Body, "User_Id").Trim();
            return id.Length == 0 ? "User_Id 不能为空" : Login(x, id, null);
        }

        /// <summary>The userName is the User_Id; the first login sets the password of a user that has none.</summary>
        private string LoginName(Ctx x)
        {
            string name = Str(x.Body, "userName").Trim();
            string password = Str(x.Body, "passWord");
            if (name.Length == 0)
            {
                return "用户名不能为空";
            }
            User u;
            if (Users.TryGetValue(name, out u) && u.Password != null && u.Password != password)
            {
                return "密码错误";
            }
            return Login(x, name, password);
        }

        private string Login(Ctx x, string id, string password)
        {
            User u;
            bool isNew = !Users.TryGetValue(id, out u);
            if (isNew)
            {
                u = NewUser(id);
            }
            u.Password ??= password;
            bool wasOnline = Online(u);
            x.Conn.User = u;
            if (!wasOnline)
            {
                Tell(u, "OnOtherOnline");
            }
            Push(x, "OnLogin", LoginBody(u, isNew ? 1 : 0));
            Push(x, "OnMallGoods", MallBody(u, MallGold));
            Push(x, "OnMallGoods", MallBody(u, MallPets));
            Push(x, "OnGetMyPets", PetsBody(u));
            Push(x, "OnFriendApplyList", ApplyListBody(u));
            // The friend and rank tabs have their lists at once, not only after the game's first poll.
            Push(x, "OnFriendList", FriendListBody(u));
            Push(x, "OnRankList", RankBody());
            return string.Empty;
        }

        /// <summary>A new user: no name yet, the seed's coins, its first pet, its friends and one request to answer.</summary>
        private User NewUser(string id)
        {
            NewUserDef d = seed.NewUser;
            User u = new User { UserId = id, Coin = seed.StartCoin, FightPetId = d.FightPetId };
            u.Pets[d.FightPetId] = 1;
            Users[id] = u;
            foreach (string f in d.Friends.Where(Users.ContainsKey))
            {
                u.Friends.Add(f);
                Users[f].Friends.Add(id);
            }
            if (d.RequestFrom != null && Users.ContainsKey(d.RequestFrom))
            {
                Requests.Add(new FriendRequest { Guid = Guid.NewGuid().ToString(), From = d.RequestFrom, To = id });
            }
            return u;
        }

        private object LoginBody(User u, int first)
        {
            int rank = Ranked().IndexOf(u) + 1;
            return new
            {
                is_first = first,
                profile = new { User_Id = u.UserId, u.Name, Rank = rank, u.Lv, u.Coin, u.Exp, AfterExp = seed.ExpPerLv },
            };
        }

        private string Profile(Ctx x)
        {
            string name = Str(x.Body, "nickname").Trim();
            if (name.Length == 0)
            {
                return "昵称不能为空";
            }
            x.User.Name = name;
            Coins(x);
            Push(x, "OnRankList", RankBody());
            return string.Empty;
        }

        // ---- mall and pets ----

        private object MallBody(User u, string mallId)
        {
            object[] goods = seed.Malls[mallId].Select(g => (object)new
            {
                g.id, g.desc, g.name, g.icon, g.price, g.discount,
                ispay = g.pet != null && u.Pets.ContainsKey(g.pet) ? 1 : 0,
            }).ToArray();
            return new { code = "200", obj = new { mall_id = mallId, goods } };
        }

        private object PetsBody(User u)
        {
            object[] pets = u.Pets.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => PetInfo(p.Key, p.Value)).ToArray();
            return new { MyPets = pets, u.FightPetId };
        }

        /// <summary>A pet's values at a level: the base plus one step a level, up to the maximum.</summary>
        private object PetInfo(string id, int lv)
        {
            PetDef d = Pet(id);
            (int hp, int damage) = Stats(d, lv);
            return new
            {
                d.Name, d.Damage_Max, d.Hp_Max, Damage = damage, Hp = hp,
                Lv = lv, Pet_Id = id, UpCoin = UpCoin(d, lv),
            };
        }

        /// <summary>A pet's Hp and Damage at a level: the base plus one step a level, up to the maximum.</summary>
        private static (int Hp, int Damage) Stats(PetDef d, int lv)
        {
            return (Math.Min(d.Hp + (lv - 1) * d.HpUp, d.Hp_Max), Math.Min(d.Damage + (lv - 1) * d.DamageUp, d.Damage_Max));
        }

        /// <summary>The next level's cost; 0 once Hp and Damage are both at their maximum (the game shows "max level").</summary>
        private static int UpCoin(PetDef d, int lv)
        {
            (int hp, int damage) = Stats(d, lv);
            return hp >= d.Hp_Max && damage >= d.Damage_Max ? 0 : d.UpCoin * lv;
        }

        private void Coins(Ctx x) => Push(x, "OnLogin", LoginBody(x.User, 0));

        private string PetLvUp(Ctx x)
        {
            User u = x.User;
            string id = Str(x.Body, "pet_id");
            if (!u.Pets.TryGetValue(id, out int lv))
            {
                return "没有这只宠物";
            }
            int cost = UpCoin(Pet(id), lv);
            if (cost == 0)
            {
                return "宠物已满级";
            }
            if (u.Coin < cost)
            {
                return "金币不足";
            }
            u.Coin -= cost;
            u.Pets[id] = lv + 1;
            Push(x, "OnGetMyPets", PetsBody(u));
            Coins(x);
            return string.Empty;
        }

        private string PetSetFight(Ctx x)
        {
            string id = Str(x.Body, "pet_id");
            if (!x.User.Pets.ContainsKey(id))
            {
                return "没有这只宠物";
            }
            x.User.FightPetId = id;
            Push(x, "OnGetMyPets", PetsBody(x.User));
            return string.Empty;
        }

        /// <summary>
        /// An order id (outtradeno) counts once for all users; a second use is an error. A pet of the
        /// pet mall is bought with coins, once.
        /// </summary>
        private string Buy(Ctx x)
        {
            string order = Str(x.Body, "outtradeno");
            if (order.Length > 0)
            {
                if (!orders.Add(order))
                {
                    return "订单已处理: " + order;
                }
                x.User.Orders.Add(order);
                return string.Empty;
            }
            User u = x.User;
            string product = Str(x.Body, "product_id");
            GoodDef g = Str(x.Body, "mall_id") == MallPets ? seed.Malls[MallPets].FirstOrDefault(d => d.id == product) : null;
            if (g == null)
            {
                return "暂不支持购买该商品";
            }
            if (u.Pets.ContainsKey(g.pet))
            {
                return "已经拥有该宠物";
            }
            if (u.Coin < g.price)
            {
                return "金币不足";
            }
            u.Coin -= (int)g.price;
            u.Pets[g.pet] = 1;
            Push(x, "OnMallGoods", MallBody(u, MallPets));
            Push(x, "OnGetMyPets", PetsBody(u));
            Coins(x);
            return string.Empty;
        }

        // ---- friends and ranking ----

        private object ApplyListBody(User u)
        {
            object[] result = Requests.Where(r => r.To == u.UserId && Users.ContainsKey(r.From)).Select(r =>
            {
                User f = Users[r.From];
                return (object)new { r.Guid, Username = f.UserId, AvatorUrl = string.Empty, Nickname = f.Name, f.Lv };
            }).ToArray();
            return new { code = "200", obj = new { result } };
        }

        private object FriendListBody(User u)
        {
            object[] result = u.Friends.Where(Users.ContainsKey).Select(id => Users[id]).Select(f => (object)new
            {
                FriendHeadPortraitUrl = string.Empty, FriendId = f.UserId, FriendName = f.Name,
                UserId = f.UserId, f.Lv, f.Exp, Nickname = f.Name, IsOnline = Online(f) ? 1 : -1,
                PetId = f.FightPetId, PetName = Pet(f.FightPetId).Name, PetLv = PetLv(f, f.FightPetId),
            }).ToArray();
            return new { code = "200", obj = new { result } };
        }

        private string FriendList(Ctx x)
        {
            Push(x, "OnFriendList", FriendListBody(x.User));
            return string.Empty;
        }

        private object RankBody()
        {
            object[] ranklist = Ranked().Select((u, i) => (object)new
            {
                rank_index = i + 1, user_id = u.UserId, score = Score(u).ToString(), nick_name = u.Name,
                headportrait_url = string.Empty, u.Lv, Nickname = u.Name,
            }).ToArray();
            return new { code = "200", msg = string.Empty, obj = new { ranklist } };
        }

        private string RankList(Ctx x)
        {
            Push(x, "OnRankList", RankBody());
            return string.Empty;
        }

        /// <summary>The user's card for a search by User_Id (the IceId a friend request names).</summary>
        private string UserSearch(Ctx x)
        {
            if (!Users.TryGetValue(Str(x.Body, "user_id").Trim(), out User f))
            {
                return "没有找到该用户";
            }
            Push(x, "OnUserInfo", new
            {
                IceId = f.UserId, f.UserId, f.Lv, f.Exp, Nickname = f.Name, IsOnline = Online(f) ? 1 : -1,
                PetId = f.FightPetId, PetName = Pet(f.FightPetId).Name, PetLv = PetLv(f, f.FightPetId),
            });
            return string.Empty;
        }

        private string FriendAdd(Ctx x)
        {
            User u = x.User;
            string id = Str(x.Body, "object_id");
            if (!Users.TryGetValue(id, out User f))
            {
                return "没有找到该用户";
            }
            if (f == u)
            {
                return "不能添加自己为好友";
            }
            if (u.Friends.Contains(id))
            {
                return "你们已经是好友了";
            }
            if (Requests.Any(r => r.From == u.UserId && r.To == id))
            {
                return "已经发送过好友请求";
            }
            Requests.Add(new FriendRequest { Guid = Guid.NewGuid().ToString(), From = u.UserId, To = id });
            PushTo(x, f, "OnFriendApplyList", ApplyListBody(f));
            return string.Empty;
        }

        /// <summary>Accept makes both friends (and drops any request between them); refuse drops the request.</summary>
        private string FriendAgree(Ctx x)
        {
            User u = x.User;
            string answer = Str(x.Body, "respond_result");
            FriendRequest r = Requests.FirstOrDefault(q => q.Guid == Str(x.Body, "request_id") && q.To == u.UserId);
            if (r == null)
            {
                return "好友请求不存在";
            }
            if (answer != "accept" && answer != "refuse")
            {
                return "无效的回复: " + answer;
            }
            Requests.Remove(r);
            if (answer == "accept" && Users.TryGetValue(r.From, out User f) && !u.Friends.Contains(f.UserId))
            {
                u.Friends.Add(f.UserId);
                f.Friends.Add(u.UserId);
                Requests.RemoveAll(q => q.From == u.UserId && q.To == f.UserId);
                PushTo(x, f, "OnFriendList", FriendListBody(f));
            }
            Push(x, "OnFriendApplyList", ApplyListBody(u));
            Push(x, "OnFriendList", FriendListBody(u));
            return string.Empty;
        }

        // ---- friendly match, as far as the invite ----

        private string MatchFriend(Ctx x)
        {
            User u = x.User;
            Invites.RemoveAll(i => i.Until < DateTime.UtcNow || i.From == u.UserId);
            if (!Users.TryGetValue(Str(x.Body, "User_Id"), out User f) || !u.Friends.Contains(f.UserId))
            {
                return "对方不是你的好友";
            }
            if (!Online(f))
            {
                return "好友不在线";
            }
            Invites.Add(new MatchInvite { From = u.UserId, To = f.UserId, Until = DateTime.UtcNow.AddSeconds(seed.InviteTimeout) });
            PushTo(x, f, "OnMatchFriend", new { User_Id = u.UserId, u.Name, agreeTimeOut = seed.InviteTimeout });
            return string.Empty;
        }

        private string AgreeMatchFriend(Ctx x)
        {
            string from = Str(x.Body, "User_Id");
            Invites.RemoveAll(i => i.Until < DateTime.UtcNow);
            MatchInvite invite = Invites.FirstOrDefault(i => i.From == from && i.To == x.User.UserId);
            if (invite == null)
            {
                return "邀请已失效";
            }
            Conn inviter = conns.FirstOrDefault(c => c.User != null && c.User.UserId == from);
            Invites.Remove(invite);
            if (inviter == null)
            {
                return "对方已离线";
            }
            // The battle part (Battle.cs): the inviter fires first.
            StartBattle(x, inviter, x.Conn);
            return string.Empty;
        }

        // ---- foster board ----

        /// <summary>The user's board, made on first use; its touches come back once NextTime has passed.</summary>
        private Foster Board(User u)
        {
            u.Foster ??= NewBoard(u.UserId);
            if (u.Foster.NextTime != -1 && DateTimeOffset.UtcNow.ToUnixTimeSeconds() >= u.Foster.NextTime)
            {
                u.Foster.Left = seed.Board.Left;
                u.Foster.NextTime = -1;
            }
            return u.Foster;
        }

        private string FosterCatList(Ctx x)
        {
            Foster f = Board(x.User);
            BoardDef b = seed.Board;
            Push(x, "OnFosterCatList", new
            {
                collect = f.Collect, next_time = f.NextTime, left = f.Left, b.Max_X, b.Max_Y, b.Size, b.Offer,
                b.CoinMax, b.TopMargin, nodes = f.Nodes, nodeNext = f.NodeNext,
            });
            return string.Empty;
        }

        private string FosterStart(Ctx x)
        {
            Foster f = Board(x.User);
            if (f.Left <= 0)
            {
                return "收获次数已用完, 请稍后再来";
            }
            f.Running = true;
            f.Turn = f.Total = 0;
            return string.Empty;
        }

        /// <summary>
        /// A touch lights the chain from that cat (Chain) and pays CoinPerCat for each cat lit; the
        /// session ends when no touch is left.
        /// </summary>
        private string FosterTouch(Ctx x)
        {
            Foster f = Board(x.User);
            BoardDef b = seed.Board;
            if (!f.Running)
            {
                return "请先开始收获";
            }
            int px = Int(x.Body, "Pos_X"), py = Int(x.Body, "Pos_Y");
            Node n = NodeAt(f, px, py);
            if (n == null)
            {
                return "这里没有猫";
            }
            int coins = Chain(f, n) * b.CoinPerCat;
            f.Turn++;
            f.Left--;
            f.Total += coins;
            f.Collect = Math.Min(b.CoinMax, f.Collect + coins);
            x.User.Coin += coins;
            if (f.Left == 0)
            {
                f.Running = false;
                f.NextTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + b.Refill;
            }
            Push(x, "OnFosterTouch", new { turn = f.Turn, total = f.Total, left = f.Left, is_end = f.Running ? 0 : 1 });
            Coins(x);
            return string.Empty;
        }

        private string FosterStop(Ctx x)
        {
            Foster f = Board(x.User);
            if (!f.Running)
            {
                return "没有正在进行的收获";
            }
            f.Running = false;
            return string.Empty;
        }

        /// <summary>
        /// The chain as the game shows it: each cat reached turns (type 0 clockwise, 1 the other way,
        /// 2 and 3 about), then the chain steps one cell its new way (type 3 two cells; a Direction_Y
        /// of 1 is the row above) until no cat is there. Returns the number of cats lit; a chain that
        /// has run through every state of the board is cut off.
        /// </summary>
        private static int Chain(Foster f, Node n)
        {
            int count = 0;
            while (n != null && count <= 4 * f.Nodes.Count)
            {
                int dx = n.Direction_X, dy = n.Direction_Y;
                n.Direction_X = n.Type == 0 ? dy : n.Type == 1 ? -dy : -dx;
                n.Direction_Y = n.Type == 0 ? -dx : n.Type == 1 ? dx : -dy;
                count++;
                int step = n.Type == 3 ? 2 : 1, nx = n.Pos_X + n.Direction_X * step, ny = n.Pos_Y - n.Direction_Y * step;
                n = NodeAt(f, nx, ny);
            }
            return count;
        }

        private static Node NodeAt(Foster f, int x, int y) => f.Nodes.FirstOrDefault(m => m.Pos_X == x && m.Pos_Y == y);

        /// <summary>
        /// A board from the seed's settings, the same for the same user every time: each cell holds a cat
        /// of type 0..3 facing one way, or stays empty; one empty cell is kept as nodeNext (type -1).
        /// </summary>
        private Foster NewBoard(string userId)
        {
            BoardDef b = seed.Board;
            uint hash = 2166136261;
            foreach (char ch in userId)
            {
                hash = (hash ^ ch) * 16777619;
            }
            Random r = new Random(b.Seed ^ (int)hash);
            Foster f = new Foster { Left = b.Left };
            List<Node> empty = new List<Node>();
            AddCats(r, b.Max_X, b.Max_Y, b.Empty, f.Nodes, empty);
            f.NodeNext = empty.Count > 0 ? empty[r.Next(empty.Count)] : new Node { Direction_Y = 1 };
            f.NodeNext.Type = -1;
            return f;
        }

        /// <summary>
        /// Fills a board row by row, three draws of r a cell: a cat of type 0..3 facing one way goes to
        /// nodes, or (a share empty of the cells) to empties when that is not null.
        /// </summary>
        private static void AddCats(Random r, int maxX, int maxY, double empty, List<Node> nodes, List<Node> empties)
        {
            for (int y = 0; y < maxY; y++)
            {
                for (int xx = 0; xx < maxX; xx++)
                {
                    int d = r.Next(4);
                    Node n = new Node { Pos_X = xx, Pos_Y = y, Type = r.Next(4), Direction_X = directions[d, 0], Direction_Y = directions[d, 1] };
                    if (r.NextDouble() < empty)
                    {
                        empties?.Add(n);
                    }
                    else
                    {
                        nodes.Add(n);
                    }
                }
            }
        }
    }
}
