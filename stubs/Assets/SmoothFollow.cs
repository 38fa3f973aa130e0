// Stand-in for the Standard Assets camera script SmoothFollow: holds its target only (src sets it
// and nothing reads the camera's movement; see README).
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;
}
