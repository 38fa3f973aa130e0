/*
 * Empty MonoBehaviour: its Start and Update methods do nothing.
 */
using UnityEngine;

public class RCRacerManager : MonoBehaviour
{
    private void Start()
    {

    }

    private void Update()
    {

    }
}
