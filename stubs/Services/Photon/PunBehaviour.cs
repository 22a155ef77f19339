// Stand-in for Photon PUN's Photon.PunBehaviour: a MonoBehaviour with overridable PUN callbacks.
namespace Photon {
	/// <summary>
	/// Unlike PUN's, derives from UnityEngine.MonoBehaviour rather than Photon.MonoBehaviour, so it
	/// has no photonView.
	/// </summary>
	public class PunBehaviour : UnityEngine.MonoBehaviour {
		public virtual void OnConnectedToMaster() {
		}

		public virtual void OnJoinedLobby() {
		}

		public virtual void OnJoinedRoom() {
		}

		public virtual void OnConnectionFail(DisconnectCause cause) {
		}

		public virtual void OnFailedToConnectToPhoton(DisconnectCause cause) {
		}

		public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer) {
		}

		public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) {
		}

		public virtual void OnMasterClientSwitched(PhotonPlayer newMasterClient) {
		}
	}
}
