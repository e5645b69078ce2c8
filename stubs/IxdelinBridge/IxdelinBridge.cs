// Stand-in for the SDK's Android plugin ixdelin.unitysdk.IxdelinBridge (a sign-in and billing service; headless, in memory; see README).
using System;
using System.Collections.Generic;
using com.unity3d.player;
using LitJson;
using UnityEngine;

namespace ixdelin.unitysdk
{
    // Reached through AndroidJavaClass/AndroidJavaObject by reflection; answers only through
    // UnityPlayer.UnitySendMessage (next frame), never inside the call (sdk-bridge.md).
    public class IxdelinBridge
    {
        // One account of the sign-in service.
        class Account
        {
            public string UserId, UserName, Password = "", NickName = "", Phone = "", Mail = "", AvatarUrl = "", Desc = "", UserType = "0";
        }

        static IxdelinBridge instance;
        static readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        static readonly Dictionary<string, List<string>> lostOrders = new Dictionary<string, List<string>>();

        string objectName;
        string clientId, clientSecret;
        bool isNet, isDebug;

        public static IxdelinBridge Instance()
        {
            return instance ?? (instance = new IxdelinBridge());
        }

        // For tests only: marks an order of this device's account as paid but not delivered (a lost
        // order); returns the account's user id.
        public static string AddLostOrder(string orderId)
        {
            string userId = DeviceAccount().UserId;
            if (!lostOrders.TryGetValue(userId, out List<string> list)) lostOrders[userId] = list = new List<string>();
            list.Add(orderId);
            return userId;
        }

        // For tests only.
        public static void ClearLostOrders()
        {
            lostOrders.Clear();
        }

        public void GetUGameObject(string name)
        {
            objectName = name;
        }

        public void Init(string client_id, string client_secret, string WXappid, string WXappsecret, string QQappid, string QQappsecret, bool isNet)
        {
            clientId = client_id;
            clientSecret = client_secret;
            this.isNet = isNet;
        }

        public void setIsDebug(bool isDebug)
        {
            this.isDebug = isDebug;
        }

        // Signs in with this device's account (created on first use); there is no UI to show or cancel.
        public void Login(bool showUI)
        {
            Account a = DeviceAccount();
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

        // Lost orders: paid but not delivered. Billing answers unpaid, so only a test's AddLostOrder makes one.
        public void QueryOrders(string userId)
        {
            JsonData d = new JsonData();
            d.SetJsonType(JsonType.Object);
            List<string> list = userId != null && lostOrders.TryGetValue(userId, out List<string> l) ? l : new List<string>();
            d["arraySize"] = list.Count;
            for (int i = 0; i < list.Count; i++) d["order" + i] = list[i];
            Listener("LostOrderSucceed", d);
        }

        // The account of this device, keyed by SystemInfo.deviceUniqueIdentifier; its user id is derived from it.
        static Account DeviceAccount()
        {
            string device = SystemInfo.deviceUniqueIdentifier;
            if (!accounts.TryGetValue(device, out Account a))
            {
                uint h = 2166136261;
                foreach (char c in device) h = (h ^ c) * 16777619;
                string id = "1" + (h % 100000000).ToString("D8");
                accounts[device] = a = new Account { UserId = id, UserName = "tourist" + id, NickName = "" };
            }
            return a;
        }

        // {"code":code,"result":result}; result is left out when null.
        static JsonData Result(string code, string result)
        {
            JsonData d = new JsonData();
            d.SetJsonType(JsonType.Object);
            d["code"] = code;
            if (result != null) d["result"] = result;
            return d;
        }

        // Form B: AndroidListener("<code>&<json>"); the JSON may hold no '&', so it is escaped.
        void Listener(string code, JsonData d)
        {
            Send("AndroidListener", code + "&" + d.ToJson().Replace("&", "\\u0026"));
        }

        void Send(string method, string message)
        {
            if (isDebug) Debug.Log("IxdelinBridge -> " + objectName + "." + method + "(" + message + ")");
            if (objectName == null) Debug.LogWarning("IxdelinBridge: no receiver set (GetUGameObject), " + method + " dropped.");
            else UnityPlayer.UnitySendMessage(objectName, method, message);
        }
    }
}
