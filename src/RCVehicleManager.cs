/*
 * Ties one car into the race. Start caches its controller and checkpoint counter, subscribes to
 * the race start and end events, and registers the car with rank calculation, mobile controls and
 * the camera. Each frame Update compares the car's lap count with RCGameManager.NumberOfLaps. On
 * the first frame the target is reached, it marks the counter finished and reports name, elapsed
 * time and damage to RCRankCalculation. In multiplayer, ownership of the PhotonView decides which
 * car counts as main, and cars owned by another client are not reported from this instance.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RCVehicleManager : MonoBehaviour
{
    public bool m_IsAllowedToCollectNOS;

    public bool m_DisableOnRaceEnd = true;

    private RCC_CarControllerV3 m_RCCCarController;
    private RCCheckPointCounter m_RCCheckPointCounter;
    /// <summary>
    /// Set when the lap target is reached and checked first in Update. OnRaceStart clears it.
    /// </summary>
    private bool m_IsRaceFinished = false;
    /// <summary>
    /// Makes sure each car is reported at most once. Nothing shown resets it.
    /// </summary>
    private bool m_FinishPlayerAdded = false;

    #region Handle Finished Players
    private void SetPlayerFinished(bool _finished)
    {
        Debug.Log("RCVehicleManager : AddPlayerToFinishedList : name " + transform.name);

        // Returns before the flag is set for cars owned by another client. For local and AI cars
        // the flag is set even when RCRankCalculation is missing.
        if (m_FinishPlayerAdded)
        {
            return;
        }

        if(RCRankCalculation.Instance)
        {
            bool _isMainCar = true;
            if (GetComponent<RCC_AICarController>())
            {
                _isMainCar = false;
            }
            bool _isMultiplayerNotMine = false;

            bool _isMultiplayer = GlobalMultiplayerValues.IsMultiplayer;

            if (_isMultiplayer)
            {
                PhotonView photonView = GetComponent<PhotonView>();
                if (photonView)
                {
                    _isMultiplayerNotMine = !photonView.isMine;
                    _isMainCar = photonView.isMine;
                }
                else
                {
                    Debug.LogError("PhotonView == null in car " + transform.name);
                }
            }
            
            // A car owned by another client stops here, so it reaches neither SetCarFinished nor
            // the flag below.
            if (_isMultiplayer && _isMultiplayerNotMine)
            {
                return;
            }

            int _raceRank = 0;
            string _playerName = gameObject.name;
            // The time comes from the static RCTimeHandler clock at the moment the lap target is
            // reached, not from a per-car timer.
            float _totalTime = RCTimeHandler.TimeElapse;
            float _damage = GetDamage();
            bool _finishedRace = _finished;
            if (m_RCCheckPointCounter != null)
            {
                _raceRank = m_RCCheckPointCounter.GetRank();
            }
            else
            {
                Debug.LogError("RCVehicleManager : UpadtePlayersData : m_RCCheckPointCounter == null");
            }

            RCRankCalculation.Instance.SetCarFinished(_playerName, _totalTime, 0, _damage);
        }
        else
        {
            Debug.LogError("RCVehicleManager : AddPlayerToFinishedList : RaceFinishPlayersData.Instance == null");
        }

        m_FinishPlayerAdded = true;
    }
    #endregion

    /// <summary>
    /// Runs as a coroutine so multiplayer can wait before registering. The order is: rank
    /// calculation, then mobile buttons for the main car only, then camera spawn poses.
    /// </summary>
    private IEnumerator RegistratePlayerInOtherComponents()
    {
        string _playerName = transform.name;
        bool _isMainCar = true;
        if(GetComponent<RCC_AICarController>())
        {
            _isMainCar = false;
        }

        bool _isMultiplayerNotMine = false;
        bool _isMultiplayer = GlobalMultiplayerValues.IsMultiplayer;
        if (_isMultiplayer)
        {
            PhotonView photonView = GetComponent<PhotonView>();
            if (photonView)
            {
                _isMultiplayerNotMine = !photonView.isMine;
                _isMainCar = photonView.isMine;
                _playerName = photonView.owner.name;
            }
            else
            {
                Debug.LogError("PhotonView == null in car " + transform.name);
            }
        }

        if (_isMultiplayer)
        {
            yield return new WaitForSeconds(2);
            // After the 2 s wait, the owner name read above is replaced by the object name. That
            // matches the gameObject.name that SetPlayerFinished later passes to SetCarFinished.
            _playerName = transform.name;
        }
        RCCheckPointCounter _checkPointCounter = transform.GetComponent<RCCheckPointCounter>();
        // A missing counter is only logged, and is still passed to RegistrateCar as null.
        if(_checkPointCounter == null)
        {
            Debug.LogError("RCVehicleManager : RegistratePlayerInOtherComponents : _checkPointCounter == null");
        }

        #region Registrate in FinishList
        if (RCRankCalculation.Instance)
        {
            RCRankCalculation.Instance.RegistrateCar(_checkPointCounter);
            RCRankCalculation.Instance.SetMultiplayerValuesCar(_playerName, _isMultiplayerNotMine, _isMainCar);
        }
        else
        {
            Debug.LogError("RCVehicleManager : RegistratePlayerInFinList : RCRankCalculation.Instance == null");
        }
        #endregion

        #region Registrate in RCC_MobileButtons
        // Only the main car binds to the on-screen controls: the non-AI car in single player, or
        // the locally owned car in multiplayer.
        if (_isMainCar)
        {
            if (RCC_MobileButtons.Instance)
            {
                RCC_MobileButtons.Instance.RegistrateMainCar(m_RCCCarController);
            }
            else
            {
                Debug.LogError("RCC_MobileButtons.Instance == null");
            }
        }
        #endregion

        #region Registrate car poses in camera
        if (RCCameraManager.Instance)
        {
            RCCameraManager.Instance.AddCarsPosesSpawn(transform, _isMainCar);
        }
        else
        {
            Debug.LogError("RCVehicleManager : Start() : RCCameraManager.Instance == null .  IF YOU SEE THIS ERROR in non race scene - this error is nevermind ");
        }
        #endregion

        yield return null;
    }

    #region UnityFunctions
    void Start()
    {
        // The components are cached before the coroutine starts. In single player the coroutine
        // runs straight through to RegistrateMainCar, which uses m_RCCCarController.
        m_RCCCarController = GetComponent<RCC_CarControllerV3>();
        m_RCCheckPointCounter = GetComponent<RCCheckPointCounter>();
        RCEventHandler.StartRace += new RCEventHandler.Genaral(OnRaceStart);
        RCEventHandler.EndRace += new RCEventHandler.Genaral(OnRaceEnd);
        StartCoroutine(RegistratePlayerInOtherComponents());
    }

    void OnDestroy()
    {
        // A new delegate for the same method can be removed because delegate equality compares
        // target and method. Without these removals the static events would keep calling this
        // destroyed component.
        RCEventHandler.StartRace -= new RCEventHandler.Genaral(OnRaceStart);
        RCEventHandler.EndRace -= new RCEventHandler.Genaral(OnRaceEnd);
    }
    #endregion

    #region RCEvents
    /// <summary>
    /// Toggles the engine through KillOrStartEngine at each race start. In the Night environment it
    /// also switches on high beams.
    /// </summary>
    void OnRaceStart()
    {
        m_IsRaceFinished = false;
        if (m_RCCCarController != null)
        {
            m_RCCCarController.KillOrStartEngine();
        }
        if(RCGameManager.Instance.m_Environment == RCGameManager.Environment.Night)
        {
            m_RCCCarController.highBeamHeadLightsOn = true;
        }
    }

    void OnRaceEnd()
    {
        if(!m_IsRaceFinished)
        {
            
        }
    }
    #endregion

    #region Triggers
    void OnTriggerEnter(Collider other)
    {

    }
    #endregion

    #region Protected Functions
    /// <summary>
    /// Subclasses can override this. Without a controller it logs an error and reports 0.
    /// </summary>
    protected virtual float GetDamage()
    {
        if (m_RCCCarController != null)
        {
            return m_RCCCarController.DamageRation;
        }
        else
        {
            Debug.LogError("RCVehicleManager : GetDamage: m_RCCCarController == null");
            return 0;
        }
    }
    #endregion

    #region Update Logic
    /// <summary>
    /// Returns early when there is no game manager or the car has already finished. Laps are
    /// compared with &gt;=, so with NumberOfLaps 3 the car finishes on the frame Lap reaches 3.
    /// m_RCCheckPointCounter must exist by this point.
    /// </summary>
    void Update()
    {
        if(RCGameManager.Instance == null)
        {
            return;
        }

        if (m_IsRaceFinished)
        {
            return;
        }

        if (m_RCCheckPointCounter.Lap >= RCGameManager.Instance.NumberOfLaps && !m_IsRaceFinished)
        {
            m_IsRaceFinished = true;
            m_RCCheckPointCounter.m_FinishedRace = true;
            SetPlayerFinished(true);
        }
        else if (RCGameManager.Instance.m_GameState == RCGameManager.GameState.GameOver)
        {
        }
    }
    #endregion
}
