using System;


/// <summary>Used to store info about the friends' online state and in which room they are.</summary>
/// <see cref="PhotonNetwork.FindFriends"/>
public class FriendInfo
{
    /// <summary>Use UserId.</summary>
    [Obsolete("Use UserId.")]
    public string Name { get { return this.UserId; } }

    /// <summary>UserId of the user (has to be unique).</summary>
    public string UserId { get; protected internal set; }

    /// <summary>If the user is currently online.</summary>
    public bool IsOnline { get; protected internal set; }

    /// <summary>Room name if the user is in a room (null or empty string else).</summary>
    public string Room { get; protected internal set; }

    /// <summary>Is true while being in a room (Room is not null or empty).</summary>
    public bool IsInRoom
    {
        // An offline user never counts as in a room, even if Room still holds a name.
        get { return this.IsOnline && !string.IsNullOrEmpty(this.Room); }
    }

    public override string ToString()
    {
        // The output is the id, a tab, then "is: offline", "playing" when in a room, or "on
        // master" otherwise.
        return string.Format("{0}\t is: {1}", this.UserId, !this.IsOnline ? "offline" : this.IsInRoom ? "playing" : "on master");
    }
}
