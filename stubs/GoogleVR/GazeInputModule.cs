// Stand-in for the Google VR SDK's GazeInputModule: a plain input module that src only enables and
// disables; it sends no gaze events (see README).
public class GazeInputModule : UnityEngine.MonoBehaviour
{
}
