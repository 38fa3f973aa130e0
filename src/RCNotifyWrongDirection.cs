/*
 * Shows or hides the dashboard's wrong-direction icon each frame to match the flag of the
 * RCCheckPointCounter on the same object; if no RCDashboardDisplay exists at Start, Update does
 * nothing.
 */
using UnityEngine;

public class RCNotifyWrongDirection : MonoBehaviour {

	private RCDashboardDisplay m_RCDashboardDisplay;
	private GameObject WrongDirectionIcon;
	private RCCheckPointCounter m_RCCheckPointCounter;

	private void Start ()
	{
		m_RCDashboardDisplay = FindObjectOfType<RCDashboardDisplay>();
		m_RCCheckPointCounter = GetComponent<RCCheckPointCounter> ();
		if(m_RCDashboardDisplay != null)
		{
			WrongDirectionIcon = m_RCDashboardDisplay.WrongDirectionIcon;
			WrongDirectionIcon.SetActive(false);
		}
	}
	
	private void Update ()
	{
		if(WrongDirectionIcon == null)
		{
			return;
		}
		if(m_RCCheckPointCounter.GetisWrongDirection ())
		{
			WrongDirectionIcon.SetActive(true);
		}
		else
		{
			WrongDirectionIcon.SetActive(false);
		}
	}
}
