/*
 * Animates one stat bar. SetNewValue sets a target and shows it as text at once, while every frame
 * Update eases currentValue toward that target and turns it into a fill fraction between minValue
 * and maxValue for the Image. SetMinValue and SetMaxValue only store the bounds, which take effect
 * on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WorkShop
{
    public class OneEngineUpgradeUiSpec : MonoBehaviour
    {
        [Header("Debug values :")]
        public float speedOfChange = 2;
        public float maxValue = 100;
        public float minValue;
        public float newValue;
        public float currentValue;
        public float m_currFill;

        public Image RootFillSprite;

        public Text TextName;
        public Text m_TextValue;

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
        public void SetMaxValue(float val)
        {
            maxValue = val;
        }
        public void SetMinValue(float val)
        {
            minValue = val;
        }
        public void SetNewValue(float val)
        {
            newValue = val;
            if (m_TextValue)
            {
                m_TextValue.text = val.ToString();
            }
        }

        void UpdateValue()
        {
            // Mathf.Lerp clamps t to 0..1: at 60 fps with speed 2, t is about 0.033, so each frame
            // closes roughly 3% of the remaining gap and the target is approached but not exactly
            // reached.
            currentValue = Mathf.Lerp(currentValue, newValue, Time.deltaTime * speedOfChange);
        }

        /// <summary>
        /// The fraction is not clamped: min 0, max 100, cur 25 gives 0.25 and cur 150 gives 1.5,
        /// which Image.fillAmount clamps to 1. Equal bounds are replaced by 0.0001, which makes any
        /// value above minValue fill completely.
        /// </summary>
        float CalculateFill(float cur)
        {
            float distMaxMin = maxValue - minValue;
            if (distMaxMin == 0)
            {
                distMaxMin = 0.0001f;
                Debug.LogError("StartScreenOneSpec : CalculateFill DIVIDED BY ZERO fixed in spcec = " + transform.name);
            }
            float distCurMin = cur - minValue;
            float _fill = distCurMin / distMaxMin;
            m_currFill = _fill;
            return _fill;
        }
        void UpateFill()
        {
            float _fill = CalculateFill(currentValue);
            if (RootFillSprite)
            {
                RootFillSprite.fillAmount = _fill;
            }
        }

        void Awake()
        {
            // Starting at zero makes the bar grow from empty toward the first value set.
            currentValue = 0;
            newValue = 0;
        }

        void Update()
        {
            UpdateValue();
            UpateFill();
        }

    }
}
