// Stand-in for the SDK's Android plugin ixdelin.unitysdk.IxdelinBridge (a sign-in and billing service; headless, in memory; see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using com.unity3d.player;
using LitJson;
using UnityEngine;

namespace ixdelin.unitysdk
{
    // Reached through AndroidJavaClass/AndroidJavaObject by reflection; answers only through
    // UnityPlayer.UnitySendMessage (next frame), never inside the call (README). Accounts,
    // saves, scores and orders live in memory; malls, goods, props, rewards, gifts and notices come
    // from sdkdata.json beside the program. Billing answers unpaid.
    public class IxdelinBridge
    {
        // One account of the sign-in service.
        class Account
        {
            public string UserId, UserName, Password = "", NickName = "", Phone = "", Mail = "", AvatarUrl = "", Desc = "", UserType = "0", Save;
            public readonly HashSet<string> Claimed = new HashSet<string>(), Gifts = new HashSet<string>();
        }

        class Order
        {
            public string Id, UserId;
            public bool Paid;
        }

        static IxdelinBridge instance;
        static JsonData data;
        static readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        static readonly List<Order> orders = new List<Order>();
        static readonly Dictionary<string, Dictionary<string, float>> boards = new Dictionary<string, Dictionary<string, float>>();

        string objectName;
        string wxAppId, qqAppId;
        bool isDebug, noticesShown;
        // The account signed in last: the windows (DoBind, ModifyNickname, rewards) act on it.
        Account current;

        public static IxdelinBridge Instance()
        {
            return instance ?? (instance = new IxdelinBridge());
        }

        // For tests only: adds a paid but undelivered order (a lost order) of this device's account;
        // returns the account's user id.
        public static string AddLostOrder(string orderId)
        {
            string userId = DeviceAccount().UserId;
            orders.Add(new Order { Id = orderId, UserId = userId, Paid = true });
            return userId;
        }

        // For tests only: forgets every account, save, score and order.
        public static void Reset()
        {
            instance = null;
            accounts.Clear();
            orders.Clear();
            boards.Clear();
        }

        public void GetUGameObject(string name)
        {
            objectName = name;
        }

        public void Init(string client_id, string client_secret, string WXappid, string WXappsecret, string QQappid, string QQappsecret, bool isNet)
        {
            wxAppId = WXappid;
            qqAppId = QQappid;
        }

        public void setIsDebug(bool isDebug)
        {
            this.isDebug = isDebug;
        }

        public void Show(string msg)
        {
            Debug.Log("[toast] " + msg);
        }

        public void BLog(string msg)
        {
            Debug.Log("[sdk] " + msg);
        }

        public void PageEvent(string eventId, string eventName)
        {
            Debug.Log("[page event] " + eventId + " " + eventName);
        }

        // Signs in with this device's account (created on first use); there is no UI to show or cancel.
        public void Login(bool showUI)
        {
            Account a = current = DeviceAccount();
            JsonData d = Result("0", null);
            d["userId"] = a.UserId;
            d["nickName"] = a.NickName;
            d["phone"] = a.Phone;
            d["avatarUrl"] = a.AvatarUrl;
            d["desc"] = a.Desc;
            d["userType"] = a.UserType;
            d["userName"] = a.UserName;
            Listener("loginSucceed", d);
        }

        public void OrdinalRegister(string account, string pas, string email)
        {
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(pas)) Fail("OrdinalRegister", "1001", "account and password are required");
            else if (accounts.ContainsKey(account)) Fail("OrdinalRegister", "1002", "account already registered");
            else Send("OrdinalRegister_succeed", NewAccount(account, "1", pas, account, "", email).UserId);
        }

        // Sends the code by text message; the answer is the code sent.
        public void RequestVerifyCode(string countryCode, string number)
        {
            if (!IsPhone(number) || countryCode == null || !countryCode.StartsWith("+")) Fail("RequestVerifyCode", "1003", "not a phone number");
            else Send("RequestVerifyCode_succeed", new System.Random().Next(1000000).ToString("D6"));
        }

        public void PhoneRegister(string phone, string pas)
        {
            if (!IsPhone(phone) || string.IsNullOrEmpty(pas)) Fail("PhoneRegister", "1003", "not a phone number or no password");
            else if (accounts.ContainsKey(phone) || accounts.Values.Any(a => a.Phone == phone)) Fail("PhoneRegister", "1002", "phone already registered");
            else Send("PhoneRegister_succeed", NewAccount(phone, "1", pas, phone, phone, "").UserId);
        }

        public void NormalLogin(string account, string pas)
        {
            Account a = string.IsNullOrEmpty(account) ? null : accounts.Values.FirstOrDefault(x => x.UserName == account || x.Phone == account || x.Mail == account);
            if (a == null) Fail("NormalLogin", "1004", "no such account");
            else if (a.Password == "" || a.Password != pas) Fail("NormalLogin", "1005", "wrong password");
            else SignIn("NormalLogin", a);
        }

        // A new guest account on each call.
        public void TouristLogin()
        {
            SignIn("TouristLogin", NewAccount("guest" + (accounts.Count + 1), "0", "", "", "", ""));
        }

        // This device's one guest account.
        public void UniqueTouristLogin()
        {
            SignIn("UniqueTouristLogin", DeviceAccount());
        }

        // The device's account on that platform, when Init named the platform's app.
        public void WechatLogin()
        {
            PlatformLogin("WechatLogin", wxAppId, "wx", "2");
        }

        public void QQLogin()
        {
            PlatformLogin("QQLogin", qqAppId, "qq", "3");
        }

        public void ModifyUserInfo(string userId, string nickname, string description, string phone, string mail)
        {
            Account a = ById("ModifyUserInfo", userId);
            if (a == null) return;
            a.NickName = nickname ?? a.NickName;
            a.Desc = description ?? a.Desc;
            a.Phone = phone ?? a.Phone;
            a.Mail = mail ?? a.Mail;
            Send("ModifyUserInfo_succeed", a.UserId);
        }

        public void ModifyPas(string userId, string oldPas, string newPas)
        {
            Account a = ById("ModifyPas", userId);
            if (a == null) return;
            if (a.Password != oldPas) Fail("ModifyPas", "1005", "wrong password");
            else if (string.IsNullOrEmpty(newPas)) Fail("ModifyPas", "1001", "a password is required");
            else
            {
                a.Password = newPas;
                Send("ModifyPas_succeed", a.UserId);
            }
        }

        // Binding a phone or a mail sets the password that signs in with it.
        public void BindPhone(string userId, string phone, string pas)
        {
            Account a = ById("BindPhone", userId);
            if (a == null) return;
            if (!IsPhone(phone) || string.IsNullOrEmpty(pas)) Fail("BindPhone", "1003", "not a phone number or no password");
            else if (accounts.Values.Any(x => x != a && (x.Phone == phone || x.UserName == phone))) Fail("BindPhone", "1002", "phone bound to another account");
            else
            {
                a.Phone = phone;
                a.Password = pas;
                Send("BindPhone_succeed", UserJson(a));
            }
        }

        public void BindEmail(string userId, string email, string pas)
        {
            Account a = ById("BindEmail", userId);
            if (a == null) return;
            if (email == null || !email.Contains("@") || string.IsNullOrEmpty(pas)) Fail("BindEmail", "1003", "not a mail address or no password");
            else if (accounts.Values.Any(x => x != a && (x.Mail == email || x.UserName == email))) Fail("BindEmail", "1002", "mail bound to another account");
            else
            {
                a.Mail = email;
                a.Password = pas;
                Send("BindEmail_succeed", UserJson(a));
            }
        }

        // A new password for the account whose bound phone this is.
        public void ResetPhone(string userName, string phone, string pas)
        {
            Account a = userName != null && accounts.TryGetValue(userName, out Account x) ? x : null;
            if (a == null || phone == null || a.Phone != phone) Fail("ResetPhone", "1006", "the phone is not bound to this account");
            else if (string.IsNullOrEmpty(pas)) Fail("ResetPhone", "1001", "a password is required");
            else
            {
                a.Password = pas;
                Send("ResetPhone_succeed", a.UserId);
            }
        }

        // Sends a reset mail to the account with this bound mail.
        public void ResetEmail(string email)
        {
            Account a = email == null ? null : accounts.Values.FirstOrDefault(x => x.Mail == email);
            if (a == null) Fail("ResetEmail", "1006", "the mail is not bound to an account");
            else Send("ResetEmail_succeed", email);
        }

        // The windows are headless: confirmed as they open, for the account signed in.
        public void ModifyNickname()
        {
            if (current == null) Fail("ModifyNickname", "1007", "not signed in");
            else Send("ModifyNickname_succeed", current.NickName);
        }

        public void DoBind()
        {
            if (current == null) Fail("DoBind", "1007", "not signed in");
            else Send("DoBind_succeed", current.UserId);
        }

        public void Pay(string productId, string productName, string productInfo, string productPrice)
        {
            if (current == null) Listener("PayFailed", Result("1007", "not signed in"));
            else if (Product(productId) == null) Listener("PayFailed", Result("2002", "no such product"));
            else Listener("PayFailed", Result("2001", "not paid"));
        }

        public void PayByAlipay(string userId, string propId)
        {
            PayBy("PayByAlipay", "PayByAlipayFailed", "ali", userId, propId);
        }

        public void PayByWechat(string userId, string propId)
        {
            PayBy("PayByWechat", "PayByWechatfailed", "wx", userId, propId);
        }

        public void QueryPaid(string orderId)
        {
            Order o = orders.FirstOrDefault(x => x.Id == orderId);
            if (o == null) Fail("QueryPaid", "2003", "no such order", "Failed");
            else Send("QueryPaidSucceed", Obj("outtradeno", o.Id, "paid", o.Paid ? 1 : 0).ToJson());
        }

        // Lost orders: paid but not delivered. Billing answers unpaid, so only a test's AddLostOrder makes one.
        public void QueryOrders(string userId)
        {
            if (Find(userId) == null)
            {
                Listener("LostOrderFailed", Result("1007", "not signed in"));
                return;
            }
            List<Order> list = orders.Where(o => o.UserId == userId && o.Paid).ToList();
            JsonData d = Obj("arraySize", list.Count);
            for (int i = 0; i < list.Count; i++) d["order" + i] = list[i].Id;
            Listener("LostOrderSucceed", d);
        }

        public void createIceCloud(string userId, string dataPacket)
        {
            Account a = Find(userId);
            if (a == null) Listener("createIceCloudFailed", Result("1007", "not signed in"));
            else if (dataPacket == null) Listener("createIceCloudFailed", Result("3001", "no data"));
            else
            {
                a.Save = dataPacket;
                Listener("createIceCloudSucceed", Result("0", "saved " + dataPacket.Length + " characters"));
            }
        }

        public void getIceCloud(string userId)
        {
            Account a = Find(userId);
            if (a == null) Listener("getIceCloudFailed", Result("1007", "not signed in"));
            else if (a.Save == null) Listener("getIceCloudFailed", Result("3002", "no save"));
            else Listener("getIceCloudSucceed", Result("0", a.Save));
        }

        // Keeps each user's best score.
        public void commitUserScore(string userId, string gtid, float score)
        {
            if (Find(userId) == null || gtid == null)
            {
                Listener("commitUserScoreFailed", Result("1007", "not signed in"));
                return;
            }
            if (!boards.TryGetValue(gtid, out Dictionary<string, float> board)) boards[gtid] = board = new Dictionary<string, float>();
            board[userId] = board.TryGetValue(userId, out float old) ? Math.Max(old, score) : score;
            Listener("commitUserScoreSucceed", Result("0", "committed"));
        }

        // Ranks start..end (from 1) of the board.
        public void getRankList(string gtid, int start, int end)
        {
            List<KeyValuePair<string, float>> rows = Ranked(gtid);
            if (rows.Count == 0)
            {
                Listener("getRankListFailed", Result("4001", "no scores on this board"));
                return;
            }
            JsonData d = Obj("code", "0");
            int n = 0;
            for (int r = Math.Max(1, start); r <= Math.Min(end, rows.Count); r++, n++)
            {
                foreach (KeyValuePair<string, JsonData> kv in Row(rows, r)) d[kv.Key + n] = kv.Value;
            }
            d["arraySize"] = n;
            Listener("getRankListSucceed", d);
        }

        public void getUserRanke(string userId, string gtid)
        {
            List<KeyValuePair<string, float>> rows = Ranked(gtid);
            int r = rows.FindIndex(kv => kv.Key == userId) + 1;
            if (r == 0) Listener("getUserRankeFailed", Result("4002", "no score of this user"));
            else Listener("getUserRankeSucceed", Row(rows, r));
        }

        // The ranks from preRank above the user's to nextRank below it.
        public void GetUserRangeRank(string userId, string gtid, int preRank, int nextRank)
        {
            List<KeyValuePair<string, float>> rows = Ranked(gtid);
            int r = rows.FindIndex(kv => kv.Key == userId) + 1;
            if (r == 0)
            {
                Fail("GetUserRangeRank", "4002", "no score of this user");
                return;
            }
            JsonData list = Arr();
            for (int i = Math.Max(1, r - preRank); i <= Math.Min(rows.Count, r + nextRank); i++)
            {
                JsonData row = Row(rows, i);
                list.Add(Obj("rank_index", i, "user_id", row["userId"], "score", row["score"], "nick_name", row["nickName"], "headportrait_url", row["avatarUrl"]));
            }
            Send("GetUserRangeRank_succeed", Obj("ranklist", list).ToJson());
        }

        // The window claims the signed-in account's oldest pending reward.
        public void requestReward()
        {
            JsonData reward = current == null ? null : Pending(current).FirstOrDefault();
            if (current == null) Listener("requestRewardFailed", Result("1007", "not signed in"));
            else if (reward == null) Listener("requestRewardClosed", Result("0", "no reward"));
            else
            {
                current.Claimed.Add((string)reward["reward_id"]);
                Listener("gainReward", Indexed(reward["props"]));
            }
        }

        // The window shows the props of every pending reward, and closes when there is none.
        public void CheckNewReward()
        {
            List<JsonData> pending = current == null ? null : Pending(current);
            if (current == null) Fail("CheckNewReward", "1007", "not signed in");
            else if (pending.Count == 0) Send("CheckNewReward_cancel", "no new reward");
            else
            {
                JsonData props = Arr();
                foreach (JsonData r in pending) foreach (JsonData p in r["props"]) props.Add(p);
                Send("CheckNewReward_succeed", props.ToJson());
            }
        }

        public void RequestRewardList(string userId)
        {
            RewardList("RequestRewardList", userId);
        }

        public void CheckNewRewardNoView(bool isChange, string userId)
        {
            RewardList("CheckNewRewardNoView", userId);
        }

        public void GainReward(string userId, string rewardId)
        {
            Account a = ById("GainReward", userId);
            if (a == null) return;
            JsonData reward = Pending(a).FirstOrDefault(r => (string)r["reward_id"] == rewardId);
            if (reward == null) Fail("GainReward", "5001", "no such reward or already claimed");
            else
            {
                a.Claimed.Add(rewardId);
                Send("GainReward_succeed", Obj("props", reward["props"]).ToJson());
            }
        }

        // The sign of a day (yyyy-MM-dd): a page of its own and a prop counted from the date.
        public void QueryAlmanac(string date)
        {
            if (!DateTime.TryParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime day)) Fail("QueryAlmanac", "6001", "not a date");
            else Send("QueryAlmanac_succeed", Obj("almanac_url", "almanac/" + date + ".html", "props", Arr(Obj("id", day.DayOfYear % 2 == 0 ? "gold" : "fish", "count", day.Day))).ToJson());
        }

        public void getMall()
        {
            JsonData d = Obj("code", "0", "arraySize", Data["mall"].Count);
            for (int i = 0; i < Data["mall"].Count; i++)
            {
                JsonData m = Data["mall"][i];
                d["mallId" + i] = m["id"];
                d["mallIcon" + i] = m["icon"];
                d["mallName" + i] = m["name"];
                d["mallDesc" + i] = m["desc"];
            }
            Listener("getMallSucceed", d);
        }

        public void getGoods(string code_shop)
        {
            if (code_shop == null || !Data["goods"].ContainsKey(code_shop)) Fail("SDKGetGoodsListener", "2004", "no such mall");
            else Send("SDKGetGoodsListener_succeed", Obj("goods", Data["goods"][code_shop]).ToJson());
        }

        public void getGoodsProps(string productId)
        {
            if (productId == null || !Data["props"].ContainsKey(productId)) Listener("getGoodsPropsFailed", Result("2002", "no such product"));
            else Listener("getGoodsPropsSucceed", Indexed(Data["props"][productId]));
        }

        public void GetServerTime()
        {
            Send("GetServerTime_succeed", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
        }

        // The window exchanges the first gift code the signed-in account has not used, as if typed; it closes when none is left.
        public void GiftExchange()
        {
            string code = current == null ? null : Data["gifts"].Keys.FirstOrDefault(c => !current.Gifts.Contains(c));
            if (current == null) Fail("GiftExchange", "1007", "not signed in");
            else if (code == null) Send("GiftExchange_cancel", "no gift code left");
            else
            {
                current.Gifts.Add(code);
                Send("GiftExchange_succeed", Data["gifts"][code].ToJson());
            }
        }

        // Each code once per account.
        public void GiftExchangeNoView(string userId, string giftCode)
        {
            Account a = ById("GiftExchangeNoView", userId);
            if (a == null) return;
            if (giftCode == null || !Data["gifts"].ContainsKey(giftCode)) Fail("GiftExchangeNoView", "7001", "no such gift code");
            else if (!a.Gifts.Add(giftCode)) Fail("GiftExchangeNoView", "7002", "gift code already used");
            else Send("GiftExchangeNoView_succeed", Obj("gifts", Data["gifts"][giftCode]).ToJson());
        }

        // The dialog is the log: it prints the notices.
        public void ShowNoticeDialog(bool isViolenceShow)
        {
            foreach (JsonData n in Notices(isViolenceShow)) Debug.Log("[notice] " + n["title"] + ": " + n["content"]);
        }

        // Unforced, only notices not shown before.
        public void ShowNiticeDialogNoView(bool isViolenceShow)
        {
            JsonData list = Arr();
            foreach (JsonData n in Notices(isViolenceShow)) list.Add(n);
            Send("ShowNiticeDialogNoView_succeed", Obj("notices", list).ToJson());
        }

        List<JsonData> Notices(bool force)
        {
            List<JsonData> list = force || !noticesShown ? Data["notices"].Cast<JsonData>().ToList() : new List<JsonData>();
            noticesShown = true;
            return list;
        }

        void PayBy(string op, string failed, string prefix, string userId, string propId)
        {
            if (Find(userId) == null) Send(failed, "1007|not signed in");
            else if (Product(propId) == null) Send(failed, "2002|no such product");
            else
            {
                Order o = new Order { Id = prefix + DateTime.Now.ToString("yyyyMMddHHmmss") + (orders.Count + 1).ToString("D4"), UserId = userId };
                orders.Add(o);
                Send(op + "OrderCreated", o.Id);
                Send(failed, "2001|not paid");
            }
        }

        void PlatformLogin(string op, string appId, string prefix, string userType)
        {
            if (string.IsNullOrEmpty(appId)) Fail(op, "1008", "no app id for this platform");
            else
            {
                string name = prefix + DeviceAccount().UserId;
                SignIn(op, accounts.TryGetValue(name, out Account a) ? a : NewAccount(name, userType, "", "", "", ""));
            }
        }

        void SignIn(string op, Account a)
        {
            current = a;
            Send(op + "_succeed", UserJson(a));
        }

        void RewardList(string op, string userId)
        {
            Account a = ById(op, userId);
            if (a == null) return;
            JsonData list = Arr();
            foreach (JsonData r in Pending(a)) list.Add(Obj("reward_id", r["reward_id"], "title", r["title"], "content", r["content"]));
            Send(op + "_succeed", Obj("rewards", list).ToJson());
        }

        static List<JsonData> Pending(Account a)
        {
            return Data["rewards"].Cast<JsonData>().Where(r => !a.Claimed.Contains((string)r["reward_id"])).ToList();
        }

        static JsonData Product(string id)
        {
            return Data["goods"].Keys.SelectMany(k => Data["goods"][k].Cast<JsonData>()).FirstOrDefault(p => (string)p["id"] == id);
        }

        static List<KeyValuePair<string, float>> Ranked(string gtid)
        {
            return gtid != null && boards.TryGetValue(gtid, out Dictionary<string, float> b) ? b.OrderByDescending(kv => kv.Value).ToList() : new List<KeyValuePair<string, float>>();
        }

        // Rank r (from 1) in the listener's keys.
        static JsonData Row(List<KeyValuePair<string, float>> rows, int r)
        {
            Account a = Find(rows[r - 1].Key);
            return Obj("avatarUrl", a.AvatarUrl, "nickName", a.NickName, "rank", r.ToString(), "score", rows[r - 1].Value.ToString(CultureInfo.InvariantCulture), "userId", a.UserId);
        }

        // [{id,count}] as {code, arraySize, propIdI, propCountI}.
        static JsonData Indexed(JsonData props)
        {
            JsonData d = Obj("code", "0", "arraySize", props.Count);
            for (int i = 0; i < props.Count; i++)
            {
                d["propId" + i] = props[i]["id"];
                d["propCount" + i] = props[i]["count"];
            }
            return d;
        }

        static bool IsPhone(string s)
        {
            return s != null && s.Length >= 5 && s.Length <= 15 && s.All(char.IsDigit);
        }

        static Account NewAccount(string userName, string userType, string pas, string nickName, string phone, string mail)
        {
            string id = (20000001 + accounts.Count).ToString();
            return accounts[userName] = new Account { UserId = id, UserName = userName, UserType = userType, Password = pas, NickName = nickName, Phone = phone, Mail = mail };
        }

        static Account Find(string userId)
        {
            return userId == null ? null : accounts.Values.FirstOrDefault(a => a.UserId == userId);
        }

        // The account, or null after answering op's failure.
        Account ById(string op, string userId)
        {
            Account a = Find(userId);
            if (a == null) Fail(op, "1007", "not signed in");
            return a;
        }

        // The account of this device, keyed by SystemInfo.deviceUniqueIdentifier; its user id is derived from it.
        static Account DeviceAccount()
        {
            string device = SystemInfo.deviceUniqueIdentifier;
            uint h = 2166136261;
            foreach (char c in device) h = (h ^ c) * 16777619;
            string id = "1" + (h % 100000000).ToString("D8");
            if (!accounts.TryGetValue("tourist" + id, out Account a)) accounts["tourist" + id] = a = new Account { UserId = id, UserName = "tourist" + id };
            return a;
        }

        static JsonData Data
        {
            get { return data ?? (data = JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "sdkdata.json")))); }
        }

        static string UserJson(Account a)
        {
            return Obj("userId", a.UserId, "nickName", a.NickName, "phone", a.Phone, "avatorUrl", a.AvatarUrl, "description", a.Desc, "userType", a.UserType, "userName", a.UserName, "mail", a.Mail).ToJson();
        }

        // {"code":code,"result":result}; result is left out when null.
        static JsonData Result(string code, string result)
        {
            JsonData d = Obj("code", code);
            if (result != null) d["result"] = result;
            return d;
        }

        // An object from key, value pairs (strings, ints or JsonData).
        static JsonData Obj(params object[] kv)
        {
            JsonData d = new JsonData();
            d.SetJsonType(JsonType.Object);
            for (int i = 0; i < kv.Length; i += 2) d[(string)kv[i]] = kv[i + 1] is JsonData j ? j : kv[i + 1] is int n ? new JsonData(n) : new JsonData((string)kv[i + 1]);
            return d;
        }

        static JsonData Arr(params JsonData[] items)
        {
            JsonData d = new JsonData();
            d.SetJsonType(JsonType.Array);
            foreach (JsonData i in items) d.Add(i);
            return d;
        }

        // Form A failure: <op>_failed("code|message"); suffix for the QueryPaidFailed form.
        void Fail(string op, string code, string message, string suffix = "_failed")
        {
            Send(op + suffix, code + "|" + message);
        }

        // Form B: AndroidListener("<code>&<json>").
        void Listener(string code, JsonData d)
        {
            Send("AndroidListener", code + "&" + d.ToJson());
        }

        void Send(string method, string message)
        {
            if (isDebug) Debug.Log("IxdelinBridge -> " + objectName + "." + method + "(" + message + ")");
            if (objectName == null) Debug.LogWarning("IxdelinBridge: no receiver set (GetUGameObject), " + method + " dropped.");
            else UnityPlayer.UnitySendMessage(objectName, method, message);
        }
    }
}
