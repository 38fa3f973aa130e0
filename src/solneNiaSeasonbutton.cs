using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The solneNiaSeason button at season selection screen
/// </summary>
public class solneNiaSeasonbutton : MonoBehaviour {

	public int seasonId;
	/// <summary>
	/// The season data asset this button stands for; seasonId is set separately.
	/// </summary>
	public solneNiaSeason solneNiaSeason;// Season to be represented by button
	public Text seasonName;// Name of this season

	public Text unlockCreditsText;
	public Text unlockStarsText;
}
