// Stand-in for the RadialSlider UI asset: holds a 0..1 value; setting a new value raises
// OnValueChange, and Start raises Reset so the owner can load its stored value (see README).
using System;
using UnityEngine;

public class RadialSlider : MonoBehaviour
{
    public event Action<float> OnValueChange;
    public event Action Reset;

    private float m_Value;

    public float Value
    {
        get
        {
            return m_Value;
        }
        set
        {
            if (m_Value == value)
            {
                return;
            }
            m_Value = value;
            if (OnValueChange != null)
            {
                OnValueChange(m_Value);
            }
        }
    }

    private void Start()
    {
        if (Reset != null)
        {
            Reset();
        }
    }
}
