// Stand-in for the game's server: the MQTT side (sessions by connection, replies on the request topic, held pushes); see README.
using System;
using System.Buffers;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using MQTTnet;
using MQTTnet.Protocol;
using MQTTnet.Server;

namespace GameServerStub
{
    /// <summary>
    /// An MQTT server on 127.0.0.1 that answers the game's requests from in-memory state.
    /// Stop keeps the state, so Start on the same port continues where it was.
    /// </summary>
    public partial class GameServer
    {
        /// <summary>A push waits at most this long for its client to subscribe to its topic.</summary>
        private static readonly TimeSpan holdTime = TimeSpan.FromSeconds(3);
        private const string SenderPrefix = "GameServer>";
        private static readonly JsonSerializerOptions json = new JsonSerializerOptions
        {
            IncludeFields = true,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };

        /// <summary>Guards the state: hold it to read Users or Requests while the server runs.</summary>
        public readonly object Sync = new object();
        /// <summary>Gets one line per request and per dropped push (`GameServer PORT -v` prints them).</summary>
        public Action<string> Log;
        private readonly List<Conn> conns = new List<Conn>();
        private MqttServer server;

        /// <summary>One connection (kept by session, not by client id): its login, subscriptions and outgoing queue.</summary>
        private class Conn
        {
            public string ClientId;
            public User User;
            public bool Closed;
            /// <summary>Each subscribed topic filter with its Regex (FilterRegex).</summary>
            public readonly Dictionary<string, Regex> Subs = new Dictionary<string, Regex>();
            public readonly Queue<Out> Queue = new Queue<Out>();
            public readonly SemaphoreSlim Signal = new SemaphoreSlim(0);
            /// <summary>Notifications that came before the login (the game asks for its foster board first).</summary>
            public readonly List<Tuple<string, string>> Deferred = new List<Tuple<string, string>>();
        }

        private class Out
        {
            public string Topic;
            public byte[] Payload;
            public bool Reply;
            public DateTime Deadline;
        }

        /// <summary>args[0] is the port; runs until the process is killed.</summary>
        public static void Main(string[] args)
        {
            GameServer s = new GameServer();
            if (Array.IndexOf(args, "-v") > 0)
            {
                s.Log = line => Console.Error.WriteLine(line);
            }
            s.Start(int.Parse(args[0]));
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Binds 127.0.0.1:port and returns once it listens.</summary>
        public void Start(int port)
        {
            MqttServer s = new MqttServerFactory().CreateMqttServer(new MqttServerOptionsBuilder()
                .WithDefaultEndpoint()
                .WithDefaultEndpointBoundIPAddress(IPAddress.Loopback)
                .WithDefaultEndpointBoundIPV6Address(IPAddress.None)
                .WithDefaultEndpointPort(port)
                .WithDefaultEndpointReuseAddress()
                .Build());
            s.ClientConnectedAsync += e => Done(ConnOf(s, e.SessionItems, e.ClientId));
            s.ClientDisconnectedAsync += e => Done(Close(ConnOf(s, e.SessionItems, e.ClientId)));
            s.ClientSubscribedTopicAsync += e => Done(Subscribed(ConnOf(s, e.SessionItems, e.ClientId), e.TopicFilter.Topic, true));
            s.ClientUnsubscribedTopicAsync += e => Done(Subscribed(ConnOf(s, e.SessionItems, e.ClientId), e.TopicFilter, false));
            s.InterceptingPublishAsync += e =>
            {
                // A client's publish is a request: it is handled here and neither routed nor retained.
                if (e.ClientId == null || !e.ClientId.StartsWith(SenderPrefix))
                {
                    e.ProcessPublish = false;
                    Handle(ConnOf(s, e.SessionItems, e.ClientId), e.ApplicationMessage.Topic,
                        Encoding.UTF8.GetString(e.ApplicationMessage.Payload.ToArray()));
                }
                return Task.CompletedTask;
            };
            s.InterceptingClientEnqueueAsync += e =>
            {
                // A message of ours goes only to the client it was made for.
                string from = e.SenderClientId ?? string.Empty;
                e.AcceptEnqueue = !from.StartsWith(SenderPrefix) || from.Substring(SenderPrefix.Length) == e.ReceiverClientId;
                return Task.CompletedTask;
            };
            s.StartAsync().GetAwaiter().GetResult();
            server = s;
        }

        /// <summary>Stops listening and drops every connection; the game state stays.</summary>
        public void Stop()
        {
            MqttServer s = server;
            server = null;
            if (s != null)
            {
                s.StopAsync().GetAwaiter().GetResult();
                s.Dispose();
            }
            lock (Sync)
            {
                foreach (Conn c in conns.ToArray())
                {
                    Close(c);
                }
            }
        }

        private static Task Done(object ignored)
        {
            return Task.CompletedTask;
        }

        private Conn ConnOf(MqttServer s, IDictionary items, string clientId)
        {
            lock (Sync)
            {
                Conn c = items["GameServer.Conn"] as Conn;
                if (c == null)
                {
                    items["GameServer.Conn"] = c = new Conn { ClientId = clientId };
                    conns.Add(c);
                    Task.Run(() => Deliver(c, s));
                }
                return c;
            }
        }

        /// <summary>Drops a connection; its user's friends hear that it went offline when it has no other.</summary>
        private Conn Close(Conn c)
        {
            lock (Sync)
            {
                bool closed = c.Closed;
                c.Closed = true;
                conns.Remove(c);
                if (!closed && c.User != null && !Online(c.User))
                {
                    Tell(c.User, "OnOtherOffline");
                }
            }
            c.Signal.Release();
            return c;
        }

        private Conn Subscribed(Conn c, string topic, bool on)
        {
            lock (Sync)
            {
                if (on)
                {
                    c.Subs.TryAdd(topic, FilterRegex(topic));
                }
                else
                {
                    c.Subs.Remove(topic);
                }
            }
            c.Signal.Release();
            return c;
        }

        /// <summary>Queues a message for one connection: a reply goes out at once, a push once its topic is subscribed.</summary>
        private void Enqueue(Conn c, string topic, object body, bool reply)
        {
            byte[] payload = JsonSerializer.SerializeToUtf8Bytes(body, body.GetType(), json);
            lock (Sync)
            {
                if (c.Closed)
                {
                    return;
                }
                c.Queue.Enqueue(new Out { Topic = topic, Payload = payload, Reply = reply, Deadline = DateTime.UtcNow + holdTime });
            }
            c.Signal.Release();
        }

        /// <summary>Sends a connection's messages strictly in the order they were made.</summary>
        private async Task Deliver(Conn c, MqttServer s)
        {
            while (true)
            {
                await c.Signal.WaitAsync(100).ConfigureAwait(false);
                while (true)
                {
                    Out m;
                    lock (Sync)
                    {
                        if (c.Closed)
                        {
                            return;
                        }
                        if (c.Queue.Count == 0)
                        {
                            break;
                        }
                        m = c.Queue.Peek();
                        bool ready = m.Reply || IsSubscribed(c, m.Topic);
                        if (!ready && DateTime.UtcNow < m.Deadline)
                        {
                            break;
                        }
                        c.Queue.Dequeue();
                        if (!ready)
                        {
                            Log?.Invoke("dropped (not subscribed): " + m.Topic);
                            continue;
                        }
                    }
                    try
                    {
                        await Send(c, s, m).ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        Log?.Invoke("send failed on " + m.Topic + ": " + ex.Message);
                    }
                }
            }
        }

        private static async Task Send(Conn c, MqttServer s, Out m)
        {
            if (m.Reply)
            {
                // The client never subscribes to its request topic: subscribe it there for this one reply.
                await s.SubscribeAsync(c.ClientId, m.Topic).ConfigureAwait(false);
            }
            MqttApplicationMessage msg = new MqttApplicationMessageBuilder().WithTopic(m.Topic).WithPayload(m.Payload)
                .WithQualityOfServiceLevel(MqttQualityOfServiceLevel.AtLeastOnce).Build();
            InjectedMqttApplicationMessage inject = new InjectedMqttApplicationMessage(msg) { SenderClientId = SenderPrefix + c.ClientId };
            await s.InjectApplicationMessage(inject, CancellationToken.None).ConfigureAwait(false);
            if (m.Reply)
            {
                await s.UnsubscribeAsync(c.ClientId, new[] { m.Topic }).ConfigureAwait(false);
            }
        }

        /// <summary>An MQTT topic filter as a Regex ('+' one level, '#' the rest).</summary>
        private static Regex FilterRegex(string filter)
        {
            string pattern = Regex.Escape(filter).Replace("\\+", "[^/]*").Replace("/\\#", "(/.*)?").Replace("\\#", ".*");
            return new Regex("^" + pattern + "$");
        }

        /// <summary>Whether one of the connection's filters matches the topic.</summary>
        private static bool IsSubscribed(Conn c, string topic)
        {
            foreach (Regex filter in c.Subs.Values)
            {
                if (filter.IsMatch(topic))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
