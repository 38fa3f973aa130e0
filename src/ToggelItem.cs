using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Marker component that ToggleGroup finds among its children.
/// </summary>
public class ToggelItem : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
