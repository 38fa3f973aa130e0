using System.Collections.Generic;
using GamePlay;
using UnityEngine;

namespace GamePlay
{
/// <summary>
/// The rival labels over the racers. Each car's RCRankDistanceLabel registers here: the main
/// player's car through SetMainPlayerObj, every other car through AddPlayer, which instantiates
/// m_LabelPrefab for it. The prefab carries either a world-space OneRankDistanceLabel (placed
/// m_LabelOffset above the car) or a screen-space OnePlayerGamePlayLabel (placed under
/// m_LabelsPivot, the HUD canvas); the labels read the main player and its rank back from here.
/// A label is removed when its car is gone.
/// </summary>
public class PlayersLabelsGamePlayMngr : MonoBehaviour
{
    public static PlayersLabelsGamePlayMngr Instance;

    [Header("Label:")]
    public GameObject m_LabelPrefab;
    public Vector3 m_LabelOffset = new Vector3(0.0f, 2.5f, 0.0f);
    public Transform m_LabelsPivot;

    [Header("Debug values:")]
    public Transform m_MainPlayer;
    public List<GameObject> m_Players = new List<GameObject>();
    public List<GameObject> m_Labels = new List<GameObject>();

    private RCCheckPointCounter _mainPlayerCounter;

    /// <summary>
    /// Gives a rival car its label. A car already registered is ignored.
    /// </summary>
    public void AddPlayer(GameObject _player)
    {
        if (_player == null)
        {
            Debug.LogError("PlayersLabelsGamePlayMngr : AddPlayer : _player == null");
            return;
        }
        if (m_Players.Contains(_player))
        {
            return;
        }
        if (!m_LabelPrefab)
        {
            Debug.LogError("PlayersLabelsGamePlayMngr : AddPlayer : m_LabelPrefab == null");
            return;
        }

        GameObject _label;
        if (m_LabelsPivot)
        {
            _label = Instantiate(m_LabelPrefab, m_LabelsPivot);
        }
        else
        {
            _label = Instantiate(m_LabelPrefab, _player.transform.position + m_LabelOffset, Quaternion.identity);
        }
        _label.name = m_LabelPrefab.name + "_" + _player.name;

        OneRankDistanceLabel _rankLabel = _label.GetComponent<OneRankDistanceLabel>();
        if (_rankLabel)
        {
            _rankLabel.SetFollowCar(_player.transform, m_LabelOffset);
        }

        OnePlayerGamePlayLabel _playerLabel = _label.GetComponent<OnePlayerGamePlayLabel>();
        if (_playerLabel)
        {
            _playerLabel.SetFollowObj(_player);
            if (m_MainPlayer)
            {
                _playerLabel.SetMainPlayerObj(m_MainPlayer);
            }
        }

        if (!_rankLabel && !_playerLabel)
        {
            Debug.LogError("PlayersLabelsGamePlayMngr : AddPlayer : m_LabelPrefab has no label component");
        }

        m_Players.Add(_player);
        m_Labels.Add(_label);
        Debug.Log("PlayersLabelsGamePlayMngr : AddPlayer : " + _player.name);
    }

    /// <summary>
    /// Sets the main player's car; labels made before it was known get it too.
    /// </summary>
    public void SetMainPlayerObj(Transform _mainPlayer)
    {
        if (_mainPlayer == null)
        {
            Debug.LogError("PlayersLabelsGamePlayMngr : SetMainPlayerObj : _mainPlayer == null");
            return;
        }

        m_MainPlayer = _mainPlayer;
        _mainPlayerCounter = _mainPlayer.GetComponent<RCCheckPointCounter>();
        if (!_mainPlayerCounter)
        {
            Debug.LogError("PlayersLabelsGamePlayMngr : SetMainPlayerObj : RCCheckPointCounter == null");
        }

        foreach (GameObject _label in m_Labels)
        {
            if (!_label)
            {
                continue;
            }
            OnePlayerGamePlayLabel _playerLabel = _label.GetComponent<OnePlayerGamePlayLabel>();
            if (_playerLabel)
            {
                _playerLabel.SetMainPlayerObj(_mainPlayer);
            }
        }
        Debug.Log("PlayersLabelsGamePlayMngr : SetMainPlayerObj : " + _mainPlayer.name);
    }

    public Transform GetPlayerTransform()
    {
        return m_MainPlayer;
    }

    /// <summary>
    /// The main player's current rank (1 = leading), or 0 while no main player is known.
    /// </summary>
    public int GetPlayerRank()
    {
        if (_mainPlayerCounter == null)
        {
            return 0;
        }
        return _mainPlayerCounter.GetRank();
    }

    /// <summary>
    /// Drops the labels whose car has been destroyed (the world-space label removes itself too).
    /// </summary>
    private void RemoveLostPlayers()
    {
        for (int i = m_Players.Count - 1; i >= 0; i--)
        {
            if (m_Players[i] != null)
            {
                continue;
            }
            if (m_Labels[i] != null)
            {
                Destroy(m_Labels[i]);
            }
            m_Players.RemoveAt(i);
            m_Labels.RemoveAt(i);
        }
    }

    private void Awake()
    {
        Instance = this;
    }

    private void Update()
    {
        RemoveLostPlayers();
    }
}
}
