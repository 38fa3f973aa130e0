// Stand-in for the Google VR SDK's StereoController: a plain component that src only finds and
// shows or hides with its GameObject; it renders no stereo view (see README).
public class StereoController : UnityEngine.MonoBehaviour
{
}
