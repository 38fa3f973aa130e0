/*
 * Switches its GameObject off when RCEventHandler raises EndRace, after subscribing in Start.
 */
using UnityEngine;

public class HideObjectOnReplay : MonoBehaviour
{
    /// <summary>
    /// Hiding mech
    /// </summary>
    private void OnRaceEnd()
    {
        Debug.Log("HideObjectOnReplay : RACE END, HIDE OBJECT " + transform.name);
        gameObject.SetActive(false);
    }

    private void Start()
    {
        RCEventHandler.EndRace += OnRaceEnd;
    }
}
