/*
 * One row of a results table: Setup fills the rank, name and time texts and toggles a highlight
 * sprite. Awake collapses the row's LayoutElement height to zero so Update can grow it back to its
 * authored height during the first two seconds. StartBlinking flashes the three texts for
 * m_blinkTime seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TablePlayerOneItem : MonoBehaviour 
{
    public int m_CurrentRank = -1;

    public GameObject MarkedSprite;

    public Text TextRankVal;
    public Text TextNameVal;
    public Text TextTimeVal;

    LayoutElement HeghtLay;
    float setupedHeight;
    public float LerpHeightSpeed = 5;

    bool isAllowUpdate = true;

    bool m_isBlinking = false;

    float m_blinkTime = 2.0f;

    public void Setup(int rankVal, string nameVal, string timeVal, bool markMainPlayer)
    {
        m_CurrentRank = rankVal;
        string positionSuffix = ScoringMechanism.getInstance().getPositionSuffixText(rankVal);
        SetMarked(markMainPlayer);
        if (TextRankVal)
        {
            // Joins the number and the suffix from ScoringMechanism with a hyphen: rank 2 with
            // suffix "nd" gives "2-nd".
            TextRankVal.text = rankVal.ToString() + "-" + positionSuffix;
        }
        else Debug.LogError("TablePlayerOneItem : TextRankVal == null");

        if (TextNameVal)
        {
            TextNameVal.text = nameVal;
        }
        else Debug.LogError("TablePlayerOneItem : TextNameVal == null");

        if (TextTimeVal)
        {
            TextTimeVal.text = timeVal;
        }
        else Debug.LogError("TablePlayerOneItem : TextTimeVal == null");
    }

    void SetMarked(bool isMarked)
    {
        if (MarkedSprite)
        {
            MarkedSprite.SetActive(isMarked);
        }
        else Debug.LogError("SetMarked : MarkedSprite == null");
    }

    void UpdateLerpHeight()
    {
        if (!HeghtLay)
            return;

        // Eases toward setupedHeight: at 60 fps with speed 5 the factor is about 0.083, so each
        // frame closes roughly 8% of the remaining gap, and by two seconds almost none is left.
        HeghtLay.minHeight = Mathf.Lerp(HeghtLay.minHeight, setupedHeight, Time.deltaTime * LerpHeightSpeed);
    }

    IEnumerator TimerToDisableUpdate(float timer)
    {
        yield return new WaitForSeconds(timer);
        isAllowUpdate = false;
    }

    public void StartBlinking()
    {
        // Unity cannot start a coroutine on an inactive object, so a hidden row skips the blink.
        if (!gameObject.activeInHierarchy)
            return;

        StartCoroutine(StartBlinkingCo());
    }

    IEnumerator StartBlinkingCo()
    {
        // The flag is shared, so if StartBlinking is called again mid-blink, whichever run
        // finishes first clears it and ends the loop for both.
        m_isBlinking = true;
        StartCoroutine(BlinkingLoop());
        yield return new WaitForSeconds(m_blinkTime);
        m_isBlinking = false;
        StopCoroutine("BlinkingLoop");
        // BlinkingLoop checks the flag only between 0.6-second cycles and each cycle ends with
        // texts shown, so the row finishes visible.
        ShowTexts(true);
    }

    IEnumerator BlinkingLoop()
    {
        while (m_isBlinking)
        {
            ShowTexts(false);
            yield return new WaitForSeconds(0.3f);
            ShowTexts(true);
            yield return new WaitForSeconds(0.3f);
        }
    }

    void ShowTexts(bool _isShow)
    {
        if (TextRankVal)
        {
            TextRankVal.gameObject.SetActive(_isShow);
        }
        if (TextNameVal)
        {
            TextNameVal.gameObject.SetActive(_isShow);
        }
        if (TextTimeVal)
        {
            TextTimeVal.gameObject.SetActive(_isShow);
        }
    }

    public int GetCurrentRank()
    {
        return m_CurrentRank;
    }

    void Awake()
    {
        HeghtLay = transform.GetComponent<LayoutElement>();
        if(HeghtLay)
        {
            setupedHeight = HeghtLay.minHeight;
            // Captured before zeroing so Update has a target; without a LayoutElement the row
            // keeps its size and the lerp does nothing.
            HeghtLay.minHeight = 0;
        }

        StartCoroutine(TimerToDisableUpdate(2f));
    }

    void Update()
    {
        if (!isAllowUpdate)
            return;

        UpdateLerpHeight();

    }
}
