/*
 * Turns touch swipes into clicks on four inspector-assigned buttons. Each frame UpdateSwipes
 * records the touch position at Began and at Ended. It can require both points to lie inside
 * SwipeAreaRect, then tests each axis against a distance threshold set as a share of the screen,
 * keeping only the longer axis when both pass. The direction handler invokes its button's
 * listeners unless that direction is latched. Latching starts a timed coroutine that clears all
 * four latches together and shows the debug label for that time. Start moves the component's child
 * objects aside.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SimpleSwipes
{

    public class SimpleSwipes : MonoBehaviour
    {



        [Header("Swipes")]
        public bool IsShowDebugSwipes;
        /// <summary>
        /// Shows the name of the last detected direction and is shown or hidden by
        /// ShowDebugSwipeObj; every use checks it for null first.
        /// </summary>
        public UnityEngine.UI.Text DebugSwipeUpObj;
        public bool OnlyAllowSwipeInArea;
        public RectTransform SwipeAreaRect;
        public bool HorizontalEnabled = true;
        public bool VerticalEnabled = true;

        [Header("Dummy Buttons")]
        public UnityEngine.UI.Button DummyButtonUp;
        public UnityEngine.UI.Button DummyButtonDown;
        public UnityEngine.UI.Button DummyButtonLeft;
        public UnityEngine.UI.Button DummyButtonRight;

        /// <summary>
        /// Shared by every finger: a Began on any touch overwrites it, so an Ended is measured from
        /// the latest Began of any finger.
        /// </summary>
        private UnityEngine.Vector2 startTouchVector;
        private UnityEngine.Vector2 endTouchVector;

        /// <summary>
        /// Seconds SwipeRezet waits before clearing the direction latches.
        /// </summary>
        private float swipeResetTime = 0.5f;
        /// <summary>
        /// Written by CheckVertAllow and CheckHorAllow so UpdateSwipes can compare both axes after
        /// the two checks have run.
        /// </summary>
        private float lastVertDistance;
        private float lastHorDistance;
        /// <summary>
        /// Percent of the screen dimension a swipe must cover; 30 means 30 percent.
        /// </summary>
        private float horizontalMaxSwipePercents = 30;
        private float vertMaxSwipePercents = 30;
        // this is to prevent multiple usages
        private bool isSwiped_UP;
        private bool isSwiped_DOWN;
        private bool isSwiped_RIGHT;
        private bool isSwiped_LEFT;



        /// <summary>
        /// Calls the onClick listeners directly, whatever the button's interactable state; a
        /// missing button only logs an error. The other three senders work the same way.
        /// </summary>
        void SendToButtonRight()
        {
            if (DummyButtonRight)
            {
                DummyButtonRight.onClick.Invoke();
            }
            else
            {
                Debug.LogError("SimpleSwipes : SendToButtonRight : DummyButtonRight == null, set in inspector Dummy button public field");
            }
        }

        void SendToButtonLeft()
        {
            if (DummyButtonLeft)
            {
                DummyButtonLeft.onClick.Invoke();
            }
            else
            {
                Debug.LogError("SimpleSwipes : SendToButtonLeft : DummyButtonLeft == null, set in inspector Dummy button public field");
            }
        }

        void SendToButtonUp()
        {
            if (DummyButtonUp)
            {
                DummyButtonUp.onClick.Invoke();
            }
            else
            {
                Debug.LogError("SimpleSwipes : SendToButtonUp : DummyButtonUp == null, set in inspector Dummy button public field");
            }
        }

        void SendToButtonDown()
        {
            if (DummyButtonDown)
            {
                DummyButtonDown.onClick.Invoke();
            }
            else
            {
                Debug.LogError("SimpleSwipes : SendToButtonDown : DummyButtonDown == null, set in inspector Dummy button public field");
            }
        }



        /// <summary>
        /// Despite its name, maxDist is a minimum: the vertical travel must reach it. The travel is
        /// stored in lastVertDistance unless vertical swipes are disabled; then the old value
        /// stays.
        /// </summary>
        bool CheckVertAllow(Vector2 startPos, Vector2 endPos)
        {
            if (!VerticalEnabled) return false;

            // The share is read from horizontalMaxSwipePercents; with 30 and a height of 1920 this
            // gives 1920 / 100 * 30 = 576, so a 600-pixel drag passes and a 500-pixel one does
            // not.
            float maxDist = Screen.height / 100f * horizontalMaxSwipePercents;
            bool isAllow = false;
            float dist = Mathf.Abs(startPos.y - endPos.y);
            lastVertDistance = dist;
            if (dist >= maxDist) isAllow = true; else isAllow = false;
            return isAllow;
        }
        bool CheckHorAllow(Vector2 startPos, Vector2 endPos)
        {
            if (!HorizontalEnabled) return false;

            // Example: a width of 1080 gives 1080 / 100 * 30 = 324 pixels of horizontal travel
            // needed.
            float maxDist = Screen.width / 100f * horizontalMaxSwipePercents;
            bool isAllow = false;
            float dist = Mathf.Abs(startPos.x - endPos.x);
            lastHorDistance = dist;
            if (dist >= maxDist) isAllow = true; else isAllow = false;
            return isAllow;
        }
        bool CheckSwipeArea(Vector2 startPos, Vector2 endPos)
        {
            bool isAllow = false;

            // Without an assigned rect the check logs an error but lets the swipe through rather
            // than blocking it.
            if (!SwipeAreaRect)
            {
                isAllow = true;
                Debug.LogError("WndGamePlay : CheckSwipeArea : SwipeAreaRect == null , but check need. disable check or set area in inspector");
                return isAllow;
            }

            bool isInStartPos = false;
            if (RectTransformUtility.RectangleContainsScreenPoint(SwipeAreaRect, startPos)) isInStartPos = true; else isInStartPos = false;

            bool isInEndPos = false;
            if (RectTransformUtility.RectangleContainsScreenPoint(SwipeAreaRect, endPos)) isInEndPos = true; else isInEndPos = false;

            // Both endpoints must be inside; a swipe that starts inside and ends outside is
            // rejected.
            if (isInEndPos && isInStartPos)
                isAllow = true;
            else
                isAllow = false;

            return isAllow;
        }



        void UpdateSwipes()
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);

                // Only the Began and Ended phases are used, so only the two endpoints decide the
                // swipe, not the path; a Canceled touch produces no swipe.
                if (touch.phase == TouchPhase.Began)
                {
                    startTouchVector = touch.position;
                }
                else if (touch.phase == TouchPhase.Ended)
                {
                    endTouchVector = touch.position;



                    bool isInArea = true;
                    if (OnlyAllowSwipeInArea) isInArea = CheckSwipeArea(startTouchVector, endTouchVector);

                    // This return leaves UpdateSwipes entirely, so touches after this one are not
                    // processed this frame.
                    if (!isInArea) return; // send to control only swipes in game play area

                    bool isVertAllow = CheckVertAllow(startTouchVector, endTouchVector);
                    bool isHorAllow = CheckHorAllow(startTouchVector, endTouchVector);

                    // Both distances were just recomputed here. The longer travel wins and a tie
                    // goes to vertical: horizontal 700 against vertical 600 keeps only horizontal.
                    if (isVertAllow && isHorAllow)
                    {
                        if (lastHorDistance > lastVertDistance)
                        {
                            isVertAllow = false;
                        }
                        else
                        {
                            isHorAllow = false;
                        }
                    }

                    // Unity's screen y grows upward, so a larger end y means an upward swipe; at
                    // most one of the two branches can run.
                    if (isVertAllow)
                    {
                        // top swipe
                        if (endTouchVector.y > startTouchVector.y)
                        {
                            OnSwipeUp();
                        }

                        // down swipe
                        if (endTouchVector.y < startTouchVector.y)
                        {
                            OnSwipeDown();
                        }
                    }

                    if (isHorAllow)
                    {
                        // right swipe
                        if (endTouchVector.x > startTouchVector.x)
                        {
                            OnSwipeRight();
                        }

                        // left swipe
                        if (endTouchVector.x < startTouchVector.x)
                        {
                            OnSwipeLeft();
                        }
                    }

                }

            }


        }



        /// <summary>
        /// Because each run clears every latch, a reset started by an earlier swipe frees a later
        /// direction early: with Up at 0 s and Down at 0.3 s, both are available again at 0.5 s.
        /// </summary>
        IEnumerator SwipeRezet()
        {
            ShowDebugSwipeObj(true);

            yield return new WaitForSeconds(swipeResetTime);
            isSwiped_UP = false;
            isSwiped_DOWN = false;
            isSwiped_LEFT = false;
            isSwiped_RIGHT = false;

            ShowDebugSwipeObj(false);
        }



        /// <summary>
        /// With IsShowDebugSwipes off the label is always hidden whatever isShow is; a missing
        /// label only logs a message.
        /// </summary>
        void ShowDebugSwipeObj(bool isShow)
        {

            if (IsShowDebugSwipes)
            {
                if (DebugSwipeUpObj)
                {
                    DebugSwipeUpObj.gameObject.SetActive(isShow);
                }
                else
                {
                    Debug.Log("WndGamePlay : ShowDebugSwipeObj : DebugSwipeObj == null");
                }
            }
            else
            {
                if (DebugSwipeUpObj)
                {
                    DebugSwipeUpObj.gameObject.SetActive(false);
                }
                else
                {
                    Debug.Log("WndGamePlay : ShowDebugSwipeObj : DebugSwipeObj == null");
                }
            }
            

        }



        /// <summary>
        /// The label text updates even when the latch blocks the swipe. Setting the latch here
        /// drops repeated Up swipes until a reset runs. The other three handlers follow the same
        /// pattern.
        /// </summary>
        void OnSwipeUp()
        {
            if (DebugSwipeUpObj) DebugSwipeUpObj.text = "OnSwipeUp";
            if (isSwiped_UP) return;
            StartCoroutine(SwipeRezet());
            isSwiped_UP = true;

            SendToButtonUp();

        }


        void OnSwipeDown()
        {
            if (DebugSwipeUpObj) DebugSwipeUpObj.text = "OnSwipeDown";
            if (isSwiped_DOWN) return;
            StartCoroutine(SwipeRezet());
            isSwiped_DOWN = true;

            SendToButtonDown();

        }


        void OnSwipeRight()
        {
            if (DebugSwipeUpObj) DebugSwipeUpObj.text = "OnSwipeRight";
            if (isSwiped_RIGHT) return;
            StartCoroutine(SwipeRezet());
            isSwiped_RIGHT = true;

            SendToButtonRight();

        }


        void OnSwipeLeft()
        {
            if (DebugSwipeUpObj) DebugSwipeUpObj.text = "OnSwipeLeft";
            if (isSwiped_LEFT) return;
            StartCoroutine(SwipeRezet());
            isSwiped_LEFT = true;

            SendToButtonLeft();

        }


        /// <summary>
        /// Shifts each direct child 2000 world units to the left instead of deactivating it, so the
        /// children stay active; deeper descendants move with their parents.
        /// </summary>
        void HideDebugChilds()
        {
            foreach (Transform child in transform)
            {
                child.transform.position += Vector3.left * 2000;
            }
        }



        #region : Unity Events : //////////////////////////////////////////////////////////////////////


        void Start()
        {
            HideDebugChilds();
        }

        /// <summary>
        /// Polls touches every frame; with no touches the loop body never runs.
        /// </summary>
        void Update()
        {
            UpdateSwipes();
        }


        #endregion : Unity Events : ///////////////////////////////////////////////////////////////////





    }
}
