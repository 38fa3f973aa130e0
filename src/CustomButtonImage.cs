/*
 * Tints a UI Image with one of four inspector-set colours, through public methods meant to be
 * wired to button state events, each of which goes through SetColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomButtonImage : MonoBehaviour
{

    public Image m_Image = null;

    public Color m_ColorNormal;
    public Color m_ColorHovered;
    public Color m_ColorPressed;
    public Color m_ColorDisabled;



    /// <summary>
    /// Applies the colour only when m_Image is assigned; otherwise it logs an error naming this
    /// object and leaves the image unchanged.
    /// </summary>
    void SetColor(Color _c)
    {
        if (m_Image)
        {
            m_Image.color = _c;
        }
        else
        {
            Debug.LogError("CustomButtonImage : SetColor : m_Text == null in object name=" + transform.name);
        }

    }
    public void SetNormalColor()
    {
        SetColor(m_ColorNormal);
    }
    public void SetHoverColor()
    {
        SetColor(m_ColorHovered);
    }
    public void SetPressedColor()
    {
        SetColor(m_ColorPressed);
    }
    public void SetDisabledColor()
    {
        SetColor(m_ColorDisabled);
    }

    // Use this for initialization
    void OnEnable()
    {

    }
}
