/*
 * Drives one popup row from spawn to removal. SetType shows the icon pivot for one kind of bonus,
 * and SetValue supplies a target number. Each frame, Update eases the displayed number toward that
 * target, grows the row's layout height from zero, and runs two timers measured from the last
 * SetValue. After one second with no new value, the row reports itself once to WndGamePlay2 and
 * freezes its text. Four seconds after that last value it starts KillMeCo, which fires the ToRight
 * trigger, fades every child graphic, collapses the height and deactivates the object. The flags
 * isDropped, isIgnoreSetUIvalue and isDeleteItem only ever change from false to true, so each
 * stage runs once per instance.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GamePlay;
using UnityEngine;
using UnityEngine.UI;

namespace GamePlay
{
    public class OnePopupItem : MonoBehaviour
    {
        /// <summary>
        /// Start turns this animator off, and only EnableScaleAnimation turns it back on.
        /// </summary>
        public Animator ScaleWhenHideComponent;

        [Header("On Air")]
        public GameObject TypePivotOnAir;
        public Text AirValue;

        [Header("Off Road")]
        public GameObject TypePivotOffRoad;
        public Text OffroadValue;

        [Header("Drift")]
        public GameObject TypePivotDrift;
        public Text DriftValue;

        [Header("Oponent Contact")]
        public GameObject TypePivotOponentContact;

        [Header("Perfect Drive")]
        public GameObject TypePivotPerfectDrive;

        [Header("KnockOut")]
        public GameObject TypePivotKnockOut;

        [Header("Animator")]
        public Animator LeftRightController;

        /// <summary>
        /// Set through SetType. UpdateUI writes text only for DRIFT, OFF_ROAD and ON_AIR; the other
        /// kinds show just their pivot.
        /// </summary>
        private PopupItemType CurrentType;

        private LayoutElement MyLayout;

        /// <summary>
        /// The eased height written to the LayoutElement each frame. It starts at 0 to match the
        /// preferredHeight that Start clears, so the row grows in.
        /// </summary>
        private float myHeight;
        /// <summary>
        /// The 20 here is replaced in Start by the layout's designed height, and KillMeCo sets it
        /// to 0 to collapse the row.
        /// </summary>
        private float toHeight = 20;
        private float heightSpeed = 3.0f;

        /// <summary>
        /// The designed preferredHeight, captured in Start before it is zeroed.
        /// </summary>
        private float startedHeight;

        private float lerpSpeed = 2.0f;

        /// <summary>
        /// lerpedValue is the number on screen, and newValue is the latest target from SetValue.
        /// </summary>
        private float lerpedValue;
        private float newValue;

        /// <summary>
        /// Set once the row drops; from then on SetUITextValue leaves the text as it is.
        /// </summary>
        private bool isIgnoreSetUIvalue;
        /// <summary>
        /// Time.time of the last SetValue, or of Start. Both the drop timer and the hide timer
        /// measure from here.
        /// </summary>
        private float lastTouchedTime;

        private bool isDropped;
        private float timeDrop;

        /// <summary>
        /// Seconds after lastTouchedTime before a dropped row is deleted. With the one-second drop
        /// delay, the row sits frozen for about three seconds before removal starts.
        /// </summary>
        private float timeToHide = 4.0f;

        /// <summary>
        /// Seconds without a new value before the row drops itself.
        /// </summary>
        private float delayToDropLinc = 1.0f;

        private bool isEnableFadeOut = true;

        private bool isDeleteItem;

        /// <summary>
        /// A duration in seconds passed to CrossFadeAlpha, not a rate.
        /// </summary>
        private float fadeSpeed = 0.5f;

        private float toRightanimSpeed = 2.0f;

        private bool isAllowAnimationHideToRight;

        /// <summary>
        /// Set only when Start finds a LayoutElement, so UpdateHeight never uses a null MyLayout.
        /// </summary>
        private bool isCanAnimateHeight;

        /// <summary>
        /// Also refreshes lastTouchedTime, so the row does not drop while values keep arriving.
        /// Calls made after the drop still push deletion back, but they no longer change the text.
        /// </summary>
        public void SetValue(float val)
        {
            newValue = val;

            SaveLastChangedTime();
        }

        private void LerpSmoothValue()
        {
            // Exponential easing: each frame closes Time.deltaTime * 2 of the gap. At 60 fps that
            // is about 3.3%, so going from 0 toward 10 the first frame shows about 0.33.
            lerpedValue = Mathf.Lerp(lerpedValue, newValue, Time.deltaTime * lerpSpeed);
        }

        public void UpdateUI()
        {
            // The eased value is rounded to tenths, and a rounded zero is shown as 0.1. For
            // example, 0.04 rounds to 0 and is displayed as "0.1".
            float roundedValue = RoundValue(lerpedValue);

            if (roundedValue == 0)
            {
                roundedValue = 0.1f;
            }

            // ToString uses the current culture, so the decimal separator follows the device
            // locale.
            string strValue = roundedValue.ToString();

            switch (CurrentType)
            {
                // Types that have no text field are not listed here and fall through without
                // writing anything.
                case PopupItemType.NOT_SELECTED:
                    Debug.LogError("OnePopupItem : SetValue : Item type not selected !!!");

                    break;

                case PopupItemType.DRIFT:

                    SetUITextValue(DriftValue, strValue);

                    break;

                case PopupItemType.OFF_ROAD:

                    SetUITextValue(OffroadValue, strValue);

                    break;

                case PopupItemType.ON_AIR:

                    SetUITextValue(AirValue, strValue);

                    break;
            }
        }

        private float RoundValue(float v)
        {
            // Rounds to tenths, e.g. 3.46 becomes 34.6, then 35, then 3.5.
            float newValue = Mathf.Round(v * 10f) / 10f;

            return newValue;
        }

        private void SetUITextValue(Text t, string v)
        {
            // After the drop, the text keeps the last value it showed.
            if (isIgnoreSetUIvalue)
            {
                // ignoring set value
                return;
            }

            if (t)
            {
                t.text = v;
            }
            else
            {
                Debug.LogError("OnePopupItem : SetTextValue : valueToChange == null  itemName = " + transform.name);
            }
        }

        /// <summary>
        /// Called every frame. DropMeFromWndGamePlay returns early after its first run, so the
        /// window is notified only once.
        /// </summary>
        private void UpateDropTimer()
        {
            if (IsCanDropLink())
            {
                // drop link from list

                DropMeFromWndGamePlay();
            }
        }

        private void UpateHideItemTimer()
        {
            if (isDropped)
            {
                // Deletion is timed from lastTouchedTime, not timeDrop. DeleteItem's own guard
                // makes the repeated calls on later frames do nothing.
                if ((lastTouchedTime + timeToHide) < Time.time)
                {
                    DeleteItem();
                }
            }
        }

        private void SaveLastChangedTime()
        {
            lastTouchedTime = Time.time;
        }

        /// <summary>
        /// Returns true once more than delayToDropLinc seconds have passed since the last SetValue.
        /// For example, a last value at 10.0 s gives true from just after 11.0 s.
        /// </summary>
        private bool IsCanDropLink()
        {
            bool isCan = false;

            float timediff = 0;

            timediff = Time.time - lastTouchedTime;

            if (timediff > delayToDropLinc)
            {
                isCan = true;
            }
            else
            {
                isCan = false;
            }

            return isCan;
        }

        private void DropMeFromWndGamePlay()
        {
            if (isDropped)
            {
                return;
            }

            // The window is notified before the text is frozen. The isDropped guard above stops
            // this from running a second time.
            WndGamePlay2.Instance.OnDroppenLinkItem(this);

            timeDrop = Time.time;

            isIgnoreSetUIvalue = true;

            SetMeDropped();
        }

        private void SetMeDropped()
        {
            isDropped = true;
        }

        /// <summary>
        /// Every branch hides all pivots first, so only the chosen one stays active. NOT_SELECTED
        /// leaves them all hidden and logs an error, and unassigned pivots are skipped silently.
        /// </summary>
        public void SetType(PopupItemType itemType)
        {
            CurrentType = itemType;

            switch (itemType)
            {
                case PopupItemType.NOT_SELECTED:

                    Debug.LogError("OnePopupItem : SetType : Item type not selected !!!");

                    HideAllTypes();

                    break;

                case PopupItemType.DRIFT:

                    HideAllTypes();

                    if (TypePivotDrift)
                    {
                        TypePivotDrift.SetActive(true);
                    }

                    break;

                case PopupItemType.OFF_ROAD:

                    HideAllTypes();

                    if (TypePivotOffRoad)
                    {
                        TypePivotOffRoad.SetActive(true);
                    }

                    break;

                case PopupItemType.ON_AIR:

                    HideAllTypes();

                    if (TypePivotOnAir)
                    {
                        TypePivotOnAir.SetActive(true);
                    }

                    break;

                case PopupItemType.OPONENT_CONTACT:

                    HideAllTypes();

                    if (TypePivotOponentContact)
                    {
                        TypePivotOponentContact.SetActive(true);
                    }

                    break;

                case PopupItemType.PERFECT_DRIVE:

                    HideAllTypes();

                    if (TypePivotPerfectDrive)
                    {
                        TypePivotPerfectDrive.SetActive(true);
                    }

                    break;

                case PopupItemType.KNOCKOUT:

                    HideAllTypes();

                    if (TypePivotKnockOut)
                    {
                        TypePivotKnockOut.SetActive(true);
                    }

                    break;
            }
        }

        private void HideAllTypes()
        {
            if (TypePivotOnAir)
            {
                TypePivotOnAir.SetActive(false);
            }

            if (TypePivotOffRoad)
            {
                TypePivotOffRoad.SetActive(false);
            }

            if (TypePivotDrift)
            {
                TypePivotDrift.SetActive(false);
            }

            if (TypePivotOponentContact)
            {
                TypePivotOponentContact.SetActive(false);
            }

            if (TypePivotPerfectDrive)
            {
                TypePivotPerfectDrive.SetActive(false);
            }

            if (TypePivotKnockOut)
            {
                TypePivotKnockOut.SetActive(false);
            }
        }

        /// <summary>
        /// isDeleteItem stops a second coroutine from starting. At the end the object is only
        /// deactivated, not destroyed.
        /// </summary>
        public void DeleteItem()
        {
            if (isDeleteItem)
            {
                return;
            }

            Debug.Log("SEND TO MANAGER REMOVE FROM LIST GRID ");

            StartCoroutine(KillMeCo());

            isDeleteItem = true;
        }

        /// <summary>
        /// After DeleteItem the sequence is: wait 1 s, fire ToRight, wait 0.5 s, fade and collapse
        /// the height, wait 1 s, deactivate, about 2.5 s in all. WaitForSeconds follows
        /// Time.timeScale.
        /// </summary>
        IEnumerator KillMeCo()
        {
            yield return new WaitForSeconds(1.0f);

            EnableToRightHideAnimation();

            yield return new WaitForSeconds(0.5f);

            CrossFadeAll(isEnableFadeOut);

            // The 0.5 s fade and the height easing toward 0 run together during the final second.
            toHeight = 0;

            yield return new WaitForSeconds(1.0f);

            gameObject.SetActive(false);   
        }

        /// <summary>
        /// Turns on the scale animator and aims the height at twice the designed height.
        /// </summary>
        private void EnableScaleAnimation()
        {
            if (ScaleWhenHideComponent)
            {
                ScaleWhenHideComponent.enabled = true;
            }

            toHeight = startedHeight * 2;
        }

        private void DisableScaleAnimation()
        {
            if (ScaleWhenHideComponent)
            {
                ScaleWhenHideComponent.enabled = false;
            }
        }

        private void CrossFadeAll(bool isNeed)
        {
            if (!isNeed)
            {
                return;
            }

            // Children are collected at call time. Every CanvasRenderer is reset to alpha 1 first
            // so each fade starts fully visible.
            Image[] imagesc = transform.GetComponentsInChildren<Image>();
            Text[] textc = transform.GetComponentsInChildren<Text>();

            CanvasRenderer[] canvasRendererList = transform.GetComponentsInChildren<CanvasRenderer>();

            for (int i = 0; i < canvasRendererList.Length; i++)
            {
                canvasRendererList[i].SetAlpha(1);
            }

            for (int i = 0; i < imagesc.Length; i++)
            {
                // ignoreTimeScale false ties the fade to Time.timeScale.
                imagesc[i].CrossFadeAlpha(0, fadeSpeed, false);
            }

            for (int i = 0; i < textc.Length; i++)
            {
                textc[i].CrossFadeAlpha(0, fadeSpeed, false);
            }
        }

        private void EnableToRightHideAnimation()
        {
            if (LeftRightController)
            {
                LeftRightController.SetTrigger("ToRight");
            }
            else
            {
                Debug.LogError("OnePopupItem : LeftRightController == null");
            }
        }

        /// <summary>
        /// While the flag is set, moves the row toRightanimSpeed units along world X on each frame.
        /// </summary>
        private void UpdateHideToRightAnimation()
        {
            if (isAllowAnimationHideToRight)
            {
                transform.position = transform.position + Vector3.right * toRightanimSpeed;
            }
        }

        private void UpdateHeight()
        {
            if (!isCanAnimateHeight)
            {
                return;
            }

            // The same easing as the value, at rate 3. At 60 fps each frame closes 5% of the gap,
            // so going from 0 toward 40 the first frame gives 2.
            myHeight = Mathf.Lerp(myHeight, toHeight, Time.deltaTime * heightSpeed);

            MyLayout.preferredHeight = myHeight;
        }

        /// <summary>
        /// Uses the designed preferredHeight as both the target and the start reference, then
        /// zeroes it so the row grows in. Without a LayoutElement, height animation stays off.
        /// </summary>
        private void FindLayoutComponent()
        {
            MyLayout = transform.GetComponent<LayoutElement>();

            if (!MyLayout)
            {
                Debug.LogError("OnePopupItem : FindLayoutComponent : MyLayout == null");

                return;
            }

            toHeight = MyLayout.preferredHeight;

            startedHeight = MyLayout.preferredHeight;

            MyLayout.preferredHeight = 0;

            isCanAnimateHeight = true;
        }

        void Start()
        {
            DisableScaleAnimation();

            transform.localScale = Vector3.one;

            FindLayoutComponent();

            // Starts the drop timer at spawn, so a row that never gets SetValue still drops after
            // one second.
            SaveLastChangedTime();
        }

        // Update is called once per frame
        void Update()
        {
            // The drop check runs before UpdateUI, so on the frame the row drops its text is
            // already frozen.
            UpateDropTimer();

            UpateHideItemTimer();

            UpdateHeight();

            LerpSmoothValue();

            UpdateUI();

            UpdateHideToRightAnimation();
        }
    }
}
