// Stand-in for Photon PUN's PhotonPlayer: a client in the room (the local one is PhotonNetwork.player).
public class PhotonPlayer {
	private int id;
	private string _name;
	private readonly bool isLocal;

	internal PhotonPlayer(int id, string name, bool isLocal) {
		this.id = id;
		_name = name;
		this.isLocal = isLocal;
	}

	public int ID {
		get { return id; }
	}

	// The local player's name is sent to the others in the room once set.
	public string name {
		get { return _name; }
		set {
			_name = value;
			if(isLocal && PhotonNetwork.inRoom) {
				PhotonNetwork.send("name\t" + PhotonNetwork.escape(value));
			}
		}
	}

	public bool isMasterClient {
		get { return PhotonNetwork.inRoom && PhotonNetwork.masterClientId == id; }
	}

	public static PhotonPlayer Find(int ID) {
		foreach(PhotonPlayer player in PhotonNetwork.playerList) {
			if(player.ID == ID) {
				return player;
			}
		}
		return null;
	}

	internal void setId(int value) {
		id = value;
	}

	internal void setNameFromNetwork(string value) {
		_name = value;
	}
}
