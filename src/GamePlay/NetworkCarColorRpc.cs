/*
 * Keeps a networked car's body paint in step across players. In a multiplayer scene, every copy
 * starts a two-second timer, but only the owning client acts when it fires: it reads the globally
 * selected body color, paints its own car through the PaintShopOneCar component, and sends the
 * color with the owner's name as a buffered RPC. Other clients apply that color only when the name
 * matches their view's owner. Awake switches the component off outside multiplayer or on the
 * start-screen scene. The owning copy also hands itself to MultiplayerGameManager, and the
 * PhotonView is registered for debugging when the debug window is on.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Garage;
using GamePlay;
using UnityEngine.SceneManagement;

using Random = UnityEngine.Random;
using Object = UnityEngine.Object;

namespace GamePlay
{
    public class NetworkCarColorRpc : Photon.MonoBehaviour {
    /// <summary>
    /// Last applied color, alpha included; SendColor overwrites it from
    /// GlobalMultiplayerValues.SelectedBodyColor.
    /// </summary>
    public Color m_CurrentCarColorRaw;
    /// <summary>
    /// RGB form of the color sent over the network; alpha is not carried.
    /// </summary>
    public Vector3 m_CurrentColorVector;
    private PaintShopOneCar m_PaintShopColor;
    private PhotonView m_netView;

    /// <summary>
    /// Set in Awake so that Start returns at once when networking is not wanted.
    /// </summary>
    private bool _isIgnoreStart = false;

    /// <summary>
    /// Stores both forms of the color before painting, so the fields hold the color even when no
    /// PaintShopOneCar is found and only an error is logged. The component is looked up lazily in
    /// case Start has not cached it yet.
    /// </summary>
    private void SetColorToBody(Color c)
    {
        m_CurrentCarColorRaw = c;
        m_CurrentColorVector = new Vector3(c.r, c.g, c.b);
        
        if (m_PaintShopColor == null)
        {
            m_PaintShopColor = this.transform.GetComponent<PaintShopOneCar>();
        }

        if (m_PaintShopColor)
        {
            m_PaintShopColor.SetColorRaw(m_CurrentCarColorRaw);
        }
        else
        {
            Debug.LogError("NetworkCarColorRpc : SetColorToBody : m_PaintShopColor == null");
        }
    }

    private Color RefreshSavedColor()
    {
        //get saved color
        Color c = GlobalMultiplayerValues.SelectedBodyColor;
        return c;
    }

    /// <summary>
    /// Runs on every client that receives the buffered call, including players who join later. The
    /// owner returns early because SendColor has already painted its car locally.
    /// </summary>
    [PunRPC]
    private void SetColorRpc(Vector3 color, string name)
    {
        if (m_netView == null)
        {
            m_netView = m_netView = this.transform.GetComponent<PhotonView>();
        }

        if (m_netView == null)
        {
            Debug.LogError("SetColorRpc : m_netView == null");
        }

        if (m_netView.isMine)
        {
            return;
        }

        // Rebuilt with Unity's three-argument Color constructor, so alpha is 1 whatever the
        // sender's alpha was.
        Color c = new Color(color.x, color.y, color.z);
        // Only the copy whose owner's name matches the sender's name is repainted.
        if (m_netView.owner.name == name)
        {
            //set color to body
            SetColorToBody(c);
        }
    }

    private void CheckEnabledDebug()
    {
        if (m_netView == null)
        {
            Debug.LogError("NetworkCarColorRpc : CheckEnabledDebug : m_netView == null");
            return;
        }
        
        //check only you car
        bool _isShowdebug = false;
        
        //check if debug button wnd is on
        if (GamePlayRootUiCtrl.Instance)
        {
            _isShowdebug = GamePlayRootUiCtrl.Instance.isShowDebugWnd;
        }
        else
        {
            Debug.LogError("NetworkCarColorRpc : CheckEnabledDebug : GamePlayRootUiCtrl.Instance == null");
        }
        
        //display.
        if (_isShowdebug == false)
        {
            return;
        }
        RegisterCurerntPhotonViewInDebug(m_netView);
    }
    
    /// <summary>
    /// Does nothing when the debug window singleton is absent.
    /// </summary>
    private void RegisterCurerntPhotonViewInDebug(PhotonView _view)
    {
        if (GamePlayWndDebug.Instance)
        {
            GamePlayWndDebug.Instance.RegisaterPhotonView(_view);
        }
    }

    /// <summary>
    /// Only an owned view does anything here; remote copies fall through without sending.
    /// </summary>
    public void SendColor()
    {
        if (m_netView == null)
        {
            m_netView = m_netView = this.transform.GetComponent<PhotonView>();
        }

        if (m_netView == null)
        {
            Debug.LogError("SendColor : m_netView == null");
        }

        if (m_netView.isMine)
        {
            m_CurrentCarColorRaw = RefreshSavedColor();
            //set owner nw color
            SetColorToBody(m_CurrentCarColorRaw);
            
            //transform to vector
            m_CurrentColorVector = new Vector3(m_CurrentCarColorRaw.r, m_CurrentCarColorRaw.g, m_CurrentCarColorRaw.b);
            //and send
            m_netView.RPC("SetColorRpc", PhotonTargets.AllBuffered, m_CurrentColorVector, m_netView.owner.name);
        }
    }
    
    
     private IEnumerator SendColorCo(float delay)
     {
        // The delay comes from Start (2 seconds), so the send happens after that much time has
        // passed in the scene.
        yield return new WaitForSeconds(delay);
        SendColor();
     }

    private void Awake()
    {
        //fix loading scene for multiplayer positioning vehicles
        string _sceneName = SceneManager.GetActiveScene().name;
        // The same test as in NetworkCompDisabler, so both components switch off together in
        // single-player and on "StartScreen_2".
        if (GlobalMultiplayerValues.IsMultiplayer == false || _sceneName == "StartScreen_2")
        {
            _isIgnoreStart = true;
            this.enabled = false;
        }
    }

    // Use this for initialization
    void Start ()
    {
        if (_isIgnoreStart)
        {
            return;
        }
        // Cached here; SetColorToBody and the RPC still look them up again if these come back
        // null.
        this.m_netView = this.transform.GetComponent<PhotonView>();
        this.m_PaintShopColor = this.transform.GetComponent<PaintShopOneCar>();

        if (!m_netView)
        {
            Debug.LogError("NetworkCarColorRpc : Awake : m_netView == null.");
            return;
        }
        
        //we need send color after loading screen has end
        StartCoroutine(SendColorCo(2.0f));
        
        // The coroutine above runs on every copy, but only the owner's SendColor sends anything;
        // the owner is also the only copy registered with the game manager.
        if (m_netView.isMine)
        {
            if (MultiplayerGameManager.Instance)
            {
                MultiplayerGameManager.Instance.SetMainCarColorComponent(this);
            }
            else
            {
                Debug.LogError("NetworkCarColorRpc : Start : MultiplayerGameManager.Instance == null");
            }
        }
        
        // Runs for every copy, owned or remote, so each car's view is registered when the debug
        // window is shown.
        CheckEnabledDebug();
    }
}
}
