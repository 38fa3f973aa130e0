/*
 * Keeps a list of registered cars and ranks them every frame by finish state, lap and distance
 * remaining. Each RankedCar pairs a car's name with its checkpoint counter, rank and finish
 * results, and names are kept unique, so most lookups go by name. The class publishes itself as a
 * static Instance in Awake and answers the player-rank and car-rank events. SetCarFinished freezes
 * a car's rank and, in multiplayer, sorts finished cars again by time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One car's entry in the ranking, holding its live rank and, once finished, its time, score and
/// damage.
/// </summary>
[System.Serializable]
public class RankedCar
{
    public string m_CarName;
    public int m_CarRank;
    public double m_finTime;
    public float m_Score;
    public float m_Damage;
    public bool m_finishedSucces;
    public bool m_isLocalMainCar;
    public bool m_isMultiplayerNotMine;

    public RCCheckPointCounter m_CheckPointCounter;
}

public class RCRankCalculation : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other components can use it from their Start onward.
    /// </summary>
    public static RCRankCalculation Instance;
    public List<RankedCar> m_RankedCars = new List<RankedCar>();
    [Header("Debug values:")]
    public RankedCar m_MainPlayerRankedCar;
    /// <summary>
    /// The car's GameObject name is its key. A second car with the same name is logged and not
    /// added. The way-point count is passed to the counter before that check, so it is set either
    /// way.
    /// </summary>
    public void RegistrateCar(RCCheckPointCounter _car)
    {
        RankedCar rankedCar = new RankedCar();
        rankedCar.m_CheckPointCounter = _car;
        rankedCar.m_CarName = _car.transform.name;
        rankedCar.m_finishedSucces = false;

        bool isMainCar = DetectIfMainCar(_car);
        if (isMainCar)
        {
            m_MainPlayerRankedCar = rankedCar;
        }

        int wayPointsCount = RCCheckPointsInitializer.Instance.count;
        rankedCar.m_CheckPointCounter.SetWayPointsCount(wayPointsCount);

        bool isNameBusy = false;
        foreach (RankedCar car in m_RankedCars)
        {
            if (car.m_CarName == rankedCar.m_CarName)
            {
                isNameBusy = true;
            }
        }
        if (!isNameBusy)
        {
            m_RankedCars.Add(rankedCar);
        }
        else
        {
            Debug.LogError("Try add to rancs same car name =" + rankedCar.m_CarName);
        }
    }

    /// <summary>
    /// In multiplayer the main car is the one whose PhotonView is owned locally. Otherwise it is
    /// any car without an AI controller.
    /// </summary>
    private bool DetectIfMainCar(RCCheckPointCounter _car)
    {
        if (GlobalMultiplayerValues.IsMultiplayer)
        {
            if (_car.transform.GetComponent<PhotonView>() != null && _car.transform.GetComponent<PhotonView>().photonView.isMine)
            {
                return true;
            }
        }
        else
        {
            if (!_car.transform.GetComponent<RCC_AICarController>())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Removes the entry and destroys the counter's GameObject. With duplicate names, the last
    /// match wins.
    /// </summary>
    public void DeleteCar(string _name)
    {
        bool isFound = false;
        RankedCar foundedCar = null;
        foreach (RankedCar car in m_RankedCars)
        {
            if (car.m_CarName == _name)
            {
                isFound = true;
                foundedCar = car;
            }
        }
        if (isFound)
        {
            m_RankedCars.Remove(foundedCar);
            Destroy(foundedCar.m_CheckPointCounter.gameObject);
        }
        else
        {
            Debug.LogError("Cant delete ranked car =" + _name);
        }
    }

    public int GetRacersCount()
    {
        return m_RankedCars.Count;
    }

    /// <summary>
    /// A finish time of 0 or below marks a car without a result, so the first positive time in
    /// ascending order wins. Example: times 0, 0, 65.2, 70 return 65.2. If no time is positive, the
    /// first value is returned as it is.
    /// </summary>
    public double GetBestTime()
    {
        List<RankedCar> sortedList = m_RankedCars.OrderBy(o => o.m_finTime).ToList();
        double finTime = sortedList[0].m_finTime;
        if (finTime <= 0)
        {
            Debug.LogError("RaceFinishPlayersData : GetBestTime : HAVE <0 value! try next index");
            foreach (RankedCar _car in sortedList)
            {
                if (_car.m_finTime <= 0)
                    continue;

                finTime = _car.m_finTime;
                break;
            }
        }
        return finTime;
    }

    private void RefreshRaceDetailsUiTableNewFinished(int _rank, string _name, double _finTime)
    {
        if (GamePlay.WndRaceDetails.Instance && GamePlay.WndRaceDetails.Instance.gameObject.activeSelf)
        {
            GamePlay.WndRaceDetails.Instance.UpdateNewFinishedPlayer(_rank, _name, _finTime);
        }
    }

    private void Awake()
    {
        Instance = this;
    }
    private void Start()
    {
        RCEventHandler.EndRace += () => { };
        // Registers this object as the source the event system asks for the player's rank and for
        // a car's rank by transform.
        RCEventHandler.SetPlayerRank += GetPlayerRank;
        RCEventHandler.SetRank += GetRankByTransform;
    }
    private void OnDestroy()
    {
        RCEventHandler.SetPlayerRank -= GetPlayerRank;
        RCEventHandler.SetRank -= GetRankByTransform;
    }
    void Update()
    {
        // Finished cars come first and keep their rank. Among the rest, cars on a higher lap rank
        // first, and on the same lap the one with less distance remaining wins. Example: lap 3
        // with 500 left ranks above lap 2 with 10 left.
        m_RankedCars = m_RankedCars.OrderByDescending(x => x.m_finishedSucces)
            .ThenByDescending(x => x.m_CheckPointCounter.Lap)
            .ThenBy(x => x.m_CheckPointCounter.DistanceRemaining).ToList() ;
        // Ranks run 1..n in sorted order. Finished cars take up a position but keep the rank
        // stored when they finished. Example: one finished car makes the leading unfinished car
        // rank 2.
        int rank = 1;
        foreach (RankedCar item in m_RankedCars)
        {
            if (!item.m_finishedSucces)
            {
                item.m_CheckPointCounter.SetRank(rank);
                item.m_CarRank = rank;
            }
            rank++;
        }

        // Feeds the voice-over the main car's current rank, the field size and the distance left,
        // every frame.
        if (VoiceOver.Instance && m_MainPlayerRankedCar != null && GetRacersCount() > 0)
        {
            VoiceOver.Instance.SetRank(m_MainPlayerRankedCar.m_CarRank, GetRacersCount());
            VoiceOver.Instance.SetDistanceRemaing(m_MainPlayerRankedCar.m_CheckPointCounter.DistanceRemaining);
        }
    }
    public RankedCar GetMainCar()
    {
        if (m_MainPlayerRankedCar == null)
        {
            Debug.LogError("RCRankCalculation : GetMainCar : m_MainPlayerRankedCar == null");
        }
        return m_MainPlayerRankedCar;
    }

    public int GetPlayerRank()
    {
        if (m_MainPlayerRankedCar != null)
        {
            return m_MainPlayerRankedCar.m_CarRank;
        }
        else
        {
            Debug.LogError("GetPlayerRank : m_MainPlayerRancedCar == null");
            // Returns -1 when no main car is registered. Callers that compare ranks get a value
            // below every valid rank.
            return -1;
        }
    }

    /// <summary>
    /// Returns -1 for an unknown name. RankedCar ranks start at 1, so -1 is never a valid rank.
    /// </summary>
    public int GetRankByCarName(string _name)
    {
        RankedCar foundedCar = null;
        foreach (RankedCar car in m_RankedCars)
        {
            if (car.m_CarName == _name)
            {
                foundedCar = car;
            }
        }
        if (foundedCar != null)
        {
            return foundedCar.m_CarRank;
        }
        Debug.LogError("GetRankByCarName : _foundedCar == null. For name=" + _name);
        return -1;
    }

    public RankedCar GetRankedCar(string _name)
    {
        RankedCar foundedCar = null;
        foreach (RankedCar car in m_RankedCars)
        {
            if (car.m_CarName == _name)
            {
                foundedCar = car;
            }
        }
        if (foundedCar != null)
        {
            return foundedCar;
        }
        Debug.LogError("GetRankedCar : _foundedCar == null. For name=" + _name);
        return null;
    }

    /// <summary>
    /// Matches by the checkpoint counter's transform, so the transform passed must be the one that
    /// holds the counter.
    /// </summary>
    public int GetRankByTransform(Transform t)
    {
        RankedCar foundedCar = null;
        foreach (RankedCar car in m_RankedCars)
        {
            if (car.m_CheckPointCounter.transform == t)
            {
                foundedCar = car;
            }
        }
        if (foundedCar != null)
        {
            return foundedCar.m_CarRank;
        }
        Debug.LogError("GetRankByTransform : _foundedCar == null.");
        return -1;
    }

    /// <summary>
    /// Find last player in the race...
    /// </summary>
    /// <returns></returns>
    public Transform GetLastRankedPlayer()
    {
        Transform foundedTransform = null;
        foundedTransform = m_RankedCars[m_RankedCars.Count - 1].m_CheckPointCounter.transform;
        return foundedTransform;
    }


    /// <summary>
    /// Ставит значение финиша для машины и проверяет, наша ли...
    /// </summary>
    /// <param name="_name"></param>
    /// <param name="_finTime"></param>
    public void SetCarFinished(string _name, double _finTime, float _score, float _damage)
    {
        bool isCarFound = false;
        RankedCar _car = GetRankedCar(_name);
        if (_car != null)
        {
            isCarFound = true;
            // Stores the rank the car holds at the moment of finishing. Update skips finished
            // cars, so this rank no longer changes.
            _car.m_CarRank = GetRankByCarName(_name);
            _car.m_finTime = _finTime;
            _car.m_Score = _score;
            _car.m_Damage = _damage;
            _car.m_finishedSucces = true;
            // Only the main car's finish ends the race UI. In multiplayer the network manager is
            // told as well.
            if (_car == m_MainPlayerRankedCar && GlobalMultiplayerValues.IsMultiplayer == false)
            {
                GamePlay.GamePlayRootUiCtrl.Instance.EndRace();
            }
            if (_car == m_MainPlayerRankedCar && GlobalMultiplayerValues.IsMultiplayer)
            {
                GamePlay.GamePlayRootUiCtrl.Instance.EndRace();
                CallMultiplayerFinish();
            }
        }

        if (!GlobalMultiplayerValues.IsMultiplayer)
        {
            RefreshRaceDetailsUiTableNewFinished(_car.m_CarRank, _name, _finTime);
        }
        else        //MULTIPLAYER :
        {
            // In multiplayer the finishing order is set by time, not by the frame-based rank.
            int sortedRank = ResortListWithTime(_name);
            RefreshRaceDetailsUiTableNewFinished(sortedRank, _name, _finTime);
        }
    }

    public void SetMultiplayerValuesCar(string _plName, bool _isMultiplayerNotMine, bool _isMainCar)
    {
        RankedCar _car = GetRankedCar(_plName);
        if (_car != null)
        {
            _car.m_isMultiplayerNotMine = _isMultiplayerNotMine;
            _car.m_isLocalMainCar = _isMainCar;
        }
        else
        {
            Debug.LogError("SetMultiplayerValuesCar : _car == null");
        }
    }

    private void CallMultiplayerFinish()
    {
        if (MultiplayerGameManager.Instance)
        {
            MultiplayerGameManager.Instance.FinishRace();
        }
        else
        {
            Debug.LogError("RaceFinishPlayersData : CallMultiplayerFinish : MultiplayerGameManager.Instance == null");
        }
    }
    /// <summary>
    /// If Multiplayer - resorted ranks by time...
    /// </summary>
    private int ResortListWithTime(string _carName)
    {
        int returnedRank = 0;
        // Finished cars are sorted by time ahead of unfinished ones, whose ranks Update
        // overwrites on the next frame.
        List<RankedCar> sortedList = m_RankedCars.OrderBy(o => !o.m_finishedSucces).ThenBy(o => o.m_finTime).ToList();
        int index = 0;
        foreach (RankedCar _car in sortedList)
        {
            index++;
            _car.m_CarRank = index;
            if (_carName == _car.m_CarName)
            {
                returnedRank = index;
            }
        }
        return returnedRank;
    }
}
