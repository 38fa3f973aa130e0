/*
 * Mirrors a toggle's state onto on and off images and a label, for use as the toggle's
 * value-changed handler; each target is optional.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ToggleSupport : MonoBehaviour
{

    public Toggle m_ToggleButton = null;
    public GameObject m_ToggleOnImage = null;
    public GameObject m_ToggleOffImage = null;
    public Text m_ToggleButtonText = null;
    public string m_ToggleOnText = string.Empty;
    public string m_ToggleOffText = string.Empty;

    // Use this for initialization
    void Start()
    {

    }

    public void OnToggleValueChanged(bool isOn)
    {
        // Nothing updates unless m_ToggleButton is assigned. For example, isOn true shows the on
        // image, hides the off image and sets the label to m_ToggleOnText.
        if (m_ToggleButton != null)
        {
            if (m_ToggleOnImage != null)
            {
                m_ToggleOnImage.SetActive(isOn);
            }
            if (m_ToggleOffImage != null)
            {
                m_ToggleOffImage.SetActive(!isOn);
            }
            if (m_ToggleButtonText != null)
            {
                m_ToggleButtonText.text = (isOn == true) ? m_ToggleOnText : m_ToggleOffText;
            }
        }
    }
}
