/*
 * Carries multiplayer race signals as static events: countdown start and finish, race start and
 * finish, and a player's finish with that player's result. Each static raiser checks for
 * subscribers before invoking, so raising with none attached does nothing.
 */
using UnityEngine;

public class MultiplayerEventHandler : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it stays null until an instance's Start has run, and a later instance
    /// replaces it.
    /// </summary>
    public static MultiplayerEventHandler Instance;

    // Use this for initialization
    void Start () {
        Instance = this;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public delegate void CountDownEvent();

    public delegate void RaceEvent();

    public delegate void RaceResults( PLAYER playerResult );

    public static event CountDownEvent OnMPCountdownStarted;
    public static event CountDownEvent OnMPCountdownFinished;

    public static event RaceEvent OnMPRaceStarted;
    public static event RaceEvent OnMPRaceFinished;

    public static event RaceResults MPPlayerFinishedRace;

    public static void OnMultiplayerCountdownStarted()
    {
        // Without this check, invoking an event that has no subscribers would throw a
        // NullReferenceException.
        if (OnMPCountdownStarted != null)
        {
            OnMPCountdownStarted();
        }
    }

    public static void OnMultiplayerCountdownFinished()
    {
        if (OnMPCountdownFinished != null)
        {
            OnMPCountdownFinished();
        }
    }

    public static void OnMultiplayerRaceStarted()
    {
        if (OnMPRaceStarted != null)
        {
            OnMPRaceStarted();
        }
    }

    public static void OnMultiplayerRaceFinished()
    {
        if (OnMPRaceFinished != null)
        {
            OnMPRaceFinished();
        }
    }

    public static void OnMPPlayerFinishedRace( PLAYER playerResults )
    {
        if (MPPlayerFinishedRace != null)
        {
            MPPlayerFinishedRace(playerResults);
        }
    }
}
