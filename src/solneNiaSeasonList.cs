/*
 * Keeps the list of season assets and offers add, replace, lookup and existence checks over it.
 * Matching works as it does for a season's level list: by object for Contains, and by ID or name
 * for index and replacement, with the last match winning. A null list makes every method do
 * nothing or give a negative answer.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Data asset containing list of seasons of solneNia.
/// </summary>
public class solneNiaSeasonList : ScriptableObject {

	public List<solneNiaSeason> solneNiaSeasons;

	public bool AddSeasonToList(solneNiaSeason season)
	{
		if (solneNiaSeasons != null)
		{
			// Removing an existing reference before adding moves a re-added season to the end
			// instead of duplicating it.
			if (solneNiaSeasons.Contains(season))
			{
				solneNiaSeasons.Remove(season);
			}
			solneNiaSeasons.Add(season);
			return true;
		}
		
		return false;
	}
	
	
	public void replaceSeasonInList(solneNiaSeason season)
	{
		
		if (solneNiaSeasons != null)
		{
			// getSeasonIndex returns -1 only for a null list, otherwise the last matching slot, or
			// Count on a miss. For seasons with IDs [1, 2], a season with ID 2 replaces slot 1,
			// while one with ID 7 and a new name is appended at 2.
			int seasonIdIndex = getSeasonIndex(season);
			if (seasonIdIndex > -1)
			{
				if (seasonIdIndex < solneNiaSeasons.Count)
				{
					solneNiaSeasons[seasonIdIndex] = season;
				}
				else
				{
					solneNiaSeasons.Insert(seasonIdIndex, season);
				}
			}
		}
	}
	
	public solneNiaSeason getSeason(int seasonId)
	{
		solneNiaSeason seasonMATCHED = null;
		if (solneNiaSeasons != null)
		{
			// The loop does not stop at a match, so with duplicate IDs the later season is
			// returned.
			for (int i = 0; i < solneNiaSeasons.Count; i++)
			{
				if (solneNiaSeasons[i].SeasonID == seasonId)
				{
					seasonMATCHED = solneNiaSeasons[i];
				}
			}
		}
		return seasonMATCHED;
	}
	
	public int getSeasonIndex(solneNiaSeason season)
	{
		int seasonIndex = -1;
		if (solneNiaSeasons != null)
		{
			seasonIndex = solneNiaSeasons.Count;
			for (int i = 0; i < solneNiaSeasons.Count; i++)
			{
				if (solneNiaSeasons[i].SeasonID == season.SeasonID
				    || solneNiaSeasons[i].SeasonNAME.Equals(season.SeasonNAME))
				{
					seasonIndex = i;
				}
			}
		}
		return seasonIndex;
	}
	
	public bool isSeasonExistInList(solneNiaSeason season)
	{
		if (solneNiaSeasons != null)
		{
			return solneNiaSeasons.Contains(season);
		}
		else
		{
			return false;
		}
	}
	
	public bool isSeasonWithIdOrNameExistInList(solneNiaSeason season)
	{
		if (solneNiaSeasons != null)
		{
			for (int i = 0; i < solneNiaSeasons.Count; i++)
			{
				if (solneNiaSeasons[i].SeasonID == season.SeasonID
				    || solneNiaSeasons[i].SeasonNAME.Equals(season.SeasonNAME))
				{
					return true;
				}
			}
		}
		return false;
	}
	
	public bool isSeasonWithIdExistInList(int seasonId)
	{
		if (solneNiaSeasons != null)
		{
			for (int i = 0; i < solneNiaSeasons.Count; i++)
			{
				if (solneNiaSeasons[i].SeasonID == seasonId)
				{
					return true;
				}
			}
		}
		return false;
	}
	
	public bool isSeasonWithNameExistInList(string seasonName)
	{
		if (solneNiaSeasons != null)
		{
			for (int i = 0; i < solneNiaSeasons.Count; i++)
			{
				if (solneNiaSeasons[i].SeasonNAME.Equals(seasonName))
				{
					return true;
				}
			}
		}
		return false;
	}
}
