/*
 * Button handlers that look up GoogleAdmobAdsHandler.getInstance() on each click and ask it to
 * create, request or show an interstitial ad. When no handler is returned, they log an error.
 */
using UnityEngine;

public class TestsAdmob : MonoBehaviour {

	private GoogleAdmobAdsHandler m_AdmobHandler;

	public void OnClick_IntCreate()
	{
		Debug.Log ("OnClick_IntCreate");
		// Fetched on every click, so a click does not depend on the value cached in Start.
		m_AdmobHandler = GoogleAdmobAdsHandler.getInstance ();
		// A Unity object's bool conversion is false for null or destroyed objects, so both cases
		// reach the error branch.
		if (m_AdmobHandler) {
			m_AdmobHandler.CreateInterstitialAds ();
		} else {
			Debug.LogError ("!!!!");
		}


	}

	public void OnClick_IntGet()
	{
		Debug.Log ("OnClick_IntGet");
		m_AdmobHandler = GoogleAdmobAdsHandler.getInstance ();
		if (m_AdmobHandler) {
			m_AdmobHandler.RequestInterstitialAds ();
		} else {
			Debug.LogError ("!!!!");
		}
	}

	public void OnClick_IntShow()
	{
		Debug.Log ("OnClick_IntShow");
		m_AdmobHandler = GoogleAdmobAdsHandler.getInstance ();
		if (m_AdmobHandler) {
			m_AdmobHandler.ShowInterstitialAds ();
		} else {
			Debug.LogError ("!!!!");
		}
	}

	// Use this for initialization
	void Start () {
		m_AdmobHandler = GoogleAdmobAdsHandler.getInstance ();
	}
	
	// Update is called once per frame
	void Update () {

	}
}
