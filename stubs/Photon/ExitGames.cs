// Stand-in for Photon PUN classic's ExitGames types (in-process room server, one local player; see README).
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    /// <summary>Photon's Hashtable: a Dictionary whose indexer answers null for a missing key.</summary>
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get
            {
                object value;
                return TryGetValue(key, out value) ? value : null;
            }
            set { base[key] = value; }
        }
    }
}

namespace ExitGames.Client.GUI
{
    /// <summary>The gizmo shapes drawn by the game's GizmoTypeDrawer.</summary>
    public enum GizmoType
    {
        WireSphere,
        Sphere,
        WireCube,
        Cube
    }
}
