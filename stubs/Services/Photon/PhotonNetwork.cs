// Stand-in for Photon PUN's PhotonNetwork: a TCP client of the loopback relay (stubs/Relay) in place of the Photon cloud.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

public static class PhotonNetwork {
	private class Connection {
		public TcpClient client;
		public StreamWriter writer;
		public bool closed;
	}

	private struct Message {
		public Connection connection;
		public string line;
	}

	// Filled by the socket threads, handled at the start of each frame.
	private static readonly BlockingCollection<Message> incoming = new BlockingCollection<Message>();
	// How long a frame waits for the relay's answer to a connect or join (real time, ms).
	private const int replyTimeout = 3000;
	private static readonly List<string> localCallbacks = new List<string>();
	private static Connection current;
	private static bool _connected;
	private static bool _connecting;
	private static bool joining;
	private static Room _room;
	private static readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
	private static readonly PhotonPlayer localPlayer = new PhotonPlayer(-1, "", true);
	internal static int masterClientId;

	static PhotonNetwork() {
		EngineHost.frameStarted += handleIncoming;
	}

	public static bool connected {
		get { return _connected; }
	}

	public static bool connecting {
		get { return _connecting; }
	}

	public static bool isMasterClient {
		get { return localPlayer.isMasterClient; }
	}

	public static PhotonPlayer player {
		get { return localPlayer; }
	}

	public static PhotonPlayer[] playerList {
		get { return players.ToArray(); }
	}

	public static Room room {
		get { return _room; }
	}

	internal static bool inRoom {
		get { return _room != null; }
	}

	public static bool ConnectUsingSettings(string gameVersion) {
		if(current != null) {
			Debug.LogWarning("ConnectUsingSettings: already connected or connecting");
			return false;
		}
		// gameVersion is ignored; the relay address comes from the GAME_RELAY setting rather than
		// Photon's server settings.
		string address = EngineHost.setting("GAME_RELAY", "127.0.0.1:5055");
		int colon = address.LastIndexOf(':');
		string host = address.Substring(0, colon);
		int port = int.Parse(address.Substring(colon + 1), CultureInfo.InvariantCulture);
		Connection connection = new Connection();
		current = connection;
		_connecting = true;
		Thread thread = new Thread(() => run(connection, host, port));
		thread.IsBackground = true;
		thread.Start();
		return true;
	}

	public static bool JoinRandomRoom() {
		if(!_connected || inRoom || joining) {
			return false;
		}
		joining = true;
		send("join\t" + escape(localPlayer.name));
		return true;
	}

	// The relay names rooms itself; roomName is not used.
	public static bool CreateRoom(string roomName) {
		if(!_connected || inRoom) {
			return false;
		}
		joining = true;
		send("create\t" + escape(localPlayer.name));
		return true;
	}

	public static void Disconnect() {
		Connection connection = current;
		if(connection == null) {
			return;
		}
		lock(connection) {
			connection.closed = true;
			if(connection.client != null) {
				connection.client.Close();
			}
		}
		current = null;
		_connected = false;
		_connecting = false;
		joining = false;
		if(inRoom) {
			localCallbacks.Add("OnLeftRoom");
		}
		localCallbacks.Add("OnDisconnectedFromPhoton");
		leaveRoom();
	}

	private static void run(Connection connection, string host, int port) {
		TcpClient client = new TcpClient();
		try {
			client.NoDelay = true;
			client.Connect(host, port);
		} catch(Exception) {
			client.Close();
			incoming.Add(new Message { connection = connection, line = "@failed" });
			return;
		}
		lock(connection) {
			if(connection.closed) {
				client.Close();
				return;
			}
			connection.client = client;
			connection.writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false));
			connection.writer.NewLine = "\n";
			connection.writer.AutoFlush = true;
		}
		incoming.Add(new Message { connection = connection, line = "@connected" });
		try {
			StreamReader reader = new StreamReader(client.GetStream(), new UTF8Encoding(false));
			string line;
			while((line = reader.ReadLine()) != null) {
				incoming.Add(new Message { connection = connection, line = line });
			}
		} catch(Exception) {
		}
		incoming.Add(new Message { connection = connection, line = "@dropped" });
	}

	internal static void send(string line) {
		Connection connection = current;
		if(!_connected || connection == null) {
			return;
		}
		try {
			connection.writer.WriteLine(line);
		} catch(IOException) {
			// the socket thread reports the drop
		}
	}

	internal static void sendRpc(string methodName, object[] parameters) {
		if(!inRoom) {
			return;
		}
		StringBuilder line = new StringBuilder("rpc\t");
		line.Append(escape(methodName));
		foreach(object value in parameters) {
			line.Append('\t').Append(encode(value));
		}
		send(line.ToString());
	}

	private static void leaveRoom() {
		_room = null;
		players.Clear();
		localPlayer.setId(-1);
		masterClientId = 0;
	}

	private static void handleIncoming() {
		while(localCallbacks.Count > 0) {
			string callback = localCallbacks[0];
			localCallbacks.RemoveAt(0);
			sendMonoMessage(callback, new object[0]);
		}
		// Frames run faster than real time, so a frame waits for the answer to a pending connect or join.
		Message message;
		while(incoming.TryTake(out message, _connecting || joining ? replyTimeout : 0)) {
			if(message.connection == current) {
				handle(message.line);
			}
		}
	}

	private static void handle(string line) {
		string[] f = line.Split('\t');
		switch(f[0]) {
		case "@connected":
			_connecting = false;
			_connected = true;
			sendMonoMessage("OnConnectedToMaster", new object[0]);
			break;
		case "@failed":
			current = null;
			_connecting = false;
			sendMonoMessage("OnFailedToConnectToPhoton", new object[] { DisconnectCause.ExceptionOnConnect });
			break;
		case "@dropped":
			current.client.Close();
			current = null;
			_connected = false;
			joining = false;
			leaveRoom();
			sendMonoMessage("OnConnectionFail", new object[] { DisconnectCause.DisconnectByServer });
			sendMonoMessage("OnDisconnectedFromPhoton", new object[0]);
			break;
		case "joinfailed":
			joining = false;
			sendMonoMessage("OnPhotonRandomJoinFailed", new object[] { new object[] { (short)32760, "No match found" } });
			break;
		case "joined":
			// joined, created, own id, master id, open, then id and name of each player
			joining = false;
			localPlayer.setId(int.Parse(f[2]));
			masterClientId = int.Parse(f[3]);
			_room = new Room(f[4] == "1");
			for(int i = 5; i + 1 < f.Length; i += 2) {
				int id = int.Parse(f[i]);
				players.Add(id == localPlayer.ID ? localPlayer : new PhotonPlayer(id, unescape(f[i + 1]), false));
			}
			if(f[1] == "1") {
				sendMonoMessage("OnCreatedRoom", new object[0]);
			}
			sendMonoMessage("OnJoinedRoom", new object[0]);
			break;
		case "entered": {
			PhotonPlayer newPlayer = new PhotonPlayer(int.Parse(f[1]), unescape(f[2]), false);
			players.Add(newPlayer);
			sendMonoMessage("OnPhotonPlayerConnected", new object[] { newPlayer });
			break;
		}
		case "left": {
			// left, id of who left, master id now
			PhotonPlayer otherPlayer = PhotonPlayer.Find(int.Parse(f[1]));
			int newMaster = int.Parse(f[2]);
			players.Remove(otherPlayer);
			if(newMaster != masterClientId) {
				masterClientId = newMaster;
				sendMonoMessage("OnMasterClientSwitched", new object[] { PhotonPlayer.Find(newMaster) });
			}
			sendMonoMessage("OnPhotonPlayerDisconnected", new object[] { otherPlayer });
			break;
		}
		case "name":
			PhotonPlayer.Find(int.Parse(f[1])).setNameFromNetwork(unescape(f[2]));
			break;
		case "open":
			_room.setOpenFromNetwork(f[1] == "1");
			break;
		case "rpc":
			// rpc, sender id, method, arguments
			string methodName = unescape(f[2]);
			object[] parameters = new object[f.Length - 3];
			for(int i = 0; i < parameters.Length; i++) {
				parameters[i] = decode(f[i + 3]);
			}
			bool found = false;
			// Messages carry no view id, so the first live view with a matching RPC method runs
			// it, while PUN delivers each RPC to the PhotonView with the id it was called on.
			foreach(PhotonView view in views()) {
				if(view && view.executeRpc(methodName, parameters)) {
					found = true;
					break;
				}
			}
			if(!found) {
				Debug.LogError("PhotonView with RPC method " + methodName + " not found");
			}
			break;
		}
	}

	private static PhotonView[] views() {
		return PhotonView.views.ToArray();
	}

	// Like PUN: to every script on an active GameObject that has a method of that name; one declared
	// without the parameters is called without them.
	private static void sendMonoMessage(string methodName, object[] parameters) {
		foreach(MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()) {
			if(!behaviour) {
				continue;
			}
			MethodInfo method = findMethod(behaviour.GetType(), methodName, parameters.Length, false);
			if(method == null && parameters.Length > 0) {
				method = findMethod(behaviour.GetType(), methodName, 0, false);
			}
			if(method != null) {
				invoke(method, behaviour, method.GetParameters().Length == 0 ? new object[0] : parameters);
			}
		}
	}

	internal static MethodInfo findMethod(Type type, string methodName, int parameterCount, bool rpc) {
		for(; type != null && type != typeof(MonoBehaviour); type = type.BaseType) {
			foreach(MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				// Matches by name and parameter count only, not parameter types, which PUN also
				// checks.
				if(method.Name == methodName && method.GetParameters().Length == parameterCount && (!rpc || method.IsDefined(typeof(PunRPC), true))) {
					return method;
				}
			}
		}
		return null;
	}

	// As in Unity, an exception in a script is logged and the rest goes on.
	internal static void invoke(MethodInfo method, object target, object[] parameters) {
		try {
			method.Invoke(target, parameters);
		} catch(TargetInvocationException e) {
			Debug.LogError(e.InnerException.ToString());
		}
	}

	internal static string escape(string text) {
		if(text == null) {
			return "";
		}
		return text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
	}

	private static string unescape(string text) {
		StringBuilder result = new StringBuilder();
		for(int i = 0; i < text.Length; i++) {
			char c = text[i];
			if(c == '\\' && i + 1 < text.Length) {
				i++;
				c = text[i] == 't' ? '\t' : text[i] == 'n' ? '\n' : text[i] == 'r' ? '\r' : text[i];
			}
			result.Append(c);
		}
		return result.ToString();
	}

	// RPC values: i:int, b:bool, f:float, s:string, n: null, v:x,y,z (Vector3).
	private static string encode(object value) {
		CultureInfo invariant = CultureInfo.InvariantCulture;
		if(value == null) {
			return "n:";
		} else if(value is int) {
			return "i:" + ((int)value).ToString(invariant);
		} else if(value is bool) {
			return (bool)value ? "b:1" : "b:0";
		} else if(value is float) {
			return "f:" + ((float)value).ToString("R", invariant);
		} else if(value is string) {
			return "s:" + escape((string)value);
		} else if(value is Vector3) {
			Vector3 v = (Vector3)value;
			return "v:" + v.x.ToString("R", invariant) + "," + v.y.ToString("R", invariant) + "," + v.z.ToString("R", invariant);
		}
		// Only these six kinds are supported; other types that PUN can serialize, such as byte,
		// long, double or arrays, throw here.
		throw new ArgumentException("RPC argument type not supported: " + value.GetType());
	}

	private static object decode(string field) {
		CultureInfo invariant = CultureInfo.InvariantCulture;
		string text = field.Substring(2);
		switch(field[0]) {
		case 'i':
			return int.Parse(text, invariant);
		case 'b':
			return text == "1";
		case 'f':
			return float.Parse(text, invariant);
		case 's':
			return unescape(text);
		case 'v':
			string[] xyz = text.Split(',');
			return new Vector3(float.Parse(xyz[0], invariant), float.Parse(xyz[1], invariant), float.Parse(xyz[2], invariant));
		}
		return null;
	}
}
