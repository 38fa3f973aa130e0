/*
 * Turns off the PhotonView on its object in single-player or when the active scene is
 * "StartScreen_2", the same test NetworkCarColorRpc uses.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using GamePlay;
using UnityEngine.SceneManagement;

using Random = UnityEngine.Random;
using Object = UnityEngine.Object;

namespace GamePlay
{
    public class NetworkCompDisabler : MonoBehaviour {

    private void KillNetwork()
    {
        // Objects without a PhotonView are left alone.
        PhotonView _ph = this.transform.GetComponent<PhotonView>();
        if (_ph)
        {
            _ph.enabled = false;
        }
    }
    
    private void Awake()
    {
        //fix loading scene for multiplayer positioning vehicles
        string _sceneName = SceneManager.GetActiveScene().name;
        if (GlobalMultiplayerValues.IsMultiplayer == false || _sceneName == "StartScreen_2")
        {
            KillNetwork();
        }
	}
}
}
