/*
 * Race results are kept in static fields: a list of players who finished and a score record, both
 * recreated in Awake. PLAYER sorts by Rank and compares equal by Name alone.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlayerData : MonoBehaviour
{
	public static List<PLAYER> list_GameFinishedPlayers;
	public static ScoreInfo scoreInfo;

	/// <summary>
	/// Each Awake replaces both statics, so a new instance discards results gathered before it.
	/// </summary>
	void Awake(){
		list_GameFinishedPlayers = new List<PLAYER> ();
		scoreInfo = new ScoreInfo();
	}
}

[System.Serializable]
public class PLAYER : System.IComparable<PLAYER>, System.IEquatable<PLAYER>
{
	public string Name;
	public string objectTag;
	public double FinishTime;
	public int Rank;
	public float DamageRatio;
	public bool Finished;

	public PLAYER(
		string name = "",
		string objectTag = "",
		double finishtime = 0,
		int Rank = 9, 
		float DamageRatio = 0,
		bool Finished = false)
	{
		this.Name = name;
		this.objectTag = objectTag;
		this.FinishTime = finishtime;
		this.Rank = Rank;
		this.DamageRatio = DamageRatio;
		this.Finished = Finished;
	}

	public override string ToString ()
	{
		return string.Format ("({0}, {1}, {2})", Name, objectTag, FinishTime);
	}

	public int CompareTo(PLAYER other){
		if (other==null)
			return 1;
		// Sorting puts lower ranks first. For example, Rank 2 against Rank 5 gives -3, so rank 2
		// comes first, and any player sorts after null.
		return this.Rank - other.Rank;
	}

	public bool Equals(PLAYER other)
	{
		if (other == null)
			return false;

		// Only Name decides equality, so List Contains, IndexOf and Remove match players by name.
		return (this.Name.Equals (other.Name));
	}
}

public struct ScoreInfo
{
	public int Credites;
	public int Score;
	public int Stars;

	public ScoreInfo( int Credites = 0, int Score = 0, int Stars = 0)
	{

		this.Credites = Credites;
		this.Score = Score;
		this.Stars = Stars;
	}
}
