// Stand-in for Photon PUN classic's views, RPCs and players (in-process room server, one local player; see README).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Photon
{
    /// <summary>PUN's MonoBehaviour base: gives access to the PhotonView on the same GameObject.</summary>
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView
        {
            get { return GetComponent<PhotonView>(); }
        }
    }
}

/// <summary>Marks a method that PhotonView.RPC may call.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

/// <summary>Who an RPC is meant for.</summary>
public enum PhotonTargets
{
    All,
    Others,
    MasterClient,
    AllBuffered
}

/// <summary>Passed to OnPhotonInstantiate (and OnPhotonSerializeView).</summary>
public struct PhotonMessageInfo
{
}

/// <summary>The data of one OnPhotonSerializeView call: written with SendNext, read back in the same order.</summary>
public class PhotonStream
{
    private readonly Queue<object> m_Data = new Queue<object>();

    public bool isWriting { get; }

    public void SendNext(object obj)
    {
        m_Data.Enqueue(obj);
    }

    public object ReceiveNext()
    {
        return m_Data.Dequeue();
    }
}

/// <summary>A player; the stand-in only ever has the local one (PhotonNetwork.player).</summary>
public class PhotonPlayer
{
    /// <summary>Actor number in the current room, -1 outside a room.</summary>
    public int ID { get; internal set; }

    public string name { get; set; }

    internal PhotonPlayer()
    {
        ID = -1;
        name = string.Empty;
    }
}

/// <summary>A networked object. Its owner is the player who instantiated it (ownerId 0: a scene object, run by the master client).</summary>
public class PhotonView : Photon.MonoBehaviour
{
    public int ownerId;
    public int viewID;
    /// <summary>The components whose OnPhotonSerializeView it sends (set in the scene or prefab); one player: nobody to send to.</summary>
    public List<Component> ObservedComponents = new List<Component>();

    public PhotonPlayer owner
    {
        get
        {
            Room room = PhotonNetwork.room;
            return ownerId > 0 && room != null ? room.FindPlayer(ownerId) : null;
        }
    }

    public bool isMine
    {
        get { return ownerId > 0 ? ownerId == PhotonNetwork.player.ID : PhotonNetwork.isMasterClient; }
    }

    /// <summary>
    /// Runs the [PunRPC] method on this GameObject for the targets that are on this machine. The
    /// local player is the only one and the master client, so every target but Others reaches it
    /// (at once, as PUN runs local calls); buffering has nobody to replay to.
    /// </summary>
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (!PhotonNetwork.inRoom)
        {
            Debug.LogWarning("PhotonView.RPC : \"" + methodName + "\" not sent, the client is not in a room.");
            return;
        }
        Debug.Log("PhotonView.RPC : " + methodName + " to " + target + " from view " + viewID + " (" + gameObject.name + ")");
        if (target == PhotonTargets.Others || (target == PhotonTargets.MasterClient && !PhotonNetwork.isMasterClient))
        {
            return;
        }
        object[] args = parameters ?? new object[0];
        bool called = false;
        foreach (UnityEngine.MonoBehaviour behaviour in GetComponents<UnityEngine.MonoBehaviour>())
        {
            called |= PhotonNetwork.CallMethod(behaviour, methodName, args, true);
        }
        if (!called)
        {
            Debug.LogError("PhotonView.RPC : no [PunRPC] method \"" + methodName + "\" taking these " + args.Length + " arguments on " + gameObject.name);
        }
    }
}
