using UnityEngine;

//just a pack of static members and static methods

public class MultiplayerGamePlay 
{
    protected static bool m_IsMaster = true; //for using non-multiplayer game without setting 
    protected static bool m_IsMultiplayer = true;

    /// <summary>
    /// Outside multiplayer this always reads true and writes are ignored, so single-player code
    /// always acts as master.
    /// </summary>
    public static bool isMaster
    {
        get
        {
            if (!isMultiplayer)
            {
                return true; //for non multipayer no need to verify
            }
            return m_IsMaster;
        }
        set { if (!isMultiplayer) return; m_IsMaster = value; }
    }

    public static bool isMultiplayer
    {
        get{return m_IsMultiplayer;}
        set{m_IsMultiplayer = value;}
    }
}
