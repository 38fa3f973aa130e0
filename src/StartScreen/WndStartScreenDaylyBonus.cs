/*
 * Shows the daily bonus popup in matching 2D and 3D layouts. SetCredits turns the login, session
 * and total rows on or off, fills their amounts and moves the login row to suit. The OK button
 * claims the bonus and closes the popup. Awake records the login row's starting positions so
 * SetCredits can put it back after centering it. Also declares OneSpecUi, the serializable row
 * that pairs a spec name with its UI component and range.
 */
using System;
using StartScreen;
using UnityEngine;
using UnityEngine.UI;


namespace StartScreen
{
    /// <summary>
    /// One spec bar row as set in the inspector. Name is the key the engine window matches on, and
    /// MinValue and MaxValue start at 0 and 100 until recalculated.
    /// </summary>
    [Serializable]
    public class OneSpecUi
    {
        public string Name = "SpecName";
        public StartScreenOneSpec SpecComponent;
        public float MinValue = 0f;
        public float MaxValue = 100f;
    }

    public class WndStartScreenDaylyBonus : MonoBehaviour
    {

        [Header("Pivots:")]

        public GameObject Pivot_Login2D;
        public GameObject Pivot_Login3D;

        [Space]
        public GameObject Pivot_Time2D;
        public GameObject Pivot_Time3D;

        [Space]
        public GameObject Pivot_Total2D;
        public GameObject Pivot_Total3D;

        [Header("Mudras:")]
        public Text m_TextLoginVal_2D;
        public Text m_TextLoginVal_3D;

        [Space]
        public Text m_TextSessionVal_2D;
        public Text m_TextSessionVal_3D;

        [Space]
        public Text m_TextTotalVal_2D;
        public Text m_TextTotalVal_3D;

        /// <summary>
        /// Login row local positions captured in Awake and restored when the session row is shown.
        /// </summary>
        private Vector3 _loginPivotStartPos_2d;
        private Vector3 _loginPivotStartPos_3d;

        private void ShowPivot_Login(bool _isShow)
        {
            ShowPivot(Pivot_Login2D, _isShow);
            ShowPivot(Pivot_Login3D, _isShow);
        }

        private void ShowPivot_Time(bool _isShow)
        {
            ShowPivot(Pivot_Time2D, _isShow);
            ShowPivot(Pivot_Time3D, _isShow);
        }

        private void ShowPivot_Total(bool _isShow)
        {
            ShowPivot(Pivot_Total2D, _isShow);
            ShowPivot(Pivot_Total3D, _isShow);
        }

        /// <summary>
        /// A missing pivot is logged and skipped, so one missing layout does not stop the other.
        /// </summary>
        private void ShowPivot(GameObject _p, bool _isShow)
        {
            if (_p)
            {
                _p.SetActive(_isShow);
            }
            else
            {
                Debug.LogError("WndStartScreenDaylyBonus : ShowPivot : _p == null");
            }
        }

        /// <summary>
        /// Example: login 50 and session 20 show all three rows with total 70, and the login row at
        /// its start position. Login 50 and session 0 show only the login row, moved to local zero.
        /// A zero or negative login amount hides its row but still counts in the total.
        /// </summary>
        public void SetCredits(int _loginCredits, int _sessionCredits)
        {
            if(_loginCredits > 0)
            {
                ShowPivot_Login(true);
                SetTextLogin(_loginCredits.ToString());
            }
            else
            {
                ShowPivot_Login(false);
            }

            if (_sessionCredits > 0)
            {               
                ShowPivot_Time(true);
                ShowPivot_Total(true);
                SetTextSession(_sessionCredits.ToString());
                SetTextTotal( (_loginCredits + _sessionCredits ).ToString());


                PivotLoginReposeToCenter(false);


            }
            else
            {          
                ShowPivot_Time(false);
                ShowPivot_Total(false);

                PivotLoginReposeToCenter(true);

            }
        }

        private void SetTextLogin(string _v)
        {
            SetText(m_TextLoginVal_2D, _v);
            SetText(m_TextLoginVal_3D, _v);
        }

        private void SetTextSession(string _v)
        {
            SetText(m_TextSessionVal_2D, _v);
            SetText(m_TextSessionVal_3D, _v);
        }

        private void SetTextTotal(string _v)
        {
            SetText(m_TextTotalVal_2D, _v);
            SetText(m_TextTotalVal_3D, _v);
        }

      

        private void SetText(Text _text, string _val)
        {
            
            if (_text)
            {
                _text.text = _val;
            }
            else
            {
                Debug.LogError("SetText : _text == null");
            }
        }

        /// <summary>
        /// True centers the login row at local zero. False returns it to the position saved in
        /// Awake, so Awake must run before SetCredits.
        /// </summary>
        private void PivotLoginReposeToCenter(bool _isRepose)
        {
            if(_isRepose)
            {
                if (Pivot_Login2D)
                {
                    Pivot_Login2D.transform.localPosition = Vector3.zero;
                }

                if (Pivot_Login3D)
                {
                    Pivot_Login3D.transform.localPosition = Vector3.zero;
                }

            }
            else
            {
                if (Pivot_Login2D)
                {
                    Pivot_Login2D.transform.localPosition = _loginPivotStartPos_2d;
                }

                if (Pivot_Login3D)
                {
                    Pivot_Login3D.transform.localPosition = _loginPivotStartPos_3d;
                }
            }
        }

        /// <summary>
        /// Claims the bonus through DaylyBonus, then closes the popup through the root controller,
        /// passing -1 for both amounts. The close call runs even when DaylyBonus is missing.
        /// </summary>
        public void OnClicedOk()
        {
         
            Debug.Log("WndStartScreenDaylyBonus : OnClicedOk");

            if (DaylyBonus.Instance)
            {
                DaylyBonus.Instance.GetDaylyBonus();
            }
            else
            {
                Debug.LogError("WndStartScreenDaylyBonus : OnClicedOk : DaylyBonus.Instance == null");
            }

            StartScreenRootUiCtrl.Instance.ShowDaylyBonus(false, -1, -1);
        }

        void Start()
        {

        }

        void Awake()
        {

            if(Pivot_Login2D)
            {
                _loginPivotStartPos_2d = Pivot_Login2D.transform.localPosition;
            }

            if (Pivot_Login3D)
            {
                _loginPivotStartPos_3d = Pivot_Login3D.transform.localPosition;
            }   
        }
    }
}
