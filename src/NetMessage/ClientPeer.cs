using System.Collections.Generic;
using System.Net.NetworkInformation;
using UnityEngine;
using Lidgren.Network;

namespace Locus.NetMessage
{
    /// <summary>
    /// The client end of the game's RPC layer. It connects to a server with a hail (the device token and a
    /// greeting); the server approves with the key that encrypts every message after. Each frame it reads what
    /// came in: status changes go to the listener, answers complete their requests, and server calls run the
    /// listener's [LidRPC] methods. Requests that wait for an answer are sent again when the link comes back.
    /// Wire format (inside the encryption): OPR = kind, request id, method name, result type names, arguments;
    /// Response = kind, request id, return code, results; RPC = kind, method name, arguments. Arguments go as
    /// their count and each value with the name of its type (NetSerializers.WriteObject).
    /// </summary>
    public class ClientPeer : MonoBehaviour
    {
        NetClient client;
        NetConnection connection;
        NetAESEncryption encryption;
        INetListener listener;

        string devToken;
        string ip;
        int port;
        string hail;

        int lastRequestId;
        readonly Dictionary<int, ResponseBase> waitingResponses = new Dictionary<int, ResponseBase>();
        int retryConnectCount;
        string networkAddresses;

        // held for the background state; the link over TCP keeps itself and sends no pings
        public int BackgroundDisconnectTimeout { get; set; }
        public bool UseBackgroundPingDisable { get; set; }

        internal NetConnection Connection
        {
            get { return connection; }
        }

        internal static ClientPeer Of(NetConnection connection)
        {
            return (ClientPeer)connection.Peer.Tag;
        }

        public void StartPeer(NetPeerConfiguration config)
        {
            client = new NetClient(config);
            client.Tag = this;
            client.Start();
        }

        public NetConnection ConnectToServer(INetListener listener, string devToken, string ip, int port, string hail)
        {
            this.listener = listener;
            this.devToken = devToken;
            this.ip = ip;
            this.port = port;
            this.hail = hail;
            retryConnectCount = 0;
            return Connect();
        }

        NetConnection Connect()
        {
            NetOutgoingMessage hailMessage = client.CreateMessage();
            hailMessage.Write(devToken);
            hailMessage.Write(hail);
            networkAddresses = GetNetworkAddresses();
            connection = client.Connect(ip, port, hailMessage);
            return connection;
        }

        /// <summary>
        /// True when the machine's network addresses are no longer those it had when it connected.
        /// </summary>
        public bool CheckIPEnvChange()
        {
            return GetNetworkAddresses() != networkAddresses;
        }

        /// <summary>
        /// Sends again the requests still waiting for their answer; with the link down, connects again to the same
        /// server first, trying up to retryCount times.
        /// </summary>
        public void SetRetryConnectGlue(int retryCount)
        {
            retryConnectCount = retryCount;
            if (connection.Status == NetConnectionStatus.Connected)
            {
                foreach (ResponseBase response in waitingResponses.Values)
                {
                    SendRequest(response);
                }
            }
            else if (connection.Status == NetConnectionStatus.Disconnected)
            {
                retryConnectCount--;
                Connect();
            }
        }

        internal T SendOPR<T>(T response, string methodName, object[] args) where T : ResponseBase
        {
            response.RequestId = ++lastRequestId;
            response.MethodName = methodName;
            response.Args = args;
            waitingResponses.Add(response.RequestId, response);

            // while connecting it waits for the link, and is sent when the link is up
            if (connection.Status == NetConnectionStatus.Connected)
                SendRequest(response);
            else if (connection.Status != NetConnectionStatus.InitiatedConnect)
                response.ReturnCode = (sbyte)OPRErrorCode.Disconnected;
            return response;
        }

        internal void SendRPC(string methodName, object[] args)
        {
            if (connection.Status != NetConnectionStatus.Connected)
                return;
            NetOutgoingMessage msg = client.CreateMessage();
            msg.Write((byte)NetMessageKind.RPC);
            msg.Write(methodName);
            WriteArgs(args, msg);
            Send(msg);
        }

        void SendRequest(ResponseBase response)
        {
            response.ReturnCode = (sbyte)OPRErrorCode.NotDone;
            NetOutgoingMessage msg = client.CreateMessage();
            msg.Write((byte)NetMessageKind.OPR);
            msg.Write(response.RequestId);
            msg.Write(response.MethodName);
            System.Type[] resultTypes = response.ResultTypes;
            msg.Write((byte)resultTypes.Length);
            foreach (System.Type type in resultTypes)
            {
                msg.Write(type.AssemblyQualifiedName);
            }
            WriteArgs(response.Args, msg);
            Send(msg);
        }

        void Send(NetOutgoingMessage msg)
        {
            msg.Encrypt(encryption);
            connection.SendMessage(msg);
        }

        static void WriteArgs(object[] args, NetOutgoingMessage msg)
        {
            msg.Write((byte)args.Length);
            foreach (object arg in args)
            {
                NetSerializers.WriteObject(arg, msg);
            }
        }

        static object[] ReadArgs(NetIncomingMessage msg)
        {
            object[] args = new object[msg.ReadByte()];
            for (int i = 0; i < args.Length; i++)
            {
                args[i] = NetSerializers.ReadObject(msg);
            }
            return args;
        }

        void Update()
        {
            if (client == null)
                return;

            NetIncomingMessage msg;
            while ((msg = client.ReadMessage()) != null)
            {
                if (msg.MessageType == NetIncomingMessageType.StatusChanged)
                    OnStatusChanged(msg);
                else if (msg.MessageType == NetIncomingMessageType.Data && msg.SenderConnection == connection)
                    OnData(msg);
            }
        }

        void OnStatusChanged(NetIncomingMessage msg)
        {
            NetConnectionStatus status = (NetConnectionStatus)msg.ReadByte();
            string reason = msg.ReadString();

            // an earlier link, closed for a new one
            if (msg.SenderConnection != connection)
            {
                if (status == NetConnectionStatus.Disconnected)
                    listener.OnDisconnected(reason);
                return;
            }

            if (status == NetConnectionStatus.Connected)
            {
                encryption = new NetAESEncryption(connection.RemoteHailMessage.ReadBytes(16));
                retryConnectCount = 0;
                foreach (ResponseBase response in waitingResponses.Values)
                {
                    SendRequest(response);
                }
                listener.OnConnected();
            }
            else if (status == NetConnectionStatus.Disconnected)
            {
                foreach (ResponseBase response in waitingResponses.Values)
                {
                    response.ReturnCode = (sbyte)OPRErrorCode.Disconnected;
                }
                if (retryConnectCount > 0)
                {
                    retryConnectCount--;
                    Connect();
                    return;
                }
                listener.OnDisconnected(reason);
            }
        }

        void OnData(NetIncomingMessage msg)
        {
            msg.Decrypt(encryption);
            NetMessageKind kind = (NetMessageKind)msg.ReadByte();
            if (kind == NetMessageKind.Response)
            {
                int requestId = msg.ReadInt32();
                sbyte returnCode = msg.ReadSByte();
                ResponseBase response;
                if (waitingResponses.TryGetValue(requestId, out response))
                {
                    waitingResponses.Remove(requestId);
                    response.Complete(returnCode, msg);
                }
            }
            else if (kind == NetMessageKind.RPC)
            {
                string methodName = msg.ReadString();
                NetMethod.Invoke(listener, methodName, ReadArgs(msg));
            }
        }

        static string GetNetworkAddresses()
        {
            List<string> addresses = new List<string>();
            foreach (NetworkInterface network in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (network.OperationalStatus != OperationalStatus.Up)
                    continue;
                foreach (UnicastIPAddressInformation address in network.GetIPProperties().UnicastAddresses)
                {
                    addresses.Add(address.Address.ToString());
                }
            }
            addresses.Sort();
            return string.Join(",", addresses);
        }
    }
}
