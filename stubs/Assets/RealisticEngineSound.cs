// Stand-in for the Realistic Engine Sound asset's RealisticEngineSound: holds its master volume;
// plays no sound (see README).
using UnityEngine;

public class RealisticEngineSound : MonoBehaviour
{
    public float masterVolume = 1f;
}
