// Stand-in for Photon PUN's PunRPC attribute: marks a method that PhotonView.RPC may call.
using System;

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute {
}
