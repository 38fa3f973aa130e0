// Stand-in for the NativeShare plugin: logs what would be shared; opens no share sheet and takes
// no screenshot (see README).
using UnityEngine;

public class NativeShare : MonoBehaviour
{
    public void ShareScreenshotWithText(string text)
    {
        Debug.Log("NativeShare : ShareScreenshotWithText : " + text + " (nothing is shared)");
    }

    public void ShareText(string text)
    {
        Debug.Log("NativeShare : ShareText : " + text + " (nothing is shared)");
    }
}
