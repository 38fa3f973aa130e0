/*
 * Measures how long a car spends off the road. A coroutine raycasts straight down every half
 * second and switches a timer that Update advances: off the road the timer runs, and on the road
 * it pauses and clears the short stretch. For the player car, each off-road check also updates the
 * gameplay window and notifies PerfectDriveCounter, and the running total is pushed to
 * RaceDetailsData every second; AI cars only keep their timers. In multiplayer the component
 * disables itself on cars this client does not own, and the EndRace event stops all of its
 * coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GamePlay
{
    public class OffroadBrackes : MonoBehaviour
    {
        /// <summary>
        /// Serves as the raycast layer mask, and the same name, through OnRoadTag, is the tag that
        /// separates road from other objects on that layer.
        /// </summary>
        private string Roadlayer = "Road";
        private bool isAiCar;
        string OnRoadTag = "Road";

        [Header("Debug values, not edit it!")]
        public bool RigidBodyOK;
        public bool IsNowOnRoad;
        public bool UpdateLoopStarted;
        public float CurrentOffroadTime;        //общее время и для сервера тоже
        public float OffroadTimeShort;          //время вне дороги, сбрасывается при возврате на дорогу (это для текста на экране)

        /// <summary>
        /// Seconds between ground checks; this value is also added to the short time shown in the
        /// UI.
        /// </summary>
        float refreshRate = 0.5f;
        float dragBrakedValue = 0.5f;
        Vector3 RayDirection = Vector3.down;
        float rayDistance = 10.0f;
        /// <summary>
        /// The ray starts one unit above the car's pivot and reaches ten units down, so it ends
        /// nine units below the pivot.
        /// </summary>
        Vector3 rayOffset = new Vector3(0, 1, 0);

        public float CurrentRefreshInterval = -1.0f;
        public float LastTimeUpdated = -1.0f;
        Rigidbody rb;

        /// <summary>
        /// Starts paused, so nothing is counted until the first check finds the car off the road.
        /// </summary>
        bool isTimerPaused = true;

        float oldDragTmp;
        PerfectDriveCounter perfectDriveComponent;

        void CheckCarForAI()
        {
            if (transform.GetComponent<RCC_AICarController>())
            {
                isAiCar = true;
            }
        }

        /// <summary>
        /// Called from Update; both totals grow by frame time only while the timer is resumed.
        /// </summary>
        void UpdateTimer()
        {
            if (!isTimerPaused)
            {
                CurrentOffroadTime += Time.deltaTime;
                OffroadTimeShort += Time.deltaTime;
            }
        }

        void TimerResume()
        {
            isTimerPaused = false;
        }

        void TimerPause()
        {
            isTimerPaused = true;
            OffroadTimeShort = 0;
        }

        /// <summary>
        /// The wait comes before each check, so the car is first classified half a second after
        /// Start.
        /// </summary>
        IEnumerator UpdateLoop()
        {
            UpdateLoopStarted = true;
            CurrentRefreshInterval = refreshRate;
            while (true)
            {
                yield return new WaitForSeconds(refreshRate);

                // LastTimeUpdated is stamped for player cars only.
                if (isAiCar == false)
                {
                    LastTimeUpdated = Time.time;
                }
                
                CheckRaceGround();
            }
        }

        /// <summary>
        /// A hit on the Road layer with the Road tag counts as on road, and a hit with any other
        /// tag as off road. With no hit in range, SetCarRoad is not called, so the previous state
        /// and timer carry on.
        /// </summary>
        void CheckRaceGround()
        {
            RaycastHit hit;
            if (Physics.Raycast(transform.position + rayOffset, RayDirection, out hit, rayDistance, LayerMask.GetMask(Roadlayer)))
            {
                if (hit.transform.tag == OnRoadTag)
                {
                    SetCarRoad(true);
                }
                else
                {
                    SetCarRoad(false);
                }
            }
        }

        /// <summary>
        /// Without a Rigidbody, IsNowOnRoad still changes, but the timer is never resumed or
        /// paused.
        /// </summary>
        void SetCarRoad(bool onRoad)
        {
            IsNowOnRoad = onRoad;
            if (!rb)
            {
                Debug.LogError("OffroadBrackes : SetCarRoad : rb == null . On car = " + transform.name);
                return;
            }

            if (isAiCar)
            {
                if (onRoad)
                {
                    TimerPause();
                }

                if (!onRoad)
                {
                    TimerResume();
                }
            }

            // Player cars refresh the UI and notify PerfectDriveCounter on every off-road check,
            // not only on leaving the road.
            if (!isAiCar)
            {
                if (onRoad)
                {
                    TimerPause();
                }

                if (!onRoad)
                {
                    TimerResume();

                    // Example: on the first off-road check OffroadTimeShort is still 0, so the UI
                    // shows 0.5; half a second later about 0.5 has accrued and it shows about 1.0.
                    SendToGamePlayUI(OffroadTimeShort);
                    SendToPerfectDriveComponent();
                }
            }
        }

        /// <summary>
        /// isAiCar is set in Start before this coroutine starts, so for AI cars the loop ends at
        /// once; for the player car the total is sent each second until EndRace stops it.
        /// </summary>
        IEnumerator LoopSendValuesToManager()
        {
            while (!isAiCar)
            {
                yield return new WaitForSeconds(1f);
                SendToRaceData(CurrentOffroadTime);
            }
        }

        void SendToGamePlayUI(float t_short)
        {
            if (GamePlay.WndGamePlay2.Instance)
            {
                GamePlay.WndGamePlay2.Instance.SetOffroadTime(t_short + refreshRate);
            }
            else
            {
                Debug.LogError("OnAirCounter : SendToGamePlayUI : WndGamePlay.Instance == false");
            }
        }

        void SendToRaceData(float v)
        {
            if (RaceDetailsData.Instance)
            {
                RaceDetailsData.Instance.SetOffroadTime(v);
            }
            else
            {
                Debug.LogError("OffroadBrackes : SendValue : RaceDetailsData.Instance == null");
            }
        }

        /// <summary>
        /// The two-second wait also means FindRigidBody, which runs after this coroutine is
        /// started, has assigned rb by then.
        /// </summary>
        IEnumerator SaveOldDragDelayed()
        {
            yield return new WaitForSeconds(2);
            if (rb)
            {
                oldDragTmp = rb.drag;
            }
        }

        void ResetDrag()
        {
            if (rb)
            {
                rb.drag = oldDragTmp;
            }
        }

        void SetDragBraked()
        {
            if (rb)
            {
                rb.drag = dragBrakedValue;
            }
        }

        void FindRigidBody()
        {
            rb = transform.GetComponent<Rigidbody>();
            if (!rb)
            {
                Debug.LogError("OffroadBrackes : FindRigidBody : rb == null. Cant finf rigidbody in transform name = " + transform.name);
                RigidBodyOK = false;
            }
            else
            {
                RigidBodyOK = true;
            }
        }

        void ShowDebugRays()
        {

            Debug.DrawRay(transform.position + rayOffset, RayDirection * rayDistance, Color.green);
        }

        /// <summary>
        /// Only the player car uses PerfectDriveCounter, so AI cars skip the lookup and log no
        /// error.
        /// </summary>
        void FindPerfectDriveComponent()
        {
            if (isAiCar)
            {
                return;
            }

            perfectDriveComponent = transform.GetComponent<PerfectDriveCounter>();
            if(perfectDriveComponent == null)
            {
                Debug.LogError("OffroadBrackes : FindPerfectDriveComponent : perfectDriveComponent == null");
            }

        }

        void SendToPerfectDriveComponent()
        {
            if (isAiCar)
            {
                return;
            }

            if (perfectDriveComponent)
            {
                perfectDriveComponent.OnCarOffroad();
            }
            else
            {
                Debug.LogError("OffroadBrackes : SendToPerfectDriveComponent : perfectDriveComponent == null");
            }

        }

        void Awake()
        {

            // Precondition: in multiplayer, every car carrying this component has a PhotonView. On
            // a remote car it is disabled here, and Unity then skips Start and Update, so no
            // checks, timers or event subscription happen for it.
            if (GlobalMultiplayerValues.IsMultiplayer == true)
            {
                PhotonView tmpTransformView = transform.GetComponent<PhotonView>();
                if (tmpTransformView.isMine == false)
                {
                    this.enabled = false;
                }
            }
        }

        // Start is called before the first frame update
        void Start()
        {

            // Must run before the coroutines and FindPerfectDriveComponent below, which all read
            // isAiCar.
            CheckCarForAI();

            StartCoroutine(SaveOldDragDelayed());

            FindRigidBody();

            StartCoroutine(UpdateLoop());

            StartCoroutine(LoopSendValuesToManager());

            FindPerfectDriveComponent();

            RCEventHandler.EndRace += OnEndRace;
        }


        // Update is called once per frame
        void Update()
        {
            UpdateTimer();
        }

        /// <summary>
        /// Unsubscribes, ends the ground checks and the sending loop, and disables the component so
        /// Update stops advancing the timers.
        /// </summary>
        void OnEndRace()
        {
            RCEventHandler.EndRace -= OnEndRace;
            StopAllCoroutines();
            this.enabled = false;
        }

        /// <summary>
        /// Covers a car destroyed before the race ends; removing a handler that is not subscribed
        /// has no effect.
        /// </summary>
        void OnDestroy()
        {
            RCEventHandler.EndRace -= OnEndRace;
        }
    }
}
