/*
 * On Start, sets engineRunning on the assigned RCC controller and logs the value read back, or
 * logs an error when no controller is assigned.
 */
using UnityEngine;


public class TestForceEnableCarEngine : MonoBehaviour {

	public RCC_CarControllerV3 ctrl;


    void ForceEnable()
    {
        Debug.Log("TestForceEnableCarEngine : ForceEnable...");
        if (ctrl)
        {
            ctrl.engineRunning = true;
        }
        else
        {
            Debug.LogError("TestForceEnableCarEngine : ForceEnable : ctrl == null");
        }
        CheckOk();
    }
	/// <summary>
	/// Only reports the flag; with no controller it logs just its heading line.
	/// </summary>
	void CheckOk ()
    {
        Debug.Log("TestForceEnableCarEngine : CheckOk...");
        if (ctrl)
        {
            Debug.Log("TestForceEnableCarEngine : engine enabled = " + ctrl.engineRunning);
            
        }
    }
	
	void Start ()
    {
        ForceEnable();
    }
}
