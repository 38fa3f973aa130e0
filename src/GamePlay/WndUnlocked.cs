using GamePlay;
using UnityEngine;
using UnityEngine.UI;

namespace GamePlay
{
/// <summary>
/// The window that tells, after a race, what the result has unlocked (the message comes from
/// ScoresCtrl through GamePlayRootUiCtrl.ShowUnlockedWnd). The text is written to both the 2D and
/// the VR copy of the UI. Its OK button closes it and opens the race details sub menu, the way
/// the Next button does when there is nothing to tell.
/// </summary>
public class WndUnlocked : MonoBehaviour
{
    public Text m_TextUnlock_2d;
    public Text m_TextUnlock_3d;

    public void SetUnlockText(string _txt)
    {
        SetText(m_TextUnlock_2d, _txt);
        SetText(m_TextUnlock_3d, _txt);
    }

    public void OnClickedOk()
    {
        Debug.Log("WndUnlocked : OnClickedOk");

        if (!GamePlayRootUiCtrl.Instance)
        {
            Debug.LogError("WndUnlocked : OnClickedOk : GamePlayRootUiCtrl.Instance == null");
            return;
        }
        GamePlayRootUiCtrl.Instance.PlaySnd_ButtonClick();
        GamePlayRootUiCtrl.Instance.ShowUnlockedWnd(false, string.Empty);

        if (WndRaceDetails.Instance)
        {
            WndRaceDetails.Instance.ShowSubMenu(true);
        }
        else
        {
            Debug.LogError("WndUnlocked : OnClickedOk : WndRaceDetails.Instance == null");
        }
    }

    private void SetText(Text _text, string _val)
    {
        if (_text)
        {
            _text.text = _val;
        }
        else
        {
            Debug.LogError("WndUnlocked : SetText : _text == null");
        }
    }
}
}
