/*
 * Shows at most one of seven sticker objects on a car and remembers the choice in PlayerPrefs.
 * Selecting a sticker hides every slot, enables the chosen one and stores its index under a key
 * made of a fixed prefix plus m_SavePrefCarName. Deleting hides all slots and removes that key.
 * Each time the component is enabled it reads the key back, so the saved sticker reappears, or
 * none when nothing is stored.
 */
using UnityEngine;

public class CarSticker : MonoBehaviour 
{
	private const string m_SavePrefKey = "STICKER_KEY";
	public GameObject m_Fwd0;
    public GameObject m_Fwd1;
    public GameObject m_Fwd2;
    public GameObject m_Fwd3;
    public GameObject m_Fwd4;
    public GameObject m_Fwd5;
    public GameObject m_Fwd6;

    /// <summary>
    /// Suffix of the prefs key; cars with the same value here share one saved sticker, because the
    /// key differs only by this string.
    /// </summary>
    public string m_SavePrefCarName = "NAME";

	/// <summary>
	/// Shows first, then saves, so the stored index matches the last request even when that slot
	/// was unassigned and nothing appeared.
	/// </summary>
	public void OnStickerSlected (int _num)
	{
        ShowSticker(_num);
        SaveStickerToPref (_num);
	}

	public void OnStickersDelete ()
	{       
        DeleteAllStickers();
	}	
    	
	private void HideAll()
	{        
    	// Null slots are skipped, so a car may wire fewer than seven objects.
    	if(m_Fwd0)
            m_Fwd0.SetActive(false);
        if (m_Fwd1)
            m_Fwd1.SetActive(false);
        if (m_Fwd2)
            m_Fwd2.SetActive(false);
        if (m_Fwd3)
            m_Fwd3.SetActive(false);
        if (m_Fwd4)
            m_Fwd4.SetActive(false);
        if (m_Fwd5)
            m_Fwd5.SetActive(false);
        if (m_Fwd6)
            m_Fwd6.SetActive(false);
}

	private void ShowSticker(int _num)
	{
		// Hides every slot before enabling one, so only one is visible; an index outside 0 to 6
		// leaves all hidden without any log, while an unassigned slot for a valid index logs an
		// error.
		HideAll ();
        if (_num == 0)
		{
            if (m_Fwd0)
                m_Fwd0.SetActive(true);
            else
			    Debug.LogError ("CarSticker : SetSticker" + _num + " sticker null");
		}
		if (_num == 1)
		{
            if (m_Fwd1)
                m_Fwd1.SetActive(true);
            else
                Debug.LogError("CarSticker : SetSticker" + _num + " sticker null");
        }
		if (_num == 2)
		{
            if (m_Fwd2)
                m_Fwd2.SetActive(true);
            else
                Debug.LogError("CarSticker : SetSticker" + _num + " sticker null");
        }
		if (_num == 3)
		{
            if (m_Fwd3)
                m_Fwd3.SetActive(true);
            else
                Debug.LogError("CarSticker : SetSticker" + _num + " sticker null");
        }
		if (_num == 4)
		{
            if (m_Fwd4)
                m_Fwd4.SetActive(true);
            else
                Debug.LogError("CarSticker : SetSticker" + _num + " sticker null");
        }
		if (_num == 5)
		{
            if (m_Fwd5)
                m_Fwd5.SetActive(true);
            else
                Debug.LogError("CarSticker : SetSticker" + _num + " sticker null");
        }
		if (_num == 6)
		{
            if (m_Fwd6)
                m_Fwd6.SetActive(true);
            else
                Debug.LogError("CarSticker : SetSticker" + _num + " sticker null");
        }
	}

	private string  GetRezultKeyPref ()
	{
		// With the default car name the key is "STICKER_KEY" followed by "NAME", giving
		// "STICKER_KEYNAME".
		string rez = m_SavePrefKey + m_SavePrefCarName;
		return rez;
	}

	private void RefreshStickersFromPrefs()
	{
		// A missing key means no sticker was chosen or it was deleted, so all slots are hidden.
		if (PlayerPrefs.HasKey (GetRezultKeyPref ()))
		{
			int num = PlayerPrefs.GetInt (GetRezultKeyPref ());
			ShowSticker (num);
		}
		else
		{
			HideAll ();
		}
	}

	private void SaveStickerToPref (int _num)
	{
		PlayerPrefs.SetInt(GetRezultKeyPref(), _num);
	}

	private void DeleteAllStickers ()
	{
		HideAll ();
		// Removing the key makes the next refresh take the hide-all branch.
		PlayerPrefs.DeleteKey (GetRezultKeyPref ());
	}

	// Use this for initialization
	void OnEnable () 
	{
		// Runs on every activation, not just the first, so a re-enabled car picks up the stored
		// sticker.
		RefreshStickersFromPrefs ();
	}
}
