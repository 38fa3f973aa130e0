using UnityEngine;

/// <summary>
/// Marks the race camera that GUI helpers (CameraFollowerGUIHelper) turn to face; found with
/// FindObjectOfType. It carries no logic of its own.
/// </summary>
public class RCMainCamera : MonoBehaviour
{
}
