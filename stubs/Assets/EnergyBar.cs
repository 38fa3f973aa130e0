// Stand-in for the Energy Bar Toolkit's EnergyBar: holds the current value it is given; draws
// nothing (see README).
using UnityEngine;

public class EnergyBar : MonoBehaviour
{
    private int m_ValueCurrent;

    public void SetValueCurrent(int value)
    {
        m_ValueCurrent = value;
    }
}
