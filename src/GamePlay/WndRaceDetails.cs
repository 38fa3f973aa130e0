/*
 * Builds the post-race results window. When the object is enabled it silences car audio and fills
 * score, skill, star, rank, cup, time and bonus readouts from ScoresCtrl, RaceDetailsData and
 * RCRankCalculation. It then starts two coroutines: one adds a table row per ranked car, the other
 * lights bonus items in turn. Every readout exists as a "2d" and a "_3d" copy, and the setters
 * write the same value to both. Update eases the bonus icon pivots toward scale targets that the
 * Scale coroutines raise briefly. UpdateNewFinishedPlayer is public so other code can refresh a
 * row, keyed by car name, when a car finishes after the table is built.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace GamePlay
{
	/// <summary>
	/// Holds scene references set in the Inspector. Most setters log an error and carry on when one
	/// is missing. UpdateScalesIco, SetActiveColorOne, CleanUpTable and the scroll step of
	/// FillPlayersTab dereference theirs directly, so those references must be assigned.
	/// </summary>
	public class WndRaceDetails : MonoBehaviour {

		/// <summary>
		/// Set in Awake; the instance that wakes last replaces any earlier one, and other code
		/// reaches the window through it, for example to call UpdateNewFinishedPlayer.
		/// </summary>
		public static WndRaceDetails Instance;

		/// <summary>
		/// Score, skill and mudra readouts; the 2d text and its 3d copy always receive the same
		/// string.
		/// </summary>
		[HeaderAttribute ("2d")]
		public Text TextScoresValue;
		public Text TextSkillValue;
		public Text TextMudraValue;

		[HeaderAttribute ("3d")]
		public Text TextScoresValue_3d;
		public Text TextSkillValue_3d;
		public Text TextMudraValue_3d;

		/// <summary>
		/// Submenu shown by OnClickedNext and hidden again on every OnEnable; ShowSubMenu toggles
		/// both copies together.
		/// </summary>
		[HeaderAttribute ("2d")]
		public GameObject SubMenu;

		[HeaderAttribute ("3d")]
		public GameObject SubMenu_3d;


		[HeaderAttribute ("Rank and time 2d")]
		public Text TextRankValue;
		public Text TextRankSuffix;
		public Text TextRaceTime;

		[HeaderAttribute ("Rank and time 3d")]
		public Text TextRankValue_3d;
		public Text TextRankSuffix_3d;
		public Text TextRaceTime_3d;

		/// <summary>
		/// Cup objects per level; SetCups activates at most one level in each set.
		/// </summary>
		[HeaderAttribute ("Cups 2d")]
		public GameObject PivotCupGold;
		public GameObject PivotCupSilver;
		public GameObject PivotCupBronze;

		[HeaderAttribute ("Cups 3d")]
		public GameObject PivotCupGold_3d;
		public GameObject PivotCupSilver_3d;
		public GameObject PivotCupBronze_3d;

		/// <summary>
		/// ON and OFF object for each of five star positions; StarsSetup keeps each pair set to
		/// opposite states.
		/// </summary>
		[HeaderAttribute ("Stars 2d")]
		public GameObject Star_1_ON;
		public GameObject Star_2_ON;
		public GameObject Star_3_ON;
		public GameObject Star_4_ON;
		public GameObject Star_5_ON;

		public GameObject Star_1_OFF;
		public GameObject Star_2_OFF;
		public GameObject Star_3_OFF;
		public GameObject Star_4_OFF;
		public GameObject Star_5_OFF;


		[HeaderAttribute ("Stars 3d")]
		public GameObject Star_1_ON_3d;
		public GameObject Star_2_ON_3d;
		public GameObject Star_3_ON_3d;
		public GameObject Star_4_ON_3d;
		public GameObject Star_5_ON_3d;

		public GameObject Star_1_OFF_3d;
		public GameObject Star_2_OFF_3d;
		public GameObject Star_3_OFF_3d;
		public GameObject Star_4_OFF_3d;
		public GameObject Star_5_OFF_3d;
			
		[HeaderAttribute ("Items Values 2d")]
		public Text TextValueOnAir;
		public Text TextValueOffroad;
		public Text TextValueDrift;
		public Text TextValuePerfectDrive;
		public Text TextValueContact;
		public Text TextValueKnockOut;

		[HeaderAttribute ("Items Values 3d")]
		public Text TextValueOnAir_3d;
		public Text TextValueOffroad_3d;
		public Text TextValueDrift_3d;
		public Text TextValuePerfectDrive_3d;
		public Text TextValueContact_3d;
		public Text TextValueKnockOut_3d;

		[HeaderAttribute ("For Active color 2d")]
		public GameObject Item_OnAirObj;
		public GameObject Item_OffroadObj;
		public GameObject Item_DriftObj;
		public GameObject Item_PerfectDriveObj;
		public GameObject Item_OpponentContactObj;
		public GameObject Item_KnockOutObj;

		[HeaderAttribute ("For Active color 3d")]
		public GameObject Item_OnAirObj_3d;
		public GameObject Item_OffroadObj_3d;
		public GameObject Item_DriftObj_3d;
		public GameObject Item_PerfectDriveObj_3d;
		public GameObject Item_OpponentContactObj_3d;
		public GameObject Item_KnockOutObj_3D;

		/// <summary>
		/// Written to every active Text and Image under an item object: NonActiveColor when the
		/// window opens, ActiveColor when ShowBonusesValuesRoutine reaches that item.
		/// </summary>
		public Color ActiveColor;
		public Color NonActiveColor;

		/// <summary>
		/// Pivots scaled by UpdateScalesIco; the 2d and 3d pivot of one bonus share the same
		/// curScale target.
		/// </summary>
		[HeaderAttribute ("For scale icon pivots 2d")]
		public GameObject IconScalePivot_OnAirObj;
		public GameObject IconScalePivot_OffroadObj;
		public GameObject IconScalePivot_DriftObj;
		public GameObject IconScalePivot_PerfectDriveObj;
		public GameObject IconScalePivot_OpponentContactObj;
		public GameObject IconScalePivot_KnockOutObj;

		[HeaderAttribute ("For scale icon pivots 3d")]
		public GameObject IconScalePivot_OnAirObj_3d;
		public GameObject IconScalePivot_OffroadObj_3d;
		public GameObject IconScalePivot_DriftObj_3d;
		public GameObject IconScalePivot_PerfectDriveObj_3d;
		public GameObject IconScalePivot_OpponentContactObj_3d;
		public GameObject IconScalePivot_KnockOutObj_3D;

		[HeaderAttribute (" scale settings icon pivots")]
		public float SpeedscaleTo = 1.5f;
		public float ScaleToValue = 1.5f;
		/// <summary>
		/// Current target scale of each bonus icon, read every frame by UpdateScalesIco; 1.0 is
		/// rest size.
		/// </summary>
		private float curScale_Air = 1.0f;
		private float curScale_Offroad = 1.0f;
		private float curScale_Drift = 1.0f;
		private float curScale_Perfect = 1.0f;
		private float curScale_Conact = 1.0f;
		private float curScale_KnockOut = 1.0f;

		/// <summary>
		/// Templates cloned under a position transform each time a bonus item is lit.
		/// </summary>
		[HeaderAttribute ("Glow clone 2d")]
		public GameObject GlowClone;
		public Transform GlowPosAir;
		public Transform GlowPosOffroad;
		public Transform GlowPosDrift;
		public Transform GlowPosPerfect;
		public Transform GlowPosOpponent;
		public Transform GlowPosKnockOut;


		[HeaderAttribute ("Glow clone 3d")]
		public GameObject GlowClone_3d;
		public Transform GlowPosAir_3d;
		public Transform GlowPosOffroad_3d;
		public Transform GlowPosDrift_3d;
		public Transform GlowPosPerfect_3d;
		public Transform GlowPosOpponent_3d;
		public Transform GlowPosKnockOut_3D;


		/// <summary>
		/// TableItemClone is cloned under ParentForOneItem for each row; ScrollRectContentPlayers
		/// is repositioned after all rows are in.
		/// </summary>
		[HeaderAttribute ("Table Players 2d")]
		public RectTransform ScrollRectContentPlayers;
		public Transform ParentForOneItem;
		public GameObject TableItemClone;
		/// <summary>
		/// Row components keyed by car name, filled by AddOneItem and looked up by
		/// UpdateNewFinishedPlayer. Unity does not serialize Dictionary fields, so this stays null
		/// until Start creates it.
		/// </summary>
		public Dictionary<string, TablePlayerOneItem> ItemsList_2d;


		[HeaderAttribute ("Table Players 3d")]
		public RectTransform ScrollRectContentPlayers_3d;
		public Transform ParentForOneItem_3d;
		public GameObject TableItemClone_3d;
		public Dictionary<string, TablePlayerOneItem> ItemsList_3d;

		[Space]
		public float TimeDelayBetweenItems = 0.5f;


		/// <summary>
		/// Pause before each bonus item in ShowBonusesValuesRoutine. At 1.0, with each scale pulse
		/// taking 0.2 seconds, items light at about 1.0, 2.2, 3.4 and 4.6 seconds after enabling.
		/// </summary>
		private float delay = 1.0f; //   delay between activ bonuses




		/// <summary>
		/// In single player, a pending unlock message from ScoresCtrl opens the unlock window
		/// instead of the submenu. With no message, or in any multiplayer session, the submenu is
		/// shown.
		/// </summary>
		public void OnClickedNext () {
			GamePlayRootUiCtrl.Instance.PlaySnd_ButtonClick ();

            bool _isMultiplayerSessionMode = GlobalMultiplayerValues.IsMultiplayer;

            if (!_isMultiplayerSessionMode)
            {
                if (ScoresCtrl.Instance._isHaveMessageOnlocked)
                {
                    string _msg = ScoresCtrl.Instance._unlockMessage;
                    GamePlayRootUiCtrl.Instance.ShowUnlockedWnd(true, _msg);
                }
            }

            // Checks the same flag again, so in single player the submenu appears only when no
            // unlock message was pending.
            if (!_isMultiplayerSessionMode && !ScoresCtrl.Instance._isHaveMessageOnlocked)
            {
                ShowSubMenu(true);
            }

            if (_isMultiplayerSessionMode)
            {
                ShowSubMenu(true);
            }
            
		}



		/// <summary>
		/// Loads the scene at build index 0 in place of the current one.
		/// </summary>
		public void OnClickDebugButton()
		{
			GamePlayRootUiCtrl.Instance.PlaySnd_ButtonClick ();

			SceneManager.LoadScene(0);
		}




		private void Awake () {
			Instance = this;
		}


		/// <summary>
		/// Unity calls OnEnable before Start for an object active at load, so on the first opening
		/// these dictionaries are still null when OnEnable runs. CleanUpTable checks for that, and
		/// rows are added only after FillPlayersTab's first wait, by which time Start has run. On
		/// later openings Start does not run again, and the same dictionaries are cleared and
		/// reused.
		/// </summary>
		private void Start()
		{
			ItemsList_2d = new Dictionary<string, TablePlayerOneItem> ();
			ItemsList_3d = new Dictionary<string, TablePlayerOneItem> ();
		}


		/// <summary>
		/// Drives the icon pulse every frame; with no pulse running the targets are 1 and the
		/// pivots keep easing toward rest size.
		/// </summary>
		private void Update()
		{
			UpdateScalesIco ();
		}



		/// <summary>
		/// Runs each time the window is shown, and the order matters. The submenu is hidden and all
		/// static readouts are filled. The old table is cleared before FillPlayersTab adds new
		/// rows. All bonus items are set to NonActiveColor before ShowBonusesValuesRoutine lights
		/// them one by one. The two coroutines then run side by side.
		/// </summary>
		private void OnEnable () {
			//disable sfx
			EnableCarSounds(false);

			ShowSubMenu (false);

			RefreshStars ();
			RefreshScores ();
			RefreshSkill ();
			RefreshMudra ();

			RefreshBonusesValues ();
			RefreshRankAndSiffixAndTime();
			RefreshTablePlayers ();


			DisActiveAllBonuses ();


			StartCoroutine (FillPlayersTab ());
			StartCoroutine (ShowBonusesValuesRoutine ());





			// A missing VoiceOver only logs; the window still fills without the voice line.
			if (VoiceOver.Instance) {
				VoiceOver.Instance.Play_LevelDetails ();
			} else {
				Debug.LogError ("WndRaceDetails : OnEnable : VoiceOver.Instance == null");
			}

		}


		/// <summary>
		/// A missing copy is logged and the other copy is still set.
		/// </summary>
		public void ShowSubMenu (bool isShow) {
			if (SubMenu) {
				SubMenu.SetActive (isShow);
			} else {
				Debug.LogError ("WndRaceDetails : ShowSubMenu : SubMenu == null");
			}

			if (SubMenu_3d) {
				SubMenu_3d.SetActive (isShow);
			} else {
				Debug.LogError ("WndRaceDetails : ShowSubMenu : SubMenu_3d == null");
			}

		}


	  



		/// <summary>
		/// Falls back to 0 when ScoresCtrl.Instance is missing, so the text shows "0" instead of
		/// stale content. Float ToString follows the current culture, so the decimal separator can
		/// differ by locale.
		/// </summary>
		private void RefreshMudra () {
			float _val = 0.0f;
			if (ScoresCtrl.Instance) {
				_val = ScoresCtrl.Instance.GetMudra ();
			} else {
				Debug.LogError ("WndRaceDetails : RefreshMudra : ScoresCtrl.Instance == null");
			}
			SetMudra (_val.ToString ());
		}

		private void SetMudra (string s) {
			if (TextMudraValue) {
				TextMudraValue.text = s;
			} else {
				Debug.LogError ("WndRaceDetails : SetMudra : TextMudraValue == null");
			}

			if (TextMudraValue_3d) {
				TextMudraValue_3d.text = s;
			} else {
				Debug.LogError ("WndRaceDetails : SetMudra : TextMudraValue_3d == null");
			}
		}


		/// <summary>
		/// Same fallback as RefreshMudra: 0 when ScoresCtrl.Instance is missing.
		/// </summary>
		private void RefreshSkill () {
			float _val = 0.0f;
			if (ScoresCtrl.Instance) {
				_val = ScoresCtrl.Instance.GetSkill ();
			} else {
				Debug.LogError ("WndRaceDetails : RefreshScores : InGameMenuManager.instance == null");
			}
			SetSkill (_val.ToString ());
		}

		private void SetSkill (string s) {
			if (TextSkillValue) {
				TextSkillValue.text = s;
			} else {
				Debug.LogError ("WndRaceDetails : SetSkill : TextSkillValue == null");
			}


			if (TextSkillValue_3d) {
				TextSkillValue_3d.text = s;
			} else {
				Debug.LogError ("WndRaceDetails : SetSkill : TextSkillValue_3d == null");
			}
		}



		/// <summary>
		/// Integer score, 0 when ScoresCtrl.Instance is missing.
		/// </summary>
		private void RefreshScores () {
			int _val = 0;
			if (ScoresCtrl.Instance) {
				_val = ScoresCtrl.Instance.GetScore ();
			} else {
				Debug.LogError ("WndRaceDetails : RefreshScores : ScoresCtrl.instance == null");
			}
			SetScores (_val.ToString ());
		}

		private void SetScores (string s) {
			if (TextScoresValue) {
				TextScoresValue.text = s;
			} else {
				Debug.LogError ("WndRaceDetails : SetScores : TextScoresValue == null");
			}


			if (TextScoresValue_3d) {
				TextScoresValue_3d.text = s;
			} else {
				Debug.LogError ("WndRaceDetails : SetScores : TextScoresValue_3d == null");
			}
		}



		/// <summary>
		/// Star count from ScoresCtrl, 0 when it is missing, which turns every star off.
		/// </summary>
		private void RefreshStars() {
			int _val = 0;
			if (ScoresCtrl.Instance) {
				_val = ScoresCtrl.Instance.GetStars();
			} else {
				Debug.LogError ("WndRaceDetails : RefreshStars : ScoresCtrl.Instance == null");
			}

			SetStars (_val);
		}

		/// <summary>
		/// Maps a count to a run of lit stars from the first: 3 lights stars 1 to 3 and leaves 4
		/// and 5 off. Values outside 0 to 5 match no case and leave the stars as they were.
		/// </summary>
		private void SetStars (int val) {
			switch (val)
			{
			case 0 :
				StarsSetup (false, false, false, false, false);
				break;
			case 1 :
				StarsSetup (true, false, false, false, false);
				break;
			case 2 :
				StarsSetup (true, true, false, false, false);
				break;
			case 3 :
				StarsSetup (true, true, true, false, false);
				break;
			case 4 :
				StarsSetup (true, true, true, true, false);
				break;
			case 5 :
				StarsSetup (true, true, true, true, true);
				break;
			}
		}

		/// <summary>
		/// For each position the ON object gets the flag and the OFF object its inverse, so when
		/// both are assigned one of each pair is active. The 3d set mirrors the 2d set. A missing
		/// object logs an error and the rest are still set.
		/// </summary>
		private void StarsSetup (bool s_1, bool s_2, bool s_3, bool s_4, bool s_5) {
			
			if (Star_1_ON) {
				Star_1_ON.SetActive (s_1);
			} else {
				Debug.LogError ("WndRaceDetails : StarsSetup : some star error");
			}
			if (Star_1_OFF) {
				Star_1_OFF.SetActive (!s_1);
			} else {
				Debug.LogError ("WndRaceDetails : StarsSetup : some star error");
			}

			if (Star_2_ON) {
				Star_2_ON.SetActive (s_2);
			} else {
				Debug.LogError ("WndRaceDetails : StarsSetup : some star error");
			}
			if (Star_2_OFF) {
				Star_2_OFF.SetActive (!s_2);
			} else {
				Debug.LogError ("WndRaceDetails : StarsSetup : some star error");
			}

			if (Star_3_ON) {
				Star_3_ON.SetActive (s_3);
			} else {
				Debug.LogError ("WndRaceDetails : StarsSetup : some star error");
			}
			if (Star_3_OFF) {
				Star_3_OFF.SetActive (!s_3);
			} else {
				Debug.LogError ("WndRaceDetails : StarsSetup : some star error");
			}

			if (Star_4_ON) {
				Star_4_ON.SetActive (s_4);
			} else {
				Debug.LogError ("WndRaceDetails : StarsSetup : some star error");
			}
			if (Star_4_OFF) {
				Star_4_OFF.SetActive (!s_4);
			} else {
				Debug.LogError ("WndRaceDetails : StarsSetup : some star error");
			}

			if (Star_5_ON) {
				Star_5_ON.SetActive (s_5);
			} else {
				Debug.LogError ("WndRaceDetails : StarsSetup : some star error");
			}
			if (Star_5_OFF) {
				Star_5_OFF.SetActive (!s_5);
			} else {
				Debug.LogError ("WndRaceDetails : StarsSetup : some star error");
			}

			//For 3d
			if (Star_1_ON_3d) {
				Star_1_ON_3d.SetActive (s_1);
			} else {
				Debug.LogError ("WndRaceDetails : StarsSetup : some star error");
			}
			if (Star_1_OFF_3d) {
				Star_1_OFF_3d.SetActive (!s_1);
			} else {
				Debug.LogError ("WndRaceDetails : StarsSetup : some star error");
			}

			if (Star_2_ON_3d) {
				Star_2_ON_3d.SetActive (s_2);
			} else {
				Debug.LogError ("WndRaceDetails : StarsSetup : some star error");
			}
			if (Star_2_OFF_3d) {
				Star_2_OFF_3d.SetActive (!s_2);
			} else {
				Debug.LogError ("WndRaceDetails : StarsSetup : some star error");
			}

			if (Star_3_ON_3d) {
				Star_3_ON_3d.SetActive (s_3);
			} else {
				Debug.LogError ("WndRaceDetails : StarsSetup : some star error");
			}
			if (Star_3_OFF_3d) {
				Star_3_OFF_3d.SetActive (!s_3);
			} else {
				Debug.LogError ("WndRaceDetails : StarsSetup : some star error");
			}

			if (Star_4_ON_3d) {
				Star_4_ON_3d.SetActive (s_4);
			} else {
				Debug.LogError ("WndRaceDetails : StarsSetup : some star error");
			}
			if (Star_4_OFF_3d) {
				Star_4_OFF_3d.SetActive (!s_4);
			} else {
				Debug.LogError ("WndRaceDetails : StarsSetup : some star error");
			}

			if (Star_5_ON_3d) {
				Star_5_ON_3d.SetActive (s_5);
			} else {
				Debug.LogError ("WndRaceDetails : StarsSetup : some star error");
			}
			if (Star_5_OFF_3d) {
				Star_5_OFF_3d.SetActive (!s_5);
			} else {
				Debug.LogError ("WndRaceDetails : StarsSetup : some star error");
			}
																													
		}




		/// <summary>
		/// Reads the main car's rank and finish time from RCRankCalculation. Without it, rank stays
		/// 0, suffix "--" and time empty, and SetCups(0) then shows no cup.
		/// </summary>
		private void RefreshRankAndSiffixAndTime(){
			
			string _mainName = RaceDetailsData.Instance.GetMainRacerName ();

			int _rank = 0;
			string _suffix = "--";
			string _finTime = string.Empty;

			if (RCRankCalculation.Instance) {
				
				RankedCar _racer = RCRankCalculation.Instance.GetMainCar ();
				_rank = _racer.m_CarRank;
				// ScoringMechanism turns the rank into suffix text, shown in its own field next to
				// the number.
				_suffix = ScoringMechanism.getInstance ().getPositionSuffixText (_rank);
				_finTime = RCTimeHandler.FormatTime(_racer.m_finTime);

			} else {
				Debug.LogError ("WndRacePassed : RefreshRankAndSiffixAndTime : RaceFinishPlayersData.Instance == null");
			}
				
			SetRank(_rank.ToString());
			SetRankSuffix(_suffix);
			SetTextRaceTime (_finTime);
			SetCups (_rank);
		}



		public void SetRank (string val) {
			if (TextRankValue) {
				TextRankValue.text = val;
			} else {
				Debug.LogError ("error set value");
			}
			if (TextRankValue_3d) {
				TextRankValue_3d.text = val;
			} else {
				Debug.LogError ("error set value");
			}
		}


		public void SetRankSuffix (string val) {
			if (TextRankSuffix) {
				TextRankSuffix.text = val;
			} else {
				Debug.LogError ("error set value");
			}
			if (TextRankSuffix_3d) {
				TextRankSuffix_3d.text = val;
			} else {
				Debug.LogError ("error set value");
			}
		}


		public void SetTextRaceTime (string val) {
			if (TextRaceTime) {
				TextRaceTime.text = val;
			} else {
				Debug.LogError ("error set value");
			}
			if (TextRaceTime_3d) {
				TextRaceTime_3d.text = val;
			} else {
				Debug.LogError ("error set value");
			}
		}


		/// <summary>
		/// Rank 1 shows gold, 2 silver, and 3 or more bronze, each after hiding all cups. Rank 0 or
		/// below reaches none of these, so the cups keep whatever state they had; -1 also logs an
		/// error.
		/// </summary>
		public void SetCups (int rank) {


			if (rank == -1) {
				Debug.LogError ("WndRacePassed : RefreshRank : plRank == -1 some wrong!");
			}

			if (rank == 1) {
				ShowCupGold ();
			}
			if (rank == 2) {
				ShowCupSilver ();
			}
			if (rank >= 3) {
				ShowCupBronze ();
			}


		}


		/// <summary>
		/// Hides every cup first so only one level stays visible, then activates both gold copies;
		/// silver and bronze follow the same steps.
		/// </summary>
		private void ShowCupGold () {
			HideAllCups ();
			if (PivotCupGold) {
				PivotCupGold.SetActive (true);
			} else {
				Debug.LogError ("WndRacePassed : PivotCupGold Cup not exist");
			}
			if (PivotCupGold_3d) {
				PivotCupGold_3d.SetActive (true);
			} else {
				Debug.LogError ("WndRacePassed : PivotCupGold_3d Cup not exist");
			}
		}
		private void ShowCupSilver () {
			HideAllCups ();
			if (PivotCupSilver) {
				PivotCupSilver.SetActive (true);
			} else {
				Debug.LogError ("WndRacePassed : PivotCupSilver Cup not exist");
			}
			if (PivotCupSilver_3d) {
				PivotCupSilver_3d.SetActive (true);
			} else {
				Debug.LogError ("WndRacePassed : PivotCupSilver_3d Cup not exist");
			}
		}
		private void ShowCupBronze () {
			HideAllCups ();
			if (PivotCupBronze) {
				PivotCupBronze.SetActive (true);
			} else {
				Debug.LogError ("WndRacePassed : PivotCupBronze Cup not exist");
			}
			if (PivotCupBronze_3d) {
				PivotCupBronze_3d.SetActive (true);
			} else {
				Debug.LogError ("WndRacePassed : PivotCupBronze_3d Cup not exist");
			}
		}

		/// <summary>
		/// Skips missing cups without logging; the Show methods report them.
		/// </summary>
		private void HideAllCups () {
			if (PivotCupGold) {
				PivotCupGold.SetActive (false);
			} 
			if (PivotCupSilver) {
				PivotCupSilver.SetActive (false);
			} 
			if (PivotCupBronze) {
				PivotCupBronze.SetActive (false);
			} 

			if (PivotCupGold_3d) {
				PivotCupGold_3d.SetActive (false);
			}
			if (PivotCupSilver_3d) {
				PivotCupSilver_3d.SetActive (false);
			}
			if (PivotCupBronze_3d) {
				PivotCupBronze_3d.SetActive (false);
			}

		}


		/// <summary>
		/// Reads three times and two counts from RaceDetailsData, or keeps zeros when it is
		/// missing. The times are rounded to one decimal before display; the counts are shown as
		/// whole numbers.
		/// </summary>
		private void RefreshBonusesValues () {
			
			float _onAirTime = 0.0f;
			float _offroadTime = 0.0f;
			float _driftTime = 0.0f;
			int _perfectDriveCount = 0;
			int _knockOut = 0;

			if (RaceDetailsData.Instance) {
				
				_onAirTime = RaceDetailsData.Instance.GetOnAirTime ();
				_offroadTime = RaceDetailsData.Instance.GetOffroadTime ();
				_driftTime = RaceDetailsData.Instance.GetDriftTime ();
				_perfectDriveCount = RaceDetailsData.Instance.GetPerfectDriveCount ();
				_knockOut = RaceDetailsData.Instance.GetKnockOut ();

			}
				
			_onAirTime = RoundFloat (_onAirTime);
			_offroadTime = RoundFloat (_offroadTime);
			_driftTime = RoundFloat (_driftTime);
			 
			SetValueOnAir (_onAirTime.ToString());
			SetValueOffroad (_offroadTime.ToString());
			SetValueDrift (_driftTime.ToString());
			SetValuePerfectDrive (_perfectDriveCount.ToString());
			SetValueKnockOut (_knockOut.ToString());

		}

		/// <summary>
		/// Rounds to one decimal place: 12.34 becomes 123.4, rounds to 123, and divides back to
		/// 12.3. Mathf.Round sends an exact half to the even integer.
		/// </summary>
		private float RoundFloat (float v) {
			
			float dec = 10.0f; //0.0

			v = Mathf.Round (v * dec) / dec;
			return v;
		}



	 
		/// <summary>
		/// Each SetValue method writes one string to a 2d text and its 3d copy, logging whichever
		/// is missing.
		/// </summary>
		private void SetValueOnAir (string v) {
			if (TextValueOnAir) {
				TextValueOnAir.text = v;
			} else {
				Debug.LogError ("TextValueOnAir == null");
			}


			if (TextValueOnAir_3d) {
				TextValueOnAir_3d.text = v;
			} else {
				Debug.LogError ("TextValueOnAir_3d == null");
			}
		}
		private void SetValueDrift (string v) {
			if (TextValueDrift) {
				TextValueDrift.text = v;
			} else {
				Debug.LogError ("TextValueDrift == null");
			}

			if (TextValueDrift_3d) {
				TextValueDrift_3d.text = v;
			} else {
				Debug.LogError ("TextValueDrift_3d == null");
			}
		}
		private void SetValueOffroad (string v) {
			if (TextValueOffroad) {
				TextValueOffroad.text = v;
			} else {
				Debug.LogError ("TextValueOffroad == null");
			}

			if (TextValueOffroad_3d) {
				TextValueOffroad_3d.text = v;
			} else {
				Debug.LogError ("TextValueOffroad_3d == null");
			}
		}
		private void SetValuePerfectDrive (string v) {
			if (TextValuePerfectDrive) {
				TextValuePerfectDrive.text = v;
			} else {
				Debug.LogError ("TextValuePerfectDrive == null");
			}

			if (TextValuePerfectDrive_3d) {
				TextValuePerfectDrive_3d.text = v;
			} else {
				Debug.LogError ("TextValuePerfectDrive_3d == null");
			}
		}
		private void SetValueKnockOut (string v) {
			if (TextValueKnockOut) {
				TextValueKnockOut.text = v;
			} else {
				Debug.LogError ("TextValueKnockOut == null");
			}

			if (TextValueKnockOut_3d) {
				TextValueKnockOut_3d.text = v;
			} else {
				Debug.LogError ("TextValueKnockOut_3d == null");
			}
		}



		/// <summary>
		/// Adds one row per entry of RCRankCalculation.m_RankedCars, in list order, waiting
		/// TimeDelayBetweenItems before each so rows appear one at a time. Finished cars show their
		/// formatted finish time and others show "in race". Every car gets a row in both tables.
		/// When RCRankCalculation is missing the list is empty and no rows are added.
		/// </summary>
		private IEnumerator FillPlayersTab () {

			string myRacerName = RaceDetailsData.Instance.GetMainRacerName ();
			List<RankedCar> _SortedList = new List<RankedCar> ();

			if (RCRankCalculation.Instance) {
				// Assigned by reference, so the loop walks RCRankCalculation's own list across all
				// its waits.
				_SortedList = RCRankCalculation.Instance.m_RankedCars;
			} else {
				Debug.LogError ("WndRaceDetails : FillPlayersTab : RaceFinishPlayersData.Instance == null");
			}


			foreach (RankedCar p in _SortedList) {



				yield return new WaitForSeconds(TimeDelayBetweenItems);



				bool isMainPlayer = false;

				// Marks the local main car's row through Setup's isMarkPlayer argument.
				if (p.m_isLocalMainCar) {
					isMainPlayer = true;
				}


				string _plName = p.m_CarName;
				string raceTime = "not assigned";

				if (p.m_finishedSucces) {
					raceTime = RCTimeHandler.FormatTime(p.m_finTime);
				} else {
					raceTime = "in race";
				}

				AddOneItem (false, p.m_CarRank, _plName, raceTime, isMainPlayer);
				AddOneItem_3d (false, p.m_CarRank, _plName, raceTime, isMainPlayer);
			}
				
			// After the last row, waits a further TimeDelayBetweenItems per car, forces a layout
			// pass, then moves both contents vertically to -67.01 times half the car count,
			// keeping x. With 4 cars and 0.5 seconds, rows appear from 0.5 to 2.0 seconds, the
			// scroll is set at 4.0 seconds, and y becomes -134.02.
			int _count = _SortedList.Count;
			yield return new WaitForSeconds((TimeDelayBetweenItems / 1.0f) * _count);

			// Rebuilds the canvases so the new rows are laid out before the content is moved.
			Canvas.ForceUpdateCanvases ();

			Vector2 targetFocus = new Vector2 (ScrollRectContentPlayers.anchoredPosition.x, -67.01f * _count / 2.0f);
			ScrollRectContentPlayers.anchoredPosition = targetFocus;
		
			Vector2 targetFocus_3d = new Vector2 (ScrollRectContentPlayers_3d.anchoredPosition.x, -67.01f * _count / 2.0f);
			ScrollRectContentPlayers_3d.anchoredPosition = targetFocus_3d;
		}


		/// <summary>
		/// Clones TableItemClone under ParentForOneItem at unit scale, places it first or last
		/// among its siblings, and activates it. It registers the row's TablePlayerOneItem under
		/// the car name before Setup fills it. A missing parent or template logs and adds nothing.
		/// Dictionary.Add throws on a name already present, so car names must be unique.
		/// </summary>
		private void AddOneItem (bool toTop, int rank, string name, string time, bool isMarkPlayer) {
			
			Transform _parent = ParentForOneItem;
			GameObject go = null;

			if (!_parent) {
				Debug.LogError ("WndRaceDetails : AddOneItem : _parent == null");
				return;
			}

			if (TableItemClone) {
				go = (GameObject)Instantiate (TableItemClone, _parent);
				go.transform.localScale = Vector3.one;

				// Every call in this class passes false, so rows are appended in list order.
				if (toTop) {
					go.transform.SetAsFirstSibling ();
				} else {
					go.transform.SetAsLastSibling ();
				}
				go.SetActive (true);

				TablePlayerOneItem _TablePlayerOneItem = go.GetComponent<TablePlayerOneItem> ();
				if (_TablePlayerOneItem) {
					ItemsList_2d.Add (name, _TablePlayerOneItem);
				} 

			} else {
				Debug.LogError ("WndRaceDetails : AddOneItem :  TableItemClone == null");
				return;
			}

			TablePlayerOneItem tpi = go.GetComponent<TablePlayerOneItem> ();
			if (tpi) {
				tpi.Setup (rank, name, time, isMarkPlayer);
			}

		}

		/// <summary>
		/// Same steps as AddOneItem for the 3d table, registering the row in ItemsList_3d.
		/// </summary>
		private void AddOneItem_3d (bool toTop, int rank, string name, string time, bool isMarkPlayer) {
			Transform _parent = ParentForOneItem_3d;
			GameObject go = null;

			if (!_parent) {
				Debug.LogError ("WndRaceDetails : AddOneItem : _parent_3d == null");
				return;
			}

			if (TableItemClone_3d) {
				go = (GameObject)Instantiate (TableItemClone_3d, _parent);
				go.transform.localScale = Vector3.one;

				if (toTop) {
					go.transform.SetAsFirstSibling ();
				} else {
					go.transform.SetAsLastSibling ();
				}
				go.SetActive (true);

				TablePlayerOneItem _TablePlayerOneItem = go.GetComponent<TablePlayerOneItem> ();
				if (_TablePlayerOneItem) {
					ItemsList_3d.Add (name, _TablePlayerOneItem);
				} 

			} else {
				Debug.LogError ("WndRaceDetails : AddOneItem :  TableItemClone == null");
				return;
			}

			TablePlayerOneItem tpi = go.GetComponent<TablePlayerOneItem> ();
			if (tpi) {
				tpi.Setup (rank, name, time, isMarkPlayer);
			}

		}



		/// <summary>
		/// Refreshes a car's rows when it finishes. Both rows get the new rank and time with the
		/// mark flag false and start blinking. They then move just after the row holding rank minus
		/// one; that index is found in the 2d table and applied to both tables. Example: for rank 3
		/// with the rank-2 row at sibling index 1, the rows move to index 2. If no row holds rank
		/// minus one, as for rank 1, the index stays 0 and the rows move to index 1.
		/// </summary>
		public void UpdateNewFinishedPlayer (int _rank, string _name, double _finTime) {

			string time = RCTimeHandler.FormatTime(_finTime);


			string pos = ScoringMechanism.getInstance ().getPositionSuffixText (_rank);
			pos = _rank.ToString () + "-" + pos;

			// Only rows made by FillPlayersTab can be updated; a car that finishes before its row
			// has been added gets only the error log here, and no row is moved below.
			if (ItemsList_2d.ContainsKey (_name)) {
				ItemsList_2d [_name].Setup (_rank, _name, time, false);
				ItemsList_2d [_name].StartBlinking ();
			} else {
				Debug.LogError ("WndRaceDetails : UpdateNewFinishedPlayer : 2d : NOT EXIST CAR FOR UPDATE");
			}

			if (ItemsList_3d.ContainsKey (_name)) {
				ItemsList_3d [_name].Setup (_rank, _name, time, false);
				ItemsList_3d [_name].StartBlinking ();
			} else {
				Debug.LogError ("WndRaceDetails : UpdateNewFinishedPlayer : 2d : NOT EXIST CAR FOR UPDATE");
			}

			int _predPlayerPosRank = _rank - 1; // for find siblingIndex _rank-1 for NEW
			int _curPlayerPosNum = 0; // for find siblingIndex _rank-1 for NEW
			 

			foreach (KeyValuePair<string, TablePlayerOneItem> kvp in ItemsList_2d) {
				// Ranks are read after the Setup above, so the updated row already carries its new
				// rank. If several rows hold rank minus one, the last one visited sets the index.
				if (_predPlayerPosRank == kvp.Value.GetCurrentRank ()) {
					_curPlayerPosNum = kvp.Value.transform.GetSiblingIndex ();
				}
			}

			int newPlayerPosNum = _curPlayerPosNum + 1;

			if (ItemsList_2d.ContainsKey (_name)) {
				ItemsList_2d [_name].transform.SetSiblingIndex (newPlayerPosNum);
			}
			if (ItemsList_3d.ContainsKey (_name)) {
				ItemsList_3d [_name].transform.SetSiblingIndex (newPlayerPosNum);
			}

			// Rebuilds the canvases so the moved rows are laid out at once.
			Canvas.ForceUpdateCanvases ();

	 
		}


		private void RefreshTablePlayers () {
			CleanUpTable ();
		}

		/// <summary>
		/// Clears both dictionaries, guarded because on the first opening they may still be null,
		/// and deactivates every child of both parents. Old rows are hidden, not destroyed, and
		/// stay in the hierarchy ahead of the rows added next.
		/// </summary>
		private void CleanUpTable () {
			if (ItemsList_2d != null) {
				ItemsList_2d.Clear ();
			}
			if (ItemsList_3d != null) {
				ItemsList_3d.Clear ();
			}

			foreach (Transform child in ParentForOneItem) {
				child.gameObject.SetActive(false);
			}

			foreach (Transform child in ParentForOneItem_3d) {
				child.gameObject.SetActive(false);
			}
		}
	 


		#region Bonuses 


		/// <summary>
		/// Instantiates a fresh GlowClone at GlowPosAir's origin, then a GlowClone_3d at the 3d
		/// position. A missing 2d template returns before the 3d one is tried. Each call adds new
		/// instances, and nothing in this class destroys them.
		/// </summary>
		private void ShowGlowAir () {
		
			Transform _parent = GlowPosAir;
			GameObject clone = GlowClone;

			if (clone) {
				GameObject go = (GameObject)Instantiate (clone, _parent);
				go.transform.localPosition = Vector3.zero;
				go.SetActive (true);
			} else {
				Debug.LogError ("WndRaceDetails : GlowClone == null");
				return;
			}

			//For 3d
			_parent = GlowPosAir_3d;
			clone = GlowClone_3d;

			if (clone) {
				GameObject go = (GameObject)Instantiate (clone, _parent);
				go.transform.localPosition = Vector3.zero;
				go.SetActive (true);
			} else {
				Debug.LogError ("WndRaceDetails : GlowClone_3d == null");
				return;
			}
		}	
		/// <summary>
		/// Repeats ShowGlowAir's steps at the offroad positions; the drift, perfect, opponent and
		/// knock-out methods below do the same at their own positions.
		/// </summary>
		private void ShowGlowOffroad () {
			Transform _parent = GlowPosOffroad;
			GameObject clone = GlowClone;

			if (clone) {
				GameObject go = (GameObject)Instantiate (clone, _parent);
				go.transform.localPosition = Vector3.zero;
				go.SetActive (true);
			} else {
				Debug.LogError ("WndRaceDetails : GlowClone == null");
				return;
			}

			//For 3d
			_parent = GlowPosOffroad_3d;
			clone = GlowClone_3d;

			if (clone) {
				GameObject go = (GameObject)Instantiate (clone, _parent);
				go.transform.localPosition = Vector3.zero;
				go.SetActive (true);
			} else {
				Debug.LogError ("WndRaceDetails : GlowClone_3d == null");
				return;
			}
		}	
		private void ShowGlowDrift () {
			Transform _parent = GlowPosDrift;
			GameObject clone = GlowClone;

			if (clone) {
				GameObject go = (GameObject)Instantiate (clone, _parent);
				go.transform.localPosition = Vector3.zero;
				go.SetActive (true);
			} else {
				Debug.LogError ("WndRaceDetails : GlowClone == null");
				return;
			}

			//For 3d
			_parent = GlowPosDrift_3d;
			clone = GlowClone_3d;

			if (clone) {
				GameObject go = (GameObject)Instantiate (clone, _parent);
				go.transform.localPosition = Vector3.zero;
				go.SetActive (true);
			} else {
				Debug.LogError ("WndRaceDetails : GlowClone_3d == null");
				return;
			}
		}	
		private void ShowGlowPerfect () {
			Transform _parent = GlowPosPerfect;
			GameObject clone = GlowClone;

			if (clone) {
				GameObject go = (GameObject)Instantiate (clone, _parent);
				go.transform.localPosition = Vector3.zero;
				go.SetActive (true);
			} else {
				Debug.LogError ("WndRaceDetails : GlowClone == null");
				return;
			}

			//For 3d
			_parent = GlowPosPerfect_3d;
			clone = GlowClone_3d;

			if (clone) {
				GameObject go = (GameObject)Instantiate (clone, _parent);
				go.transform.localPosition = Vector3.zero;
				go.SetActive (true);
			} else {
				Debug.LogError ("WndRaceDetails : GlowClone_3d == null");
				return;
			}
		}	
		private void ShowGlowOpponent () {
			Transform _parent = GlowPosOpponent;
			GameObject clone = GlowClone;

			if (clone) {
				GameObject go = (GameObject)Instantiate (clone, _parent);
				go.transform.localPosition = Vector3.zero;
				go.SetActive (true);
			} else {
				Debug.LogError ("WndRaceDetails : GlowClone == null");
				return;
			}

			//For 3d
			_parent = GlowPosOpponent_3d;
			clone = GlowClone_3d;

			if (clone) {
				GameObject go = (GameObject)Instantiate (clone, _parent);
				go.transform.localPosition = Vector3.zero;
				go.SetActive (true);
			} else {
				Debug.LogError ("WndRaceDetails : GlowClone_3d == null");
				return;
			}
		}	
		private void ShowGlowKnockOut () {
			Transform _parent = GlowPosKnockOut;
			GameObject clone = GlowClone;

			if (clone) {
				GameObject go = (GameObject)Instantiate (clone, _parent);
				go.transform.localPosition = Vector3.zero;
				go.SetActive (true);
			} else {
				Debug.LogError ("WndRaceDetails : ShowGlowKnockOut : GlowClone == null");
				return;
			}

			//For 3d
			_parent = GlowPosKnockOut_3D;
			clone = GlowClone_3d;

			if (clone) {
				GameObject go = (GameObject)Instantiate (clone, _parent);
				go.transform.localPosition = Vector3.zero;
				go.SetActive (true);
			} else {
				Debug.LogError ("WndRaceDetails : ShowGlowKnockOut : GlowClone_3d == null");
				return;
			}
		}	


		/// <summary>
		/// Moves each pivot's scale a fraction of the way to its target every frame, with t equal
		/// to Time.deltaTime times SpeedscaleTo. At 60 frames per second and 1.5 that is about
		/// 0.025, so a 0.5 gap shrinks by about 0.0125 in the first frame. Over the 0.2 second
		/// pulse the icon swells to roughly 1.13 rather than reaching ScaleToValue, then eases
		/// back.
		/// </summary>
		private void UpdateScalesIco () {
			IconScalePivot_OnAirObj.transform.localScale = Vector3.Lerp (IconScalePivot_OnAirObj.transform.localScale, new Vector3 (curScale_Air, curScale_Air, curScale_Air), Time.deltaTime * SpeedscaleTo);
			IconScalePivot_OffroadObj.transform.localScale = Vector3.Lerp (IconScalePivot_OffroadObj.transform.localScale, new Vector3 (curScale_Offroad, curScale_Offroad, curScale_Offroad), Time.deltaTime * SpeedscaleTo);
			IconScalePivot_DriftObj.transform.localScale = Vector3.Lerp (IconScalePivot_DriftObj.transform.localScale, new Vector3 (curScale_Drift, curScale_Drift, curScale_Drift), Time.deltaTime * SpeedscaleTo);
			IconScalePivot_PerfectDriveObj.transform.localScale = Vector3.Lerp (IconScalePivot_PerfectDriveObj.transform.localScale, new Vector3 (curScale_Perfect, curScale_Perfect, curScale_Perfect), Time.deltaTime * SpeedscaleTo);
			IconScalePivot_KnockOutObj.transform.localScale = Vector3.Lerp (IconScalePivot_KnockOutObj.transform.localScale, new Vector3 (curScale_KnockOut, curScale_KnockOut, curScale_KnockOut), Time.deltaTime * SpeedscaleTo);

			//3d
			IconScalePivot_OnAirObj_3d.transform.localScale = Vector3.Lerp (IconScalePivot_OnAirObj_3d.transform.localScale, new Vector3 (curScale_Air, curScale_Air, curScale_Air), Time.deltaTime * SpeedscaleTo);
			IconScalePivot_OffroadObj_3d.transform.localScale = Vector3.Lerp (IconScalePivot_OffroadObj_3d.transform.localScale, new Vector3 (curScale_Offroad, curScale_Offroad, curScale_Offroad), Time.deltaTime * SpeedscaleTo);
			IconScalePivot_DriftObj_3d.transform.localScale = Vector3.Lerp (IconScalePivot_DriftObj_3d.transform.localScale, new Vector3 (curScale_Drift, curScale_Drift, curScale_Drift), Time.deltaTime * SpeedscaleTo);
			IconScalePivot_PerfectDriveObj_3d.transform.localScale = Vector3.Lerp (IconScalePivot_PerfectDriveObj_3d.transform.localScale, new Vector3 (curScale_Perfect, curScale_Perfect, curScale_Perfect), Time.deltaTime * SpeedscaleTo);
			IconScalePivot_KnockOutObj_3D.transform.localScale = Vector3.Lerp (IconScalePivot_KnockOutObj_3D.transform.localScale, new Vector3 (curScale_KnockOut, curScale_KnockOut, curScale_KnockOut), Time.deltaTime * SpeedscaleTo);
		}

		/// <summary>
		/// Raises the air target for 0.2 seconds, then returns it to rest; UpdateScalesIco does the
		/// actual easing. The other Scale coroutines do the same for their own bonus.
		/// </summary>
		private IEnumerator ScaleAir () {
			curScale_Air = ScaleToValue;
			yield return new WaitForSeconds (0.2f);
			curScale_Air = 1.0f;
		}
		private IEnumerator ScaleOffroad () {
			curScale_Offroad = ScaleToValue;
			yield return new  WaitForSeconds (0.2f);
			curScale_Offroad = 1.0f;
		}
		private IEnumerator ScaleDrift () {
			curScale_Drift = ScaleToValue;
			yield return new  WaitForSeconds (0.2f);
			curScale_Drift = 1.0f;
		}
		private IEnumerator ScalePerfect () {
			curScale_Perfect = ScaleToValue;
			yield return new WaitForSeconds (0.2f);
			curScale_Perfect = 1.0f;
		}
		private IEnumerator ScaleKnockOut () {
			curScale_KnockOut = ScaleToValue;
			yield return new WaitForSeconds (0.2f);
			curScale_KnockOut = 1.0f;
		}
		/// <summary>
		/// Starts five pulses one second apart, without waiting for each to end.
		/// </summary>
		private IEnumerator ScaleTestes () {
			yield return new WaitForSeconds (1.0f);
			StartCoroutine (ScaleAir ());
			yield return new WaitForSeconds (1.0f);
			StartCoroutine (ScaleOffroad ());
			yield return new WaitForSeconds (1.0f);
			StartCoroutine (ScaleDrift ());
			yield return new WaitForSeconds (1.0f);
			StartCoroutine (ScalePerfect ());
			yield return new WaitForSeconds (1.0f);
			StartCoroutine (ScaleKnockOut ());
		}



		/// <summary>
		/// Sets all six items to NonActiveColor; OnEnable calls this so items lit during an earlier
		/// showing start dim again.
		/// </summary>
		private void DisActiveAllBonuses () {

			SetActiveColorOnAir (false);
			SetActiveColorOffroad (false);
			SetActiveColorDrift (false);
			SetActiveColorPerfectDrive (false);
			SetActiveColorOpponent (false);
			SetActiveColorKnockOut (false);
		}

		private void ActiveAllBonuses () {
			SetActiveColorOnAir (true);
			SetActiveColorOffroad (true);
			SetActiveColorDrift (true);
			SetActiveColorPerfectDrive (true);
			SetActiveColorOpponent (true);
			SetActiveColorKnockOut (true);
		}

		private void SetActiveColorOnAir (bool isActive) {
			
			SetActiveColorOne (Item_OnAirObj, isActive);
			SetActiveColorOne (Item_OnAirObj_3d, isActive);

		} 

		private void SetActiveColorOffroad (bool isActive) {
			
			SetActiveColorOne (Item_OffroadObj, isActive);
			SetActiveColorOne (Item_OffroadObj_3d, isActive);
			
		}

		private void SetActiveColorDrift (bool isActive) {
			
			SetActiveColorOne (Item_DriftObj, isActive);
			SetActiveColorOne (Item_DriftObj_3d, isActive);
		}

		private void SetActiveColorPerfectDrive (bool isActive) {
			
			SetActiveColorOne (Item_PerfectDriveObj, isActive);
			SetActiveColorOne (Item_PerfectDriveObj_3d, isActive);
		}

		private void SetActiveColorOpponent (bool isActive)	{
			
			SetActiveColorOne (Item_OpponentContactObj, isActive);
			SetActiveColorOne (Item_OpponentContactObj_3d, isActive);
		}

		private void SetActiveColorKnockOut (bool isActive) {
			
			SetActiveColorOne (Item_KnockOutObj, isActive);
			SetActiveColorOne (Item_KnockOutObj_3D, isActive);
		}

		/// <summary>
		/// Colors every Text and Image returned by GetComponentsInChildren, which includes obj
		/// itself but skips inactive children.
		/// </summary>
		private void SetActiveColorOne (GameObject obj, bool isActive) {

			Text[] texts = obj.transform.GetComponentsInChildren<Text> ();
			Image[] imgs = obj.transform.GetComponentsInChildren<Image> ();

			Color _color = new Color ();

			if (isActive) {
				_color = ActiveColor;
			} else {
				_color = NonActiveColor;
			}

			for (int i = 0; i < texts.Length; i++) {
				texts [i].color = _color;
			}

			for (int i = 0; i < imgs.Length; i++) {
				imgs [i].color = _color;
			}

		}


		/// <summary>
		/// Switches all items between the two colors twice, one second apart.
		/// </summary>
		private IEnumerator ActivDisactivTests () {
			yield return new WaitForSeconds (1.0f);
			ActiveAllBonuses ();
			yield return new WaitForSeconds (1.0f);
			DisActiveAllBonuses ();
			yield return new WaitForSeconds (1.0f);
			ActiveAllBonuses ();
			yield return new WaitForSeconds (1.0f);
			DisActiveAllBonuses ();
		}



		/// <summary>
		/// Lights on-air, offroad, perfect drive and knock-out in that order. For each it waits
		/// delay, colors the item, adds a glow, and waits out its 0.2 second scale pulse, because
		/// yield return on StartCoroutine resumes only when the nested coroutine ends. Drift and
		/// opponent contact keep the NonActiveColor set in OnEnable.
		/// </summary>
		private IEnumerator ShowBonusesValuesRoutine() {

			// onAir 

			yield return new WaitForSeconds (delay);
			SetActiveColorOnAir (true);
			ShowGlowAir ();
			yield return StartCoroutine (ScaleAir ());

			//Offroad

			yield return new WaitForSeconds (delay);
			SetActiveColorOffroad (true);
			ShowGlowOffroad ();
			yield return StartCoroutine (ScaleOffroad ());

			//Perfect 

			yield return new WaitForSeconds (delay);
			SetActiveColorPerfectDrive (true);
			ShowGlowPerfect ();
			yield return StartCoroutine (ScalePerfect ());

			//KnockOut

			yield return new WaitForSeconds (delay);
			SetActiveColorKnockOut (true);
			ShowGlowKnockOut ();
			yield return StartCoroutine (ScaleKnockOut ());	

		}


		#endregion


		#region sfx
	  
		/// <summary>
		/// Finds every active OneCarAudioDisabler in the loaded scenes and calls EnableSounds or
		/// DisableSounds on each; OnEnable passes false.
		/// </summary>
		private void EnableCarSounds (bool isEnabled) {
			OneCarAudioDisabler[] go = GameObject.FindObjectsOfType<OneCarAudioDisabler>();

			foreach (var item in go) {
				if (isEnabled) {
					item.EnableSounds();
				}

				if (!isEnabled) {
					item.DisableSounds();
				}
			}
		}

		#endregion

	}


}
