/*
 * Text showing the main racer's race position, read every frame from RCEventHandler.GetPlayerRank,
 * with an optional second text for the position suffix. Nothing changes until MainRacerEnter
 * supplies the racer.
 */
using UnityEngine;

/// <summary>
/// Guarantees that the Text fetched in Start exists.
/// </summary>
[RequireComponent(typeof(UnityEngine.UI.Text))]
public class RCDisplayPlayerRank : MonoBehaviour {

    UnityEngine.UI.Text m_RankText; 
    Transform MainPlayer;
    public UnityEngine.UI.Text Suffixfix;


    // Use this for initialization
    void Start()
    {

        m_RankText = GetComponent<UnityEngine.UI.Text>();


        RCEventHandler.MainRacerEnter += ((Transform Racer) =>
        {
            MainPlayer = Racer;
        });

    }

    // Update is called once per frame
    void Update()
    {
        if (MainPlayer == null)
            return;
        int position = 0;        
       
        position = RCEventHandler.GetPlayerRank(MainPlayer);      
        m_RankText.text = (position).ToString();
        if (Suffixfix != null)
        {
            Suffixfix.text = ScoringMechanism.getInstance().getPositionSuffixText(position);
            

        }
    }
}
