// Stand-in for the M2Mqtt library's MqttClient (a thin synchronous layer over the MQTTnet client; see README).
using System;
using System.Buffers;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using MQTTnet;
using MQTTnet.Formatter;
using MQTTnet.Protocol;
using uPLibrary.Networking.M2Mqtt.Exceptions;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace uPLibrary.Networking.M2Mqtt
{
    /// <summary>
    /// MQTT 3.1.1 client with M2Mqtt's blocking calls. Events are raised on MQTTnet's threads,
    /// as M2Mqtt raises them on its own receiving thread.
    /// </summary>
    public class MqttClient
    {
        public delegate void MqttMsgPublishEventHandler(object sender, MqttMsgPublishEventArgs e);

        public event MqttMsgPublishEventHandler MqttMsgPublishReceived;
        /// <summary>Raised once when an established connection is lost (not on Disconnect()).</summary>
        public event EventHandler MqttMsgDisconnected;

        private static readonly TimeSpan timeout = TimeSpan.FromSeconds(10);
        private readonly IPAddress brokerIpAddress;
        private readonly int brokerPort;
        private readonly IMqttClient client;
        private int messageId;
        private int dropped;
        private volatile bool closing;

        public MqttClient(IPAddress brokerIpAddress, int brokerPort, bool secure, X509Certificate caCert)
        {
            this.brokerIpAddress = brokerIpAddress;
            this.brokerPort = brokerPort;
            client = new MqttClientFactory().CreateMqttClient();
            client.ApplicationMessageReceivedAsync += e =>
            {
                MqttApplicationMessage m = e.ApplicationMessage;
                MqttMsgPublishReceived?.Invoke(this, new MqttMsgPublishEventArgs(m.Topic, m.Payload.ToArray()));
                return Task.CompletedTask;
            };
            client.DisconnectedAsync += e =>
            {
                if (e.ClientWasConnected && !closing && Interlocked.Exchange(ref dropped, 1) == 0)
                {
                    MqttMsgDisconnected?.Invoke(this, EventArgs.Empty);
                }
                return Task.CompletedTask;
            };
        }

        public bool IsConnected
        {
            get { return client.IsConnected; }
        }

        /// <summary>Connects with a clean session; throws MqttCommunicationException when the broker can't be reached.</summary>
        public byte Connect(string clientId)
        {
            MqttClientOptions options = new MqttClientOptionsBuilder()
                .WithTcpServer(brokerIpAddress.ToString(), brokerPort)
                .WithClientId(clientId)
                .WithCleanSession(true)
                .WithProtocolVersion(MqttProtocolVersion.V311)
                .WithTimeout(timeout)
                .Build();
            MqttClientConnectResult result = Run(() => client.ConnectAsync(options, CancellationToken.None));
            return (byte)result.ResultCode;
        }

        public void Disconnect()
        {
            closing = true;
            if (client.IsConnected)
            {
                Run(() => client.DisconnectAsync(new MqttClientDisconnectOptions(), CancellationToken.None));
            }
        }

        public ushort Publish(string topic, byte[] message, byte qosLevel, bool retain)
        {
            // M2Mqtt queues a publish (or a subscription) and returns; with no connection it is never sent, and nothing is thrown.
            if (!client.IsConnected)
            {
                return NextId();
            }
            MqttApplicationMessage m = new MqttApplicationMessageBuilder()
                .WithTopic(topic)
                .WithPayload(message)
                .WithQualityOfServiceLevel((MqttQualityOfServiceLevel)qosLevel)
                .WithRetainFlag(retain)
                .Build();
            Run(() => client.PublishAsync(m, CancellationToken.None));
            return NextId();
        }

        public ushort Subscribe(string[] topics, byte[] qosLevels)
        {
            if (!client.IsConnected)
            {
                return NextId();
            }
            MqttClientSubscribeOptionsBuilder b = new MqttClientSubscribeOptionsBuilder();
            for (int i = 0; i < topics.Length; i++)
            {
                b.WithTopicFilter(topics[i], (MqttQualityOfServiceLevel)qosLevels[i]);
            }
            MqttClientSubscribeOptions options = b.Build();
            Run(() => client.SubscribeAsync(options, CancellationToken.None));
            return NextId();
        }

        public ushort Unsubscribe(string[] topics)
        {
            if (!client.IsConnected)
            {
                return NextId();
            }
            MqttClientUnsubscribeOptionsBuilder b = new MqttClientUnsubscribeOptionsBuilder();
            foreach (string t in topics)
            {
                b.WithTopicFilter(t);
            }
            MqttClientUnsubscribeOptions options = b.Build();
            Run(() => client.UnsubscribeAsync(options, CancellationToken.None));
            return NextId();
        }

        private ushort NextId()
        {
            // Message ids run 1..65535, as MQTT packet identifiers do.
            return (ushort)((Interlocked.Increment(ref messageId) - 1) % 65535 + 1);
        }

        private static void Run(Func<Task> call)
        {
            Run(async () => { await call().ConfigureAwait(false); return 0; });
        }

        /// <summary>Waits for MQTTnet's task off any caller context; failures surface as M2Mqtt's communication exception.</summary>
        private static T Run<T>(Func<Task<T>> call)
        {
            try
            {
                return Task.Run(call).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                throw new MqttCommunicationException(e);
            }
        }
    }
}

namespace uPLibrary.Networking.M2Mqtt.Exceptions
{
    /// <summary>Thrown when the broker can't be reached or the connection fails during a call.</summary>
    public class MqttCommunicationException : Exception
    {
        public MqttCommunicationException(Exception e) : base(e.Message, e)
        {
        }
    }
}
