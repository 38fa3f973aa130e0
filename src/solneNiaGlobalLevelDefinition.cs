/*
 * Static selection shared between scenes: the chosen level and vehicle.
 */
using UnityEngine;

public class solneNiaGlobalLevelDefinition : MonoBehaviour {
	public static solneNiaLevel selectedLevel;

	public static RCVechicle SelectedVehilce =null;
}
