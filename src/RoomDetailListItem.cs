/*
 * A room-list entry that, when clicked, joins its named room through the MenuLobby on the object
 * tagged "Network".
 */
using UnityEngine;

public class RoomDetailListItem : MonoBehaviour {

    public string m_RoomName;

    // Use this for initialization
    void Start () {
	
	}
	
    public void OnClick()
    {
        // A null name or a one-character name is ignored.
        if (m_RoomName != null && m_RoomName.Length > 1)
        {
            GameObject.FindGameObjectWithTag("Network").GetComponent<MenuLobby>().OnJoinExistingRoom(m_RoomName);
        }
    }
}
