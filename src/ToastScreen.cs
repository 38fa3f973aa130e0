/*
 * Shows a text panel either until it is hidden (showMessage) or for a limited time
 * (showToastMessage). Update counts down only for timed toasts and only while the panel is active
 * in the hierarchy. Disabling this component hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToastScreen : MonoBehaviour
{


    public GameObject m_ToastScreen = null;
    public Text m_ToastDisplayText = null;
    public bool m_IsToast = false;

    public string m_ToastMessage = string.Empty;
    public float m_ToastTime = 3.0f;

    private float timer = 3.0f;

    /// <summary>
    /// Clears m_IsToast so that a countdown left over from an earlier toast does not hide this
    /// message.
    /// </summary>
    public void showMessage(string message)
    {
        m_IsToast = false;
        if (m_ToastDisplayText != null)
        {
            m_ToastDisplayText.text = message;
        }

        if (m_ToastScreen != null)
        {
            m_ToastScreen.SetActive(true);
        }
    }

    public void hideToastScreen()
    {
        if (m_ToastScreen != null)
        {
            m_ToastScreen.SetActive(false);
        }
    }

    public void showToastMessage(string toastMsg, float toastTime)
    {
        // A zero or negative duration hides the panel instead of showing the message; for example,
        // 2.5 keeps it visible for about 2.5 seconds of scaled time.
        if (toastTime > 0)
        {
            timer = toastTime;
            if (m_ToastDisplayText != null)
            {
                m_ToastDisplayText.text = toastMsg;
            }
            m_IsToast = true;

            if (m_ToastScreen != null)
            {
                m_ToastScreen.SetActive(true);
            }
        }
        else
        {
            hideToastScreen();
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (m_ToastScreen != null)
        {
            if (m_ToastScreen.activeInHierarchy && m_IsToast)
            {
                // The countdown pauses while the panel or a parent is inactive. m_IsToast stays
                // true after hiding, so a panel activated directly is hidden again on the next
                // frame until a new toast resets the timer.
                timer -= Time.deltaTime;

                if (timer < 0)
                {
                    m_ToastScreen.SetActive(false);
                }
            }
        }
    }

    public bool isToastScreenActive()
    {
        if (m_ToastScreen != null)
        {
            return m_ToastScreen.activeInHierarchy;
        }
        return false;
    }

    public void setToastMessage(string toastMsg)
    {
        if (m_ToastDisplayText != null)
        {
            m_ToastDisplayText.text = toastMsg;
        }
    }

    /// <summary>
    /// Stores only m_ToastTime; the countdown uses the duration passed to showToastMessage.
    /// </summary>
    public void setToastTimer(float toastTime)
    {
        m_ToastTime = toastTime;
    }


    void OnDisable()
    {
        hideToastScreen();

    }
}
