/*
 * Holds a player's name, rank and rating for a vehicle behind plain read-write properties; Start
 * and Update do nothing.
 */
using UnityEngine;

public class VehicleStats : MonoBehaviour 
{
    private string m_PlayerName;
    /// <summary>
    /// Not set or checked anywhere in this class; its value comes only from whoever writes RANK.
    /// </summary>
    private int m_Rank;
    private int m_PlayerRating;

    public string PLAYERNAME
    {
        get{return m_PlayerName;}
        set{m_PlayerName = value;}
    }
    
    public int RANK
    {
        get{return m_Rank;}
        set{m_Rank = value;}
    }
    
    public int RATING
    {
        get{return m_PlayerRating;}
        set{m_PlayerRating = value;}
    }

    // Use this for initialization
    void Start () {
        ;
    }
    
    // Update is called once per frame
    void Update () {
        ;
        
    }   
}
