/*
 * Registers the car with PlayersLabelsGamePlayMngr at Start, either as the main player's target or
 * as another racer. In multiplayer the PhotonView's isMine decides, and a car without a PhotonView
 * is not registered. Offline, a car with an RCC_AICarController counts as another racer. In the
 * StartScreen_2 scene it disables itself in Awake, so Start never runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GamePlay
{
public class RCRankDistanceLabel : MonoBehaviour {









	private void RegistrateOtherPlayer()
	{
		if(PlayersLabelsGamePlayMngr.Instance)
		{
			PlayersLabelsGamePlayMngr.Instance.AddPlayer(gameObject);
		}
		else
		{
			Debug.LogError("InstantiateAIRacers : PlayersLabelsGamePlayMngr.Instance == null");
		}
	}


	private void SetMainPlayerTarget(Transform target)
	{
		if(PlayersLabelsGamePlayMngr.Instance)
		{
			PlayersLabelsGamePlayMngr.Instance.SetMainPlayerObj (target);
		}
		else
		{
			Debug.LogError("PlayersLabelsGamePlayMngr.Instance == null");
		}
	}


	private void CheckForNeedDistanceRankLabel()
	{
		if (GlobalMultiplayerValues.IsMultiplayer)
		{
			PhotonView pw = transform.GetComponent<PhotonView>();
			if(pw)
			{
				if(pw.isMine)
				{
					SetMainPlayerTarget(transform);
				}
				else
				{
					RegistrateOtherPlayer();
				}
			}
		}
		else
		{
			RCC_AICarController cpu = transform.GetComponent<RCC_AICarController>();
			if (cpu)
			{
				RegistrateOtherPlayer();
			}
			else
			{
				SetMainPlayerTarget(transform);
			}
		}
	}

	private void Awake()
	{
		string scene = SceneManager.GetActiveScene().name;
		if(scene == "StartScreen_2")
		{
			this.enabled = false;

			return;
		}
	}

	void Start () 
	{
		CheckForNeedDistanceRankLabel();
	}



}
}
