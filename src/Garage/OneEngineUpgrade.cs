/*
 * Declares an empty component with no fields or behavior.
 */
using UnityEngine;

namespace Garage
{
    public class OneEngineUpgrade : MonoBehaviour
    {

    }
}
