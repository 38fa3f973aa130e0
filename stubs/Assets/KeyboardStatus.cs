// Stand-in for the CurvedVRKeyboard asset's KeyboardStatus: holds the text field it types into and
// the text; no keyboard is drawn or typed on (see README).
using UnityEngine;

namespace CurvedVRKeyboard
{
    public class KeyboardStatus : MonoBehaviour
    {
        public string output;
        public GameObject targetGameObject;
        public Component typeHolder;
    }
}
