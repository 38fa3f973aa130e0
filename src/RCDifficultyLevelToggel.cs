/*
 * Button that cycles the stored difficulty level from 1 to 8, shows the matching enum name as its
 * label and restarts the game after each change.
 */
using UnityEngine;
using UnityEngine.UI;

public class RCDifficultyLevelToggel : MonoBehaviour
{


    RCRelativeToPlayer.DifficultyLevel m_DifficultyLevel;
    // Use this for initialization
    void Start()
    {
        m_DifficultyLevel = (RCRelativeToPlayer.DifficultyLevel)PrefsManager.getInstance().getDifficultyLevel(1);

        GetComponent<Button>().GetComponentInChildren<Text>().text = m_DifficultyLevel.ToString();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnAdjestDifficultyLevel()
    {
        int val = PrefsManager.getInstance().getDifficultyLevel(1);

        // After 8 the level wraps back to 1.
        if (val < 8)
        {
            val++;
        }
        else
        {
            val = 1;
        }
        // The level is saved first, and then the label, the points and the restart follow. Points
        // are (level-1)*30+1, so level 1 gives 1, level 3 gives 61 and level 8 gives 211.
        PrefsManager.getInstance().setDifficultyLevel(val);
        m_DifficultyLevel = (RCRelativeToPlayer.DifficultyLevel)val;
        GetComponent<Button>().GetComponentInChildren<Text>().text = m_DifficultyLevel.ToString();

        //set points
        PrefsManager.getInstance().setRCPoints(((val-1) * 30) + 1);

		GamePlay.GamePlayRootUiCtrl.Instance.GameRestart ();
    }
}
