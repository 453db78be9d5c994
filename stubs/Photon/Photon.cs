// Stand-in for Photon PUN (Photon.Pun, Photon.Realtime, ExitGames.Client.Photon): called members
// only. Not connected, PhotonView.RPC runs the [PunRPC] method at once on this client for the
// targets that include it and sends nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get { return TryGetValue(key, out object value) ? value : null; }
            set { base[key] = value; }
        }
    }

    public enum PeerStateValue : byte { Disconnected = 0, Connecting = 1, Connected = 3, Disconnecting = 4, InitializingApplication = 10 }
}

namespace Photon.Realtime
{
    using ExitGames.Client.Photon;

    public enum DisconnectCause { None, ExceptionOnConnect, Exception, ServerTimeout, ClientTimeout, DisconnectByServerLogic, DisconnectByClientLogic }

    public class Player
    {
        public int ActorNumber { get; internal set; }
        public string NickName { get; set; }
        public bool IsLocal { get; internal set; }
        public Hashtable CustomProperties { get; internal set; } = new Hashtable();
        public bool IsMasterClient { get { return Pun.PhotonNetwork.CurrentRoom != null && Pun.PhotonNetwork.CurrentRoom.MasterClientId == ActorNumber; } }
        public override string ToString() { return "#" + ActorNumber + " '" + NickName + "'"; }
    }

    public class RoomInfo
    {
        public string Name { get; internal set; }
        public int PlayerCount { get; internal set; }
        public int MaxPlayers { get; internal set; }
        public bool RemovedFromList { get; internal set; }
        public bool IsOpen { get; internal set; }
        public bool IsVisible { get; internal set; }
    }

    public class RoomOptions
    {
        public int MaxPlayers;
    }

    public class Room : RoomInfo
    {
        internal int MasterClientId;
        internal readonly List<Player> players = new List<Player>();

        internal void SetState(bool open, bool visible) { base.IsOpen = open; base.IsVisible = visible; }
        public new bool IsOpen { get { return base.IsOpen; } set { base.IsOpen = value; Pun.PhotonNetwork.Transport?.SetRoomState(value, IsVisible); } }
        public new bool IsVisible { get { return base.IsVisible; } set { base.IsVisible = value; Pun.PhotonNetwork.Transport?.SetRoomState(IsOpen, value); } }
        public new int PlayerCount { get { return players.Count; } }
    }

    public class LoadBalancingPeer
    {
        public PeerStateValue PeerState { get { return Pun.PhotonNetwork.Transport == null ? PeerStateValue.Disconnected : Pun.PhotonNetwork.Transport.State; } }
    }

    public class LoadBalancingClient
    {
        public LoadBalancingPeer LoadBalancingPeer { get; } = new LoadBalancingPeer();
    }
}

namespace Photon.Pun
{
    using ExitGames.Client.Photon;
    using Photon.Realtime;

    public enum RpcTarget { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }

    [AttributeUsage(AttributeTargets.Method)] public class PunRPC : Attribute { }

    /// <summary>What the network stand-in provides; null while no transport is set (offline).</summary>
    public interface IPhotonTransport
    {
        PeerStateValue State { get; }
        void Connect();
        void JoinLobby();
        bool CreateRoom(string name, RoomOptions options);
        bool JoinRoom(string name);
        void LeaveRoom();
        bool ReconnectAndRejoin();
        void SetNickName(string name);
        void SetPlayerProperties(Hashtable properties);
        void SetRoomState(bool open, bool visible);
        void SendRpc(int viewId, string method, RpcTarget target, object[] args);
    }

    public static class PhotonNetwork
    {
        public static IPhotonTransport Transport;
        public static bool AutomaticallySyncScene;
        public static LoadBalancingClient NetworkingClient { get; } = new LoadBalancingClient();
        public static Room CurrentRoom { get; set; }
        public static Player LocalPlayer { get; set; } = new Player { ActorNumber = -1, IsLocal = true };
        static string nickName = "";

        public static bool IsConnected { get { return Transport != null && Transport.State == PeerStateValue.Connected; } }
        public static bool InRoom { get { return IsConnected && CurrentRoom != null; } }
        public static bool IsMasterClient { get { return InRoom && LocalPlayer.IsMasterClient; } }

        public static string NickName
        {
            get { return nickName; }
            set { nickName = value; LocalPlayer.NickName = value; Transport?.SetNickName(value); }
        }

        public static Player[] PlayerList { get { return CurrentRoom == null ? new Player[0] : CurrentRoom.players.OrderBy(p => p.ActorNumber).ToArray(); } }
        public static Player[] PlayerListOthers { get { return PlayerList.Where(p => !p.IsLocal).ToArray(); } }

        public static bool ConnectUsingSettings() { Transport?.Connect(); return Transport != null; }
        public static bool JoinLobby() { Transport?.JoinLobby(); return IsConnected; }
        public static bool CreateRoom(string roomName, RoomOptions roomOptions = null) { return IsConnected && Transport.CreateRoom(roomName, roomOptions ?? new RoomOptions()); }
        public static bool JoinRoom(string roomName) { return IsConnected && Transport.JoinRoom(roomName); }
        /// <summary>
        /// The becomeInactive argument is ignored here. In PUN it decides whether the player stays
        /// in the room as inactive, so that a later rejoin can take the same seat.
        /// </summary>
        public static bool LeaveRoom(bool becomeInactive = true) { if (InRoom) Transport.LeaveRoom(); return true; }
        public static bool ReconnectAndRejoin() { return Transport != null && Transport.ReconnectAndRejoin(); }

        public static bool SetPlayerCustomProperties(Hashtable customProperties)
        {
            foreach (var pair in customProperties) LocalPlayer.CustomProperties[pair.Key] = pair.Value;
            Transport?.SetPlayerProperties(customProperties);
            return true;
        }

        /// <summary>Runs a [PunRPC] method on every component of the view's object that declares it.</summary>
        public static void ExecuteRpc(PhotonView view, string methodName, object[] args)
        {
            foreach (MonoBehaviour behaviour in view.GetComponents<MonoBehaviour>())
            {
                MethodInfo method = behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == methodName && m.GetCustomAttribute<PunRPC>() != null);
                if (method == null) continue;
                // Each argument is passed through Convert.ChangeType to its parameter's type, so
                // the doubles that arrive from the network fit int or float parameters. PUN does
                // no such conversion and instead looks for a method whose parameter types match
                // the sent arguments.
                object[] converted = method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType)).ToArray();
                try
                {
                    method.Invoke(behaviour, converted);
                }
                catch (TargetInvocationException e)
                {
                    Engine.LogException(e.InnerException);
                }
            }
        }
    }

    public class PhotonView : MonoBehaviour
    {
        public int ViewID;

        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            if (PhotonNetwork.InRoom)
            {
                PhotonNetwork.Transport.SendRpc(ViewID, methodName, target, parameters);
                return;
            }
            if (target == RpcTarget.All || target == RpcTarget.AllBuffered || target == RpcTarget.AllViaServer || target == RpcTarget.AllBufferedViaServer)
            {
                PhotonNetwork.ExecuteRpc(this, methodName, parameters);
            }
        }
    }

    public class MonoBehaviourPun : MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }

    public class MonoBehaviourPunCallbacks : MonoBehaviourPun
    {
        public virtual void OnConnectedToMaster() { }
        public virtual void OnJoinedLobby() { }
        public virtual void OnRoomListUpdate(List<RoomInfo> roomList) { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnPlayerEnteredRoom(Player newPlayer) { }
        public virtual void OnPlayerLeftRoom(Player otherPlayer) { }
        public virtual void OnMasterClientSwitched(Player newMasterClient) { }
        public virtual void OnDisconnected(DisconnectCause cause) { }
    }
}

namespace Photon { }
