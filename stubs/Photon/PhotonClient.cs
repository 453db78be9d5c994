// Stand-in for the Photon client's connection: talks to stubs/PhotonServer (JSON lines over TCP on
// loopback) and delivers what arrives on the player loop, as PUN's callbacks, to every active
// MonoBehaviourPunCallbacks.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Threading;
using ExitGames.Client.Photon;
using Photon.Realtime;
using UnityEngine;

namespace Photon.Pun
{
    public class PhotonClient : IPhotonTransport
    {
        readonly string host;
        readonly int port;
        readonly ConcurrentQueue<JsonObject> inbox = new ConcurrentQueue<JsonObject>();
        TcpClient socket;
        StreamWriter writer;
        string lastRoom;
        bool rejoining;

        public PhotonClient(string address)
        {
            string[] parts = address.Split(':');
            host = parts[0];
            port = int.Parse(parts[1]);
            Engine.AfterFrame += Deliver;
        }

        public PeerStateValue State { get; private set; } = PeerStateValue.Disconnected;

        /// <summary>
        /// Connects in the background, as Photon's peer does: the state stays Connecting, and a
        /// server that can't be reached is reported (OnDisconnected) after the disconnect timeout.
        /// </summary>
        public void Connect()
        {
            State = PeerStateValue.Connecting;
            new Thread(() =>
            {
                DateTime deadline = DateTime.Now.AddMilliseconds(DisconnectTimeout);
                TcpClient mine = null;
                while (mine == null)
                {
                    try
                    {
                        mine = new TcpClient(host, port);
                    }
                    catch (SocketException)
                    {
                        if (DateTime.Now > deadline)
                        {
                            inbox.Enqueue(new JsonObject { ["ev"] = "disconnected", ["cause"] = "ExceptionOnConnect" });
                            return;
                        }
                        Thread.Sleep(250);
                    }
                }
                socket = mine;
                writer = new StreamWriter(mine.GetStream()) { AutoFlush = true };
                Send(new JsonObject { ["op"] = "hello", ["nick"] = PhotonNetwork.NickName });
                try
                {
                    var reader = new StreamReader(mine.GetStream());
                    string line;
                    while ((line = reader.ReadLine()) != null) inbox.Enqueue(JsonNode.Parse(line).AsObject());
                }
                catch (IOException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
                // A server that goes silent is the client's own timeout in Photon.
                if (mine == socket) inbox.Enqueue(new JsonObject { ["ev"] = "disconnected", ["cause"] = "ClientTimeout" });
            }) { IsBackground = true }.Start();
        }

        /// <summary>Photon's default: 10 seconds.</summary>
        public int DisconnectTimeout = 10000;

        void Send(JsonObject message)
        {
            try
            {
                writer?.WriteLine(message.ToJsonString());
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        public void JoinLobby() { Send(new JsonObject { ["op"] = "joinLobby" }); }

        public bool CreateRoom(string name, RoomOptions options)
        {
            Send(new JsonObject { ["op"] = "create", ["name"] = name, ["max"] = options.MaxPlayers == 0 ? 255 : options.MaxPlayers });
            return true;
        }

        public bool JoinRoom(string name)
        {
            Send(new JsonObject { ["op"] = "join", ["name"] = name });
            return true;
        }

        public void LeaveRoom() { Send(new JsonObject { ["op"] = "leave" }); }

        public bool ReconnectAndRejoin()
        {
            if (lastRoom == null) return false;
            rejoining = true;
            Connect();
            return true;
        }

        public void SetNickName(string name) { Send(new JsonObject { ["op"] = "nick", ["nick"] = name }); }

        public void SetPlayerProperties(Hashtable properties)
        {
            var props = new JsonObject();
            // Every value is sent as its ToString text and reaches other clients as a string.
            // Photon keeps each value's own serialized type, such as int, bool or float.
            foreach (var pair in properties) props[pair.Key.ToString()] = JsonValue.Create(pair.Value?.ToString());
            Send(new JsonObject { ["op"] = "props", ["props"] = props });
        }

        public void SetRoomState(bool open, bool visible) { Send(new JsonObject { ["op"] = "roomState", ["open"] = open, ["visible"] = visible }); }

        public void SendRpc(int viewId, string method, RpcTarget target, object[] args)
        {
            PhotonView view = FindView(viewId);
            bool local = target == RpcTarget.All || target == RpcTarget.AllBuffered || (target == RpcTarget.MasterClient && PhotonNetwork.IsMasterClient);
            if (local && view != null) PhotonNetwork.ExecuteRpc(view, method, args);
            if (target == RpcTarget.MasterClient && PhotonNetwork.IsMasterClient) return;
            var list = new JsonArray();
            // Arguments go out only as JSON booleans or doubles, so an int arrives as a double and
            // depends on ExecuteRpc's conversion. Photon sends each argument with its own type.
            foreach (object arg in args) list.Add(arg is bool b ? JsonValue.Create(b) : JsonValue.Create(Convert.ToDouble(arg)));
            Send(new JsonObject { ["op"] = "rpc", ["view"] = viewId, ["method"] = method, ["target"] = target.ToString(), ["args"] = list });
        }

        static PhotonView FindView(int viewId)
        {
            return Resources.FindObjectsOfTypeAll<PhotonView>().FirstOrDefault(v => v.ViewID == viewId && v.awoken && v.gameObject.Live);
        }

        static Player MakePlayer(JsonNode node)
        {
            var player = new Player { ActorNumber = (int)node["actor"], NickName = (string)node["nick"] };
            foreach (var pair in node["props"].AsObject()) player.CustomProperties[pair.Key] = (string)pair.Value;
            return player;
        }

        static void Callback(Action<MonoBehaviourPunCallbacks> call)
        {
            foreach (MonoBehaviourPunCallbacks target in Resources.FindObjectsOfTypeAll<MonoBehaviourPunCallbacks>()
                .Where(c => c.isActiveAndEnabled && c.gameObject.Live).ToArray())
            {
                try
                {
                    call(target);
                }
                catch (Exception e)
                {
                    Engine.LogException(e);
                }
            }
        }

        void Deliver()
        {
            while (inbox.TryDequeue(out JsonObject message)) Handle(message);
        }

        void Handle(JsonObject message)
        {
            Room room = PhotonNetwork.CurrentRoom;
            switch ((string)message["ev"])
            {
                case "connected":
                    State = PeerStateValue.Connected;
                    if (rejoining)
                    {
                        rejoining = false;
                        Send(new JsonObject { ["op"] = "join", ["name"] = lastRoom, ["rejoin"] = true });
                    }
                    else Callback(c => c.OnConnectedToMaster());
                    break;
                case "joinedLobby":
                    Callback(c => c.OnJoinedLobby());
                    break;
                case "roomList":
                    var rooms = message["rooms"].AsArray().Select(r => new RoomInfo { Name = (string)r["name"], PlayerCount = (int)r["count"],
                        MaxPlayers = (int)r["max"], IsOpen = (bool)r["open"], IsVisible = (bool)r["visible"] }).ToList();
                    Callback(c => c.OnRoomListUpdate(rooms));
                    break;
                case "joined":
                    JsonNode info = message["room"];
                    var joined = new Room { Name = (string)info["name"], MaxPlayers = (int)info["max"], MasterClientId = (int)info["master"] };
                    joined.SetState((bool)info["open"], (bool)info["visible"]);
                    PhotonNetwork.LocalPlayer.ActorNumber = (int)message["actor"];
                    foreach (JsonNode p in info["players"].AsArray())
                    {
                        joined.players.Add((int)p["actor"] == PhotonNetwork.LocalPlayer.ActorNumber ? PhotonNetwork.LocalPlayer : MakePlayer(p));
                    }
                    PhotonNetwork.CurrentRoom = joined;
                    lastRoom = joined.Name;
                    Callback(c => c.OnJoinedRoom());
                    break;
                case "joinFailed":
                    // A failed join is only logged in this stub. PUN calls OnJoinRoomFailed on its
                    // callback targets.
                    Debug.Log("Join room failed");
                    break;
                case "entered":
                    if (room == null) break;
                    Player entered = MakePlayer(message);
                    room.players.Add(entered);
                    Callback(c => c.OnPlayerEnteredRoom(entered));
                    break;
                case "props":
                    Player changed = room?.players.FirstOrDefault(p => p.ActorNumber == (int)message["actor"]);
                    // Changed properties are stored without any callback, whereas PUN reports them
                    // through OnPlayerPropertiesUpdate.
                    if (changed != null) foreach (var pair in message["props"].AsObject()) changed.CustomProperties[pair.Key] = (string)pair.Value;
                    break;
                case "master":
                    if (room == null) break;
                    room.MasterClientId = (int)message["actor"];
                    Player master = room.players.FirstOrDefault(p => p.ActorNumber == room.MasterClientId);
                    Callback(c => c.OnMasterClientSwitched(master));
                    break;
                case "playerLeft":
                    Player left = room?.players.FirstOrDefault(p => p.ActorNumber == (int)message["actor"]);
                    if (left == null) break;
                    room.players.Remove(left);
                    Callback(c => c.OnPlayerLeftRoom(left));
                    break;
                case "left":
                    PhotonNetwork.CurrentRoom = null;
                    PhotonNetwork.LocalPlayer.CustomProperties.Clear();
                    lastRoom = null;
                    Callback(c => c.OnConnectedToMaster());
                    break;
                case "rpc":
                    PhotonView view = FindView((int)message["view"]);
                    object[] args = message["args"].AsArray().Select(a => a.GetValueKind() == System.Text.Json.JsonValueKind.Number ? (object)(double)a : (bool)a).ToArray();
                    if (view != null) PhotonNetwork.ExecuteRpc(view, (string)message["method"], args);
                    break;
                case "disconnected":
                    State = PeerStateValue.Disconnected;
                    PhotonNetwork.CurrentRoom = null;
                    var cause = Enum.Parse<DisconnectCause>((string)message["cause"]);
                    Callback(c => c.OnDisconnected(cause));
                    break;
            }
        }
    }
}
