/*
 * Shows a results table of race participants. showMoreScores opens the panel and builds the table
 * at once, then rebuilds it every 0.3 s after a 2 s delay until hideMoreScores cancels the repeat.
 * Each rebuild clears three column grids and sorts the shared player list in place. It then adds
 * one text row per player to the name, rank and finish-time columns and grows the list container
 * by one row height each time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class InGameScoreDisplay : MonoBehaviour
{
	public GameObject m_MoreScoresScreen;
	public GameObject m_UiMoreScoreList;
	public GameObject m_UiPlayerNameGrid;
	public GameObject m_UiPlayerRankGrid;
	public GameObject m_UiFinishTimeGrid;
	public GameObject m_DefaultTextPrefab;
	/// <summary>
	/// When false, players who have not finished are left out of the table.
	/// </summary>
	public bool m_UpdateUnfinishedPlayerData = true;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void showMoreScores()
	{
		if (m_MoreScoresScreen != null)
		{
			m_MoreScoresScreen.SetActive(true);
		}
		showScore();
	}

	public void hideMoreScores()
	{
		if (m_MoreScoresScreen != null)
		{
			m_MoreScoresScreen.SetActive(false);
		}

		// The method name string must match the one given to InvokeRepeating, or the refresh keeps
		// running.
		CancelInvoke("DisplayMoreScores");
	}

	void showScore()
	{
		DisplayMoreScores();
		// The repeated refresh lets players who finish later appear while the panel is open.
		InvokeRepeating("DisplayMoreScores", 2.0f, 0.3f);
	}

	void DisplayMoreScores()
	{
		float gridHeight = 0;

		// With a null or empty list nothing is cleared, so the rows from the previous build stay
		// on screen.
		if (PlayerData.list_GameFinishedPlayers != null && PlayerData.list_GameFinishedPlayers.Count > 0)
		{
			DestroyChilds(m_UiPlayerNameGrid);
			DestroyChilds(m_UiFinishTimeGrid);
			DestroyChilds(m_UiPlayerRankGrid);

			List<PLAYER> l_GameFinishedPlayers = PlayerData.list_GameFinishedPlayers;

			// Sort the list
			l_GameFinishedPlayers.Sort();

			m_UiMoreScoreList.SetActive(true);
			GameObject newObject;

			foreach (PLAYER playerToDisplay in l_GameFinishedPlayers)
			{
				// If player is not finished;
				if (!playerToDisplay.Finished && !m_UpdateUnfinishedPlayerData)
				{
					continue;
				}

				// Reparenting keeps the world transform by default, so each row is reset to no
				// rotation and unit scale in its grid.
				Quaternion src_rotation = Quaternion.Euler(new Vector3(0, 0, 0));
				Vector3 src_scale = new Vector3(1, 1, 1);

				// Player name
				newObject = Instantiate(m_DefaultTextPrefab, Vector3.zero, Quaternion.identity) as GameObject;
				newObject.GetComponent<Text>().text = playerToDisplay.Name;
				newObject.transform.SetParent(m_UiPlayerNameGrid.transform);
				newObject.transform.localRotation = src_rotation;
				newObject.transform.localScale = src_scale;

				// Player rank
				newObject = Instantiate(m_DefaultTextPrefab, Vector3.zero, Quaternion.identity) as GameObject;
				newObject.GetComponent<Text>().text = playerToDisplay.Rank.ToString();
				newObject.transform.SetParent(m_UiPlayerRankGrid.transform);
				newObject.transform.localRotation = src_rotation;
				newObject.transform.localScale = src_scale;

				// Finish Time
				newObject = Instantiate(m_DefaultTextPrefab, Vector3.zero, Quaternion.identity) as GameObject;
				newObject.GetComponent<Text>().text = RCTimeHandler.FormatTime(playerToDisplay.FinishTime);
				newObject.transform.SetParent(m_UiFinishTimeGrid.transform);
				newObject.transform.localRotation = src_rotation;
				newObject.transform.localScale = src_scale;

				// Height grows only for rows actually added; for example, a 30-unit prefab and 4
				// rows give 4 × (30 + 10) = 160.
				gridHeight += (m_DefaultTextPrefab.GetComponent<RectTransform>().sizeDelta.y + 10);
				m_UiMoreScoreList.GetComponent<RectTransform>().sizeDelta = new Vector2(m_UiMoreScoreList.GetComponent<RectTransform>().sizeDelta.x, gridHeight);
			}
		}
	}

	public void DestroyChilds(GameObject parent)
	{
		// Destroy waits until the end of the frame, so the loop still walks every child, and old
		// rows sit beside the new ones until then.
		foreach (Transform child in parent.transform)
		{
			Destroy(child.gameObject);
		}
	}
}
