/*
 * Shows the normal objects and hides the locked ones, or the reverse, to give a button an enabled
 * or locked look.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomButtonDisabler : MonoBehaviour
{

    public List<GameObject> m_NormalSprites;
    public List<GameObject> m_LockedSprites;

    public void SetEnabled(bool _isEnabled)
    {
        foreach (GameObject go in m_NormalSprites)
        {
            // Null entries in either list are skipped.
            if (go)
            {
                go.SetActive(_isEnabled);
            }
        }

        foreach (GameObject go in m_LockedSprites)
        {
            if (go)
            {
                go.SetActive(!_isEnabled);
            }
        }
    }

    void Awake()
    {
        // Every instance starts in the enabled look.
        SetEnabled(true);
    }
}
