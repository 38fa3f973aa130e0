/*
 * Pushes one value to an optional EnergyBar and an optional label.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyBarHelper : MonoBehaviour
{
    public EnergyBar m_EnergyBar;
    public Text m_ValueText;

    private float m_CurrentEnergyValue = 0;

	// Use this for initialization
	void Start ()
    {
	}

    void Update ()
    {
    }

    public void setEnergyBarValue(float energyValue)
    {
        m_CurrentEnergyValue = energyValue;
        if (m_EnergyBar)
        {
            // The bar receives the value truncated to int, so 7.9 becomes 7, while the label shows
            // the full float.
            m_EnergyBar.SetValueCurrent((int)m_CurrentEnergyValue);
        }
        if (m_ValueText)
        {
            m_ValueText.text = string.Empty + m_CurrentEnergyValue;
        }
    }
}
