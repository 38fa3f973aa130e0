using UnityEngine;
using System.Collections.Generic;

public class NOS_PresetsManager : MonoBehaviour
{
  public static NOS_PresetsManager Instance;

  public NOS_OnePreset CurrentPresetValue;

  public List<NOS_OnePreset> NosPresets;

  public void SelectPreset(int num)
  {
    Debug.Log("NOS_PresetsManager : SelectPreset num = " + num);
    // An index past the end of the list logs an error and leaves the current preset unchanged.
    if (num > NosPresets.Count - 1)
		{
			Debug.LogError("NOS_PresetsManager : SelectPreset : num = " + num + " NosPresets.Count = " + NosPresets.Count);
			return;
		}

		CurrentPresetValue = NosPresets[num];
  }

  public NOS_OnePreset GetCurrentNosPreset()
	{
		return CurrentPresetValue;
	}

  void Awake()
	{
		// Set in Awake so other scripts can read Instance from their Start.
		Instance = this;
	}

	void Start()
	{
		// With an empty list this only logs an error and the inspector value stays current.
		SelectPreset(0);//select first as default
	}
}

[System.Serializable]
public class NOS_OnePreset
{
	public float MaxNosValue = 100f;//main nos meter MAX value
  public float NosTime = 3f;//how long nos be actibe after press

  //RCC settings
  public float BoostValue = 2.5f;//rcc boost when nos active

  public float NosWhenGetValue = 10f;//how much nos user geets when collet nos 
  //when car in way on some nos

}
