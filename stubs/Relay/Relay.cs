// Stand-in for the Photon cloud: a loopback relay with rooms of up to four that passes the PUN stand-in's messages
// (one a line, tab-separated) between the clients in a room.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class Relay {
	private class Client {
		public int id;
		public string name = "";
		public Room room;
		public StreamWriter writer;
	}

	private class Room {
		public bool open = true;
		public List<Client> clients = new List<Client>();
	}

	private const int maxPlayers = 4;
	private static readonly object gate = new object();
	private static readonly List<Room> rooms = new List<Room>();
	private static int lastId;

	public static void Main(string[] args) {
		string address = Environment.GetEnvironmentVariable("GAME_RELAY");
		if(string.IsNullOrEmpty(address)) {
			address = "127.0.0.1:5055";
		}
		int colon = address.LastIndexOf(':');
		string host = address.Substring(0, colon);
		int port = int.Parse(address.Substring(colon + 1), CultureInfo.InvariantCulture);
		for(int i = 0; i + 1 < args.Length; i++) {
			if(args[i] == "--port") {
				port = int.Parse(args[i + 1], CultureInfo.InvariantCulture);
			}
		}
		TcpListener listener = new TcpListener(Dns.GetHostAddresses(host)[0], port);
		listener.Start();
		Console.WriteLine("relay listening on " + listener.LocalEndpoint);
		while(true) {
			TcpClient tcp = listener.AcceptTcpClient();
			Thread thread = new Thread(() => serve(tcp));
			thread.IsBackground = true;
			thread.Start();
		}
	}

	private static void serve(TcpClient tcp) {
		tcp.NoDelay = true;
		Client client = new Client();
		client.writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false));
		client.writer.NewLine = "\n";
		client.writer.AutoFlush = true;
		StreamReader reader = new StreamReader(tcp.GetStream(), new UTF8Encoding(false));
		try {
			string line;
			while((line = reader.ReadLine()) != null) {
				lock(gate) {
					handle(client, line);
				}
			}
		} catch(IOException) {
		}
		lock(gate) {
			leave(client);
		}
		tcp.Close();
	}

	// Names and RPC arguments stay escaped as the clients sent them.
	private static void handle(Client client, string line) {
		string[] f = line.Split('\t', 2);
		string rest = f.Length > 1 ? f[1] : "";
		switch(f[0]) {
		case "join":
			if(client.room != null) {
				return;
			}
			client.name = rest;
			Room free = rooms.Find(r => r.open && r.clients.Count < maxPlayers);
			if(free == null) {
				write(client, "joinfailed");
			} else {
				enter(client, free, false);
			}
			break;
		case "create":
			if(client.room != null) {
				return;
			}
			client.name = rest;
			Room room = new Room();
			rooms.Add(room);
			enter(client, room, true);
			break;
		case "name":
			client.name = rest;
			toOthers(client, "name\t" + client.id + "\t" + rest);
			break;
		case "open":
			if(client.room != null) {
				client.room.open = rest == "1";
				toOthers(client, "open\t" + rest);
			}
			break;
		case "rpc":
			toOthers(client, "rpc\t" + client.id + "\t" + rest);
			break;
		}
	}

	private static void enter(Client client, Room room, bool created) {
		// Ids count up across all rooms and are never reused, while Photon numbers actors within
		// each room starting at 1.
		client.id = ++lastId;
		client.room = room;
		room.clients.Add(client);
		StringBuilder joined = new StringBuilder("joined\t");
		joined.Append(created ? "1" : "0").Append('\t').Append(client.id).Append('\t').Append(master(room)).Append('\t').Append(room.open ? "1" : "0");
		foreach(Client c in room.clients) {
			joined.Append('\t').Append(c.id).Append('\t').Append(c.name);
		}
		write(client, joined.ToString());
		toOthers(client, "entered\t" + client.id + "\t" + client.name);
	}

	private static void leave(Client client) {
		Room room = client.room;
		if(room == null) {
			return;
		}
		room.clients.Remove(client);
		client.room = null;
		if(room.clients.Count == 0) {
			rooms.Remove(room);
			return;
		}
		foreach(Client c in room.clients) {
			write(c, "left\t" + client.id + "\t" + master(room));
		}
	}

	// The master client is the lowest id in the room.
	private static int master(Room room) {
		int lowest = int.MaxValue;
		foreach(Client c in room.clients) {
			lowest = Math.Min(lowest, c.id);
		}
		return lowest;
	}

	private static void toOthers(Client client, string line) {
		if(client.room == null) {
			return;
		}
		foreach(Client c in client.room.clients) {
			if(c != client) {
				write(c, line);
			}
		}
	}

	private static void write(Client client, string line) {
		try {
			client.writer.WriteLine(line);
		} catch(IOException) {
			// that client's own thread sees the drop and leaves
		}
	}
}
