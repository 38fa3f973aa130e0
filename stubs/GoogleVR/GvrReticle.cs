// Stand-in for the Google VR SDK's GvrReticle: a plain component that src only finds and shows or
// hides with its GameObject; it draws nothing (see README).
public class GvrReticle : UnityEngine.MonoBehaviour
{
}
