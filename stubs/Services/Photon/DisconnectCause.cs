// Stand-in for Photon PUN's DisconnectCause: why a connection failed or dropped.
public enum DisconnectCause {
	ExceptionOnConnect,
	DisconnectByServer
}
