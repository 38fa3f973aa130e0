/*
 * Animates one labelled stat bar on the start screen. Callers set a range and a target with
 * SetMinValue, SetMaxValue and SetNewValue. Each frame, Update eases currentValue toward the
 * target and maps it onto the fill of RootFillSprite. UpdateLine can draw a three-point
 * LineRenderer between the given transforms. It hides the line when the middle and end points are
 * farther apart than MaxDistance.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StartScreen
{
    public class StartScreenOneSpec : MonoBehaviour
    {
        [Header("Debug values :")]
        public float speedOfChange = 2f;

        //-----------main specs------
        public float maxValue = 100f;
        public float minValue;
        public float newValue;
        public float currentValue;
        public float m_currFill;

        //------ui--------------------
        public Image RootFillSprite;
        public Text TextName;
        public Text m_TextValue;

        //-----5to15----lines()-----(optional)-----

        public LineRenderer MyLine;

        public Transform LineBegin;
        public Transform LineMiddle;
        public Transform LineEnd;

        public bool LinesEnabled = true;
        public float MaxDistance = 10f;

        /// <summary>
        /// Ensures the one-time disabling of the renderer when lines are off happens only on the
        /// first UpdateLine call.
        /// </summary>
        bool isLineInited; // for setup lines at first time

        //---------------------
        private float lineWidth = 0.2f;

        //-------------------
        void UpdateLine()
        {
            // The first call turns the renderer off if lines are disabled. Later calls return
            // early without touching it.
            if (!isLineInited)
            {
                if (!LinesEnabled)
                {
                    MyLine.enabled = false;
                }

                isLineInited = true;
            }

            if (!LinesEnabled)
            {
                return;
            }

            if (!MyLine)
            {
                Debug.LogError("StartScreenOneSpec : InstanceLine : MyLineComponent == null in name = " + this.transform.name);
                return;
            }

            if (LineBegin)
            {
                MyLine.SetPosition(0, LineBegin.position);
            }
            else
            {
                Debug.LogError("StartScreenOneSpec : UpdateLine : LineBegin == null");
            }

            if (LineMiddle)
            {
                MyLine.SetPosition(1, LineMiddle.position);
            }

            if (LineEnd)
            {
                MyLine.SetPosition(2, LineEnd.position);
            }
            else
            {
                Debug.LogError("StartScreenOneSpec : UpdateLine : LineEnd == null");
            }

            //show or hide based on distance:
            float _midEndDistance = Vector3.Distance(LineMiddle.position, LineEnd.position);
            // The line shows only when the middle and end points are close enough. With
            // MaxDistance 10, a distance of 12 hides it and a distance of 8 shows it.
            if (_midEndDistance > MaxDistance)
            {
                LineRendererShow(false);
            }
            else
            {
                LineRendererShow(true);
            }
        }

        void LineRendererShow(bool isShow)
        {
            MyLine.enabled = isShow;
        }

        //--------------------
        public void SetNameUI(string s)
        {
            if (TextName)
            {
                TextName.text = s;
            }
            else
            {
                Debug.LogError("StartScreenOneSpec : SetNameUI name= " + s);
            }
        }

        //-------------------
        public void SetMaxValue(float val)
        {
            maxValue = val;
        }

        //---------------
        public void SetMinValue(float val)
        {
            minValue = val;
        }

        //---------------------
        public void SetNewValue(float val)
        {
            newValue = val;
            if (m_TextValue)
            {
                // The label shows the target at once, while the bar catches up gradually in
                // Update.
                m_TextValue.text = val.ToString();
            }
        }

        //----------------------
        void UpdateValue()
        {
            // Moves a fixed share of the remaining gap each frame. At speedOfChange 2 and a frame
            // time of about 0.0167 s, each frame covers about 3.3% of the gap, so the value slows
            // as it nears the target.
            currentValue = Mathf.Lerp(currentValue, newValue, Time.deltaTime * speedOfChange);
        }

        //-----------------------
        float CalculateFill(float cur)
        {
            float fDiff = maxValue - minValue;
            // A zero range is replaced by 0.0001 and logged, so the division below stays finite.
            if (fDiff == 0) // DON'T DIVIDE BY ZERO!!!
            {
                fDiff = 0.0001f;
                Debug.LogError("StartScreenOneSpec : CalculateFill DIVIDED BY ZERO fixed in spcec = " + this.transform.name);
            }


            // Maps the value onto the range. With min 0, max 100 and a value of 50, the fill is
            // 0.5. Values outside the range give fills below 0 or above 1, which this method does
            // not clamp.
            float fillAmount = (cur - minValue) / fDiff;
            m_currFill = fillAmount;
            return fillAmount;
        }

        //-----------------------
        void UpateFill()
        {
            float _fill = CalculateFill(currentValue);
            if (RootFillSprite)
            {
                RootFillSprite.fillAmount = _fill;
            }
        }

        //---------------
        void Update()
        {
            UpdateValue();
            UpateFill();
        }
    }

}
//-----------------------------------------------
