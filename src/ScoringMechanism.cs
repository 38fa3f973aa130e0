/*
 * Converts race results into scores, stars, RC points and credits. A single lazily created
 * instance holds no state. getTotalCredits is the one member with a side effect: it adds to the
 * coin total stored by PrefsManager.
 */
using System.Linq;

public class ScoringMechanism
{
    private static ScoringMechanism m_ScoringMechanism = null;
    
    private const int SOLNENIA_MUDRAFACTOR = 10; 
    private const int SOLNENIA_LEVELPOINTSFACTOR = 1000;
    private const int SOLNENIA_OFFROAD_FACTOR = 10;
    private const int SOLNENIA_PERFECT_DRIVE_FACTOR = 10;
    private const int SOLNENIA_ON_AIR_FACTOR = 10;
    private const int SOLNENIA_KNOCK_OUT_FACTOR = 50;

    //should start from 1000 score.

    private ScoringMechanism()
    {}

    public static ScoringMechanism getInstance()
    {
        if (m_ScoringMechanism == null)
            m_ScoringMechanism = new ScoringMechanism();

        return m_ScoringMechanism;
    }
    
    /// <summary>
    /// Each place ahead of last is worth 100. Example: 8 players, rank 3 give 500, and the last
    /// place gives 0.
    /// </summary>
    public int getGameScore(int playerRank, int totalPlayers)
    {
        return (totalPlayers - playerRank) * 100;
    }

    public int getStars(int playerRank, int totalPlayers)
    {
        // Fields of 1 to 3 players use total minus rank. Example: 3 players, rank 1 give 2 stars.
        // Larger fields give 3, 2 or 1 stars for the top three places.
        if(totalPlayers >0 && totalPlayers<4)
        {
            return totalPlayers - playerRank;
        }

        int star =0;
        switch (playerRank)
        {
            case 1:
                star=3;
                break;

            case 2:
                star=2;
                break;

            case 3:
                star=1;
                break;

            default:
                star=0;
                break;
        }

        return star;
    }


    public int getTotalCredits(int gameScore)
    {
        int savedTotalCoins = PrefsManager.getInstance().getTotalCoinsCollected(0);
        // Integer division drops the remainder. Example: a score of 550 adds 5 coins. The new
        // total is saved before it is returned.
        int gainedCoins = gameScore / 100;
        savedTotalCoins += gainedCoins;

        PrefsManager.getInstance().setTotalCoinsCollected(savedTotalCoins);

        return savedTotalCoins;
    }

    /// <summary>
    /// Positions 1, 2 and 3 get their own suffix. Every other value returns "th".
    /// </summary>
    public string getPositionSuffixText(int position)
    {
        switch (position)
        {
            case 1:
                return "st";

            case 2:
                return "nd";

            case 3:
                return "rd";

            default:
                return "th";
        }
    }

    public float GetRCPoints(int position,float LapTime, float DamageRation,int CurrentLevel, float bestTime, int noOfPlayers)
    {
        // The time term is clamped to -20..10. Example: best time 60, lap time 65 give -5. With
        // damage 3 (term 7), 8 players and position 2 (8 - 4 = 4), the total is 6.
        float timeRcPoints = UnityEngine.Mathf.Clamp((bestTime - LapTime), -20f, 10f);
        float damageRcPoints = 10f-DamageRation;
        float CurrentLevelRcPoints =noOfPlayers- (position-1)*4;
        float finalRCPoints = timeRcPoints + damageRcPoints + CurrentLevelRcPoints;
        return finalRCPoints;
    }

    public int getLevelScore(int playerRank, int noOfPlayers, float levelRCPoints, 
        int playerDifficultyLevel,bool IsMultiplayer, float offroadTime, int perfectDriveCount, float _onAirTime, int _knockOutCount)
    {
        // The local constant hides the class field of the same name. Here both are 1000.
        const int SOLNENIA_LEVELPOINTSFACTOR = 1000;
        int baseScore = SOLNENIA_LEVELPOINTSFACTOR;
        // minimum results are zero shouldn't go negative values.
        int levelRcPointsScore = (int)(SOLNENIA_LEVELPOINTSFACTOR * (levelRCPoints > 0 ? levelRCPoints : 0));
        int levelScore = baseScore + levelRcPointsScore;
        if (IsMultiplayer)
        {
            int multiplayerScore = noOfPlayers > 1 ? 2000 : 0;
            levelScore += multiplayerScore;
        }
        // Off-road and air times are rounded to whole seconds before scaling. Example: 12.4 s
        // off-road subtracts 120, and 4.6 s in the air adds 50.
        int offroadScore = UnityEngine.Mathf.RoundToInt(offroadTime) * SOLNENIA_OFFROAD_FACTOR;
        int perfectDriveScore = perfectDriveCount * SOLNENIA_PERFECT_DRIVE_FACTOR;
        int onAirScore = UnityEngine.Mathf.RoundToInt(_onAirTime) * SOLNENIA_ON_AIR_FACTOR;
        int knockOutScore = _knockOutCount * SOLNENIA_KNOCK_OUT_FACTOR;

        levelScore -= offroadScore;
        levelScore += perfectDriveScore;
        levelScore += onAirScore;
        levelScore += knockOutScore;

        if (offroadScore < 0)
            offroadScore = 0;

        return levelScore;
    }

    public int getLevelCredits(int playerRank, int noOfPlayers, float levelRCPoints, int currentDifficultyLevel, bool isMultiplayer)
    {
        // Here the local constant is 10, not the class's 1000, so credits run about a hundredth of
        // the level score. Example: 6.75 points give 10 + 67 = 77.
        const int SOLNENIA_LEVELPOINTSFACTOR = 10;
        int baseScore = SOLNENIA_LEVELPOINTSFACTOR;
        // minimum results are zero shouldn't go negative values.
        int levelRcPointsScore = (int)(SOLNENIA_LEVELPOINTSFACTOR * (levelRCPoints > 0 ? levelRCPoints : 0));
        int levelScore = baseScore + levelRcPointsScore;
        if (isMultiplayer)
        {
            // A multiplayer race with more than one player adds 50, the value of the knock-out
            // constant.
            int multiplayerScore = noOfPlayers > 1 ? SOLNENIA_KNOCK_OUT_FACTOR : 0;
            levelScore += multiplayerScore;
        }
        return levelScore;
    }
}
