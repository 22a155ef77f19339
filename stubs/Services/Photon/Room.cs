// Stand-in for Photon PUN's Room: the room the client is in, as the relay stand-in reports it.
public class Room {
	private bool _open;

	internal Room(bool open) {
		_open = open;
	}

	// Setting it tells the relay, which stops or allows random joins to this room.
	public bool open {
		get { return _open; }
		set {
			_open = value;
			PhotonNetwork.send("open\t" + (value ? "1" : "0"));
		}
	}

	internal void setOpenFromNetwork(bool value) {
		_open = value;
	}
}
