/*
 * Counts perfect-drive streaks for the locally controlled car. Each frame UpdateSpeed restarts the
 * streak while the car's speed is at or below 60 percent of the controller's maxspeed.
 * UpdatePerfectCheck adds time only after more than 10 seconds without a restart, so one count
 * needs about 20 clean seconds. Going offroad or touching an opponent also restarts the streak.
 * Each count goes to the gameplay window and to RaceDetailsData, and the component disables itself
 * on remote multiplayer cars and at race end.
 */
using UnityEngine;

namespace GamePlay
{
public class PerfectDriveCounter : MonoBehaviour {

	public int PerfectCounter;

	public bool speedOk;

	public float currentSpeed;

	public float LastBadDriveTime;

	public float CurrentPerfectTime;

	RCC_CarControllerV3 carController;

	/// <summary>
	/// Percent of the controller's maxspeed; with maxspeed 240, FindCarComponent sets the threshold
	/// to 2.4 * 60 = 144.
	/// </summary>
	float PersentOfMaxSpeedToPerfectDrive = 60;

	float PerfectTimeToCount = 10.0f;



	/// <summary>
	/// Stays at 999 if no controller is found; UpdateSpeed then returns early, so only the offroad
	/// and contact events restart the streak.
	/// </summary>
	[Header("Debug not touch!")]
	public float SpeedNeedForPerfectCount = 999;






	public void OnCarOffroad()
	{
		ResetLastPerfect();
	}


	public void OnContactOpponent()
	{
		ResetLastPerfect();
	}


	void ResetLastPerfect()
	{
		LastBadDriveTime = Time.time;
		CurrentPerfectTime = 0.0f;
	}


	void FindCarComponent()
	{
		carController = transform.GetComponent<RCC_CarControllerV3>();
		if(carController)
		{
			float maxSpeedKmH = carController.maxspeed;
			float maxSpeedKmHOnePersent = maxSpeedKmH/100;
			SpeedNeedForPerfectCount = maxSpeedKmHOnePersent * PersentOfMaxSpeedToPerfectDrive;
		}
		else
		{
			Debug.LogError("PerfectDriveCounter : FindCarComponent : RCC_CarControllerV3 == null");
		}
	}



	public void UpdatePerfectCheck()
	{
		// Example: a restart at t = 5 starts accumulation after t = 15, and the count fires once
		// CurrentPerfectTime passes 10, near t = 25.
		if(Time.time-LastBadDriveTime > PerfectTimeToCount)
		{
			CurrentPerfectTime += Time.deltaTime;
		}
		
		if(CurrentPerfectTime > PerfectTimeToCount)
		{
			PerfectCounter += 1;
			SendToUI();
			SendToRaceData(PerfectCounter);
			ResetLastPerfect();
		}
	}



	void UpdateSpeed()
	{
		if(!carController)
			return;

		currentSpeed = carController.speed;

		if(currentSpeed > SpeedNeedForPerfectCount)
		{
			speedOk = true;
		}
		else
		{
			speedOk = false;
			ResetLastPerfect();
		}
	}



	void SendToUI()
	{
		if(WndGamePlay2.Instance)
		{
			WndGamePlay2.Instance.ShowPerfectDrive();
		}
		else
		{
			Debug.LogError("PerfectDriveCounter : SendToUI : WndGamePlay2.Instance == null");
		}
	}




	void SendToRaceData(int v)
	{
		if(RaceDetailsData.Instance)
		{
			RaceDetailsData.Instance.SetPerfectDriveCount(v);
		}
		else
		{
			Debug.LogError("PerfectDriveCounter : SendToRaceData : RaceDetailsData.Instance == null");
		}
	}



	void Awake()
	{
		if(GlobalMultiplayerValues.IsMultiplayer)
		{
			PhotonView pw = transform.GetComponent<PhotonView>();
			if(!pw.isMine)
			{
				this.enabled = false;

				return;
			}
		}
	}


	void Start() 
	{
		FindCarComponent();
		ResetLastPerfect();
		// Unsubscribed in OnEndRace, or in OnDestroy if the car is destroyed before the race ends.
		RCEventHandler.EndRace += this.OnEndRace;
	}
	

	void Update() 
	{
		UpdateSpeed();
		UpdatePerfectCheck();
	}
	



	void OnEndRace()
	{
		RCEventHandler.EndRace -= this.OnEndRace;
		StopAllCoroutines();
		this.enabled = false;
	}

	void OnDestroy()
	{
		RCEventHandler.EndRace -= this.OnEndRace;
	}




}
}
