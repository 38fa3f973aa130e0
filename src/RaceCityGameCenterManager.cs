/*
 * Empty component that ScoresCtrl finds in the scene with FindObjectOfType and caches.
 */
using UnityEngine;


public class RaceCityGameCenterManager : MonoBehaviour
{

}
