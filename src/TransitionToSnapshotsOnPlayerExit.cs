/*
 * When a collider tagged "Player" leaves this trigger, each snapshot in Snapshots starts a
 * transition lasting OverTime seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class TransitionToSnapshotsOnPlayerExit : MonoBehaviour
{
    public List<AudioMixerSnapshot> Snapshots;
    public float OverTime;

    void OnTriggerExit(Collider other)
    {
        if (!other.CompareTag("Player")) { return; }

        foreach (AudioMixerSnapshot snapshot in Snapshots)
        {
            snapshot.TransitionTo(OverTime);
        }
    }
}
