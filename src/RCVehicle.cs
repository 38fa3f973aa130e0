/*
 * Holds a vehicle's RCVechicleType asset and, on first access, finds the scene's
 * CarSelectionMenuManager and caches it. Start and OnEnable do nothing but log an error when the
 * asset is unassigned.
 */
using UnityEngine;
using UnityEngine.UI;


//Car which is selected
public class RCVehicle : MonoBehaviour
{
    #region PROPERTY DECLARATION
    public RCVechicleType VechicleType;                 //Scriptable object
    private CarSelectionMenuManager m_CarSelectionManager;
    #endregion
    public CarSelectionMenuManager CarSelectionManager
    {
        get
        {
            //find CarSelectionMenuManager class instane
            if (m_CarSelectionManager == null)
            {
                // FindObjectOfType searches the scene, so the result is cached. If nothing is
                // found, the search runs again and logs an error on every access.
                m_CarSelectionManager = FindObjectOfType<CarSelectionMenuManager>();
            }
            if (m_CarSelectionManager == null)
            {
                Debug.LogError("CarSelectionMenuManager not found");
            }
            return m_CarSelectionManager;
        }
    }
    void Start()
    {
        if (VechicleType == null)
        {
            Debug.LogError("VechicleType is not assigned");
            return;
        }
    }
    void OnEnable()
    {
        if (VechicleType == null)
        {
            Debug.LogError("VechicleType is not assigned");
            return;
        }
    }
}
