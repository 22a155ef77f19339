// Stand-in for Photon PUN's PhotonView: runs [PunRPC] methods of its GameObject's scripts here and on the other clients in the room.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class PhotonView : MonoBehaviour {
	internal static readonly List<PhotonView> views = new List<PhotonView>();

	void Awake() {
		views.Add(this);
	}

	void OnDestroy() {
		views.Remove(this);
	}

	// All: sent to the others and run here at once; Others: only sent. Nothing is sent outside a room.
	public void RPC(string methodName, PhotonTargets target, params object[] parameters) {
		if(parameters == null) {
			parameters = new object[0];
		}
		PhotonNetwork.sendRpc(methodName, parameters);
		if(target == PhotonTargets.All) {
			executeRpc(methodName, parameters);
		}
	}

	internal bool executeRpc(string methodName, object[] parameters) {
		bool found = false;
		foreach(MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>()) {
			MethodInfo method = PhotonNetwork.findMethod(behaviour.GetType(), methodName, parameters.Length, true);
			if(method != null) {
				PhotonNetwork.invoke(method, behaviour, parameters);
				found = true;
			}
		}
		return found;
	}
}
