// Stand-in for the Photon cloud: a small relay on a loopback address. It keeps the lobby's room
// list and the rooms (name, open, visible, at most MaxPlayers players with actor numbers,
// nicknames and custom properties, the master client), forwards RPCs to their targets, keeps
// buffered RPCs for players who join later, tells the others when a player joins, leaves or drops,
// and hands the master role on. Messages are JSON objects, one a line, both ways.
//   usage: PhotonServer HOST PORT
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Threading;

class Client
{
    public StreamWriter writer;
    public string nick = "";
    public bool inLobby;
    public Room room;
    public int actor;
    public JsonObject props = new JsonObject();

    public void Send(JsonObject message)
    {
        try
        {
            lock (this) writer.WriteLine(message.ToJsonString());
        }
        catch (IOException)
        {
        }
    }
}

class Room
{
    public string name;
    public int maxPlayers;
    public bool open = true, visible = true;
    public int master, nextActor = 1;
    public readonly List<Client> players = new List<Client>();
    public readonly List<(int actor, JsonObject rpc)> buffered = new List<(int, JsonObject)>();

    public JsonObject Describe()
    {
        var list = new JsonArray();
        foreach (Client p in players) list.Add(new JsonObject { ["actor"] = p.actor, ["nick"] = p.nick, ["props"] = p.props.DeepClone() });
        return new JsonObject { ["name"] = name, ["open"] = open, ["visible"] = visible, ["master"] = master, ["max"] = maxPlayers, ["players"] = list };
    }
}

static class Program
{
    static readonly object gate = new object();
    static readonly List<Client> clients = new List<Client>();
    static readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();

    static int Main(string[] args)
    {
        if (args.Length != 2)
        {
            Console.Error.WriteLine("usage: PhotonServer HOST PORT");
            return 2;
        }
        var listener = new TcpListener(IPAddress.Parse(args[0]), int.Parse(args[1]));
        listener.Start();
        Console.WriteLine("listening on " + listener.LocalEndpoint);
        while (true)
        {
            TcpClient socket = listener.AcceptTcpClient();
            new Thread(() => Serve(socket)) { IsBackground = true }.Start();
        }
    }

    static void Serve(TcpClient socket)
    {
        var client = new Client { writer = new StreamWriter(socket.GetStream()) { AutoFlush = true } };
        lock (gate) clients.Add(client);
        try
        {
            var reader = new StreamReader(socket.GetStream());
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                lock (gate) Handle(client, JsonNode.Parse(line).AsObject());
            }
        }
        catch (IOException)
        {
        }
        lock (gate)
        {
            Leave(client);
            clients.Remove(client);
        }
        socket.Close();
    }

    static JsonObject Event(string name) { return new JsonObject { ["ev"] = name }; }

    static void Handle(Client client, JsonObject message)
    {
        switch ((string)message["op"])
        {
            case "hello":
                client.nick = (string)message["nick"];
                client.Send(Event("connected"));
                break;
            case "nick":
                // Only the relay's copy of the name changes, and nobody else is told. In Photon, a
                // nickname set while in a room reaches the other players.
                client.nick = (string)message["nick"];
                break;
            case "joinLobby":
                client.inLobby = true;
                client.Send(Event("joinedLobby"));
                client.Send(RoomList());
                break;
            case "create":
                string name = (string)message["name"];
                if (rooms.ContainsKey(name) || client.room != null)
                {
                    client.Send(Event("joinFailed"));
                    break;
                }
                rooms[name] = new Room { name = name, maxPlayers = (int)message["max"] };
                Join(client, rooms[name]);
                break;
            case "join":
                rooms.TryGetValue((string)message["name"], out Room room);
                bool rejoin = (bool?)message["rejoin"] == true;
                // A rejoin here only skips the open check and still takes a fresh actor number.
                // Photon lets only a player kept inactive by PlayerTTL rejoin, and gives back that
                // player's old actor number.
                if (room == null || client.room != null || room.players.Count >= room.maxPlayers || (!room.open && !rejoin))
                {
                    client.Send(Event("joinFailed"));
                    break;
                }
                Join(client, room);
                break;
            case "leave":
                Leave(client);
                client.Send(Event("left"));
                break;
            case "props":
                // A null value is stored as a null entry, whereas Photon removes a property that
                // is set to null.
                foreach (var pair in message["props"].AsObject()) client.props[pair.Key] = pair.Value?.DeepClone();
                ToOthers(client, new JsonObject { ["ev"] = "props", ["actor"] = client.actor, ["props"] = message["props"].DeepClone() });
                break;
            case "roomState":
                if (client.room == null) break;
                client.room.open = (bool)message["open"];
                client.room.visible = (bool)message["visible"];
                LobbyUpdate();
                break;
            case "rpc":
                Rpc(client, message);
                break;
        }
    }

    static void Join(Client client, Room room)
    {
        client.inLobby = false;
        client.room = room;
        client.actor = room.nextActor++;
        if (room.players.Count == 0) room.master = client.actor;
        room.players.Add(client);
        client.Send(new JsonObject { ["ev"] = "joined", ["actor"] = client.actor, ["room"] = room.Describe() });
        ToOthers(client, new JsonObject { ["ev"] = "entered", ["actor"] = client.actor, ["nick"] = client.nick, ["props"] = client.props.DeepClone() });
        foreach (var (actor, rpc) in room.buffered) client.Send((JsonObject)rpc.DeepClone());
        LobbyUpdate();
    }

    /// <summary>A player who leaves or drops: their buffered RPCs go, and the master role moves on.</summary>
    static void Leave(Client client)
    {
        Room room = client.room;
        if (room == null) return;
        room.players.Remove(client);
        room.buffered.RemoveAll(b => b.actor == client.actor);
        client.room = null;
        client.props = new JsonObject();
        if (room.players.Count == 0)
        {
            rooms.Remove(room.name);
        }
        else
        {
            if (room.master == client.actor)
            {
                room.master = room.players[0].actor;
                foreach (Client other in room.players) other.Send(new JsonObject { ["ev"] = "master", ["actor"] = room.master });
            }
            foreach (Client other in room.players) other.Send(new JsonObject { ["ev"] = "playerLeft", ["actor"] = client.actor });
        }
        LobbyUpdate();
    }

    static void ToOthers(Client client, JsonObject message)
    {
        if (client.room == null) return;
        foreach (Client other in client.room.players.Where(p => p != client)) other.Send((JsonObject)message.DeepClone());
    }

    /// <summary>The sender runs All and its own MasterClient calls itself; the relay delivers the rest.</summary>
    static void Rpc(Client client, JsonObject message)
    {
        Room room = client.room;
        if (room == null) return;
        string target = (string)message["target"];
        var rpc = new JsonObject { ["ev"] = "rpc", ["view"] = message["view"].DeepClone(), ["method"] = message["method"].DeepClone(), ["args"] = message["args"].DeepClone() };
        if (target.Contains("Buffered")) room.buffered.Add((client.actor, rpc));
        IEnumerable<Client> to = target switch
        {
            "MasterClient" => room.players.Where(p => p.actor == room.master && p != client),
            "AllViaServer" or "AllBufferedViaServer" => room.players,
            _ => room.players.Where(p => p != client),
        };
        foreach (Client other in to) other.Send((JsonObject)rpc.DeepClone());
    }

    static JsonObject RoomList()
    {
        var list = new JsonArray();
        // Invisible rooms are listed too, each with its visible flag. Photon leaves invisible
        // rooms out of the lobby's room list.
        foreach (Room room in rooms.Values) list.Add(new JsonObject { ["name"] = room.name, ["count"] = room.players.Count, ["max"] = room.maxPlayers, ["open"] = room.open, ["visible"] = room.visible });
        return new JsonObject { ["ev"] = "roomList", ["rooms"] = list };
    }

    static void LobbyUpdate()
    {
        JsonObject list = RoomList();
        foreach (Client c in clients.Where(c => c.inLobby)) c.Send((JsonObject)list.DeepClone());
    }
}
