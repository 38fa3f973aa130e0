/*
 * Measures how long a car is airborne. After a three-second delay, a coroutine checks every 0.1 s
 * whether all of the car's wheel colliders are off the ground and how far a downward ray hits the
 * Road layer; any collision with that layer counts as a landing at once. A jump starts counting
 * only after the car has been off the ground for more than half a second. While the car is
 * airborne, Update advances the timers, and each check sends the short jump time to the gameplay
 * window and the total to RaceDetailsData. Landing pauses the timer and clears the short time;
 * remote cars in multiplayer disable the component, and EndRace stops it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GamePlay
{
    public class OnAirCounter : MonoBehaviour
    {
        string Roadlayer = "Road";          //название слоя земли где бег машин (включая все любые обьекты)

        [Header("Auto scanned Wheels:")]
        public List<WheelCollider> WheelsList;


        [Header("Debug not touch it!:")]
        public bool isLoopStarted;
        public bool isOnAir;
        public float OnAirAllTime;
        public float OnAirShortTime;             //короткое время в воздухе
        /// <summary>
        /// Time of the last check that found every wheel ungrounded; IsAllowToAir compares it with
        /// lastOnGroundTime.
        /// </summary>
        public float lastOnAirTime;              //последнее время на воздухе
        public float lastOnGroundTime;           //последнее время когда коснулись земли;

        float startDelayTime = 3.0f;
        float refreshRate = 0.1f;
        float ignoreTimeToNextJump = 1.0f;
        bool isTimerPaused = true;

        /// <summary>
        /// With a zero offset, the ray starts at the car's pivot and reaches 100 units down.
        /// </summary>
        Vector3 rayOffset = new Vector3(0, 0, 0);
        Vector3 RayDirection = Vector3.down;
        float rayDistance = 100.0f;


        IEnumerator UpdateLoop()
        {
            yield return new WaitForSeconds(startDelayTime);
            isLoopStarted = true;

            while (true)
            {
                yield return new WaitForSeconds(refreshRate);

                RefreshOneTick();
            }
        }

        /// <summary>
        /// Inside this method isOnAirNow is true when the car is on the ground, and SetOnAir
        /// receives its negation.
        /// </summary>
        void RefreshOneTick()
        {
            // If ScanForWheels found no wheels, every tick returns here and airtime is never
            // counted.
            if (WheelsList.Count <= 0)
            {
                return;
            }

            bool isOnAirNow = true;

            //колесные коллайдеры
            int wheelsOnAir = 0;
            foreach (WheelCollider tmpW in WheelsList)
            {
                if (tmpW.isGrounded == false)
                {
                    wheelsOnAir++;
                }
            }

            //чек
            if (wheelsOnAir == WheelsList.Count)
            {
                // Every wheel is off the ground, so the car counts as airborne unless the ray
                // check below overrides it.
                isOnAirNow = false;
                lastOnAirTime = Time.time;
            }
            else
            {
                isOnAirNow = true;
                lastOnGroundTime = Time.time;
            }

            //чек 2 гораздо чувсвительнее
            float tmpOffgroundCarDistance = CheckRayDistanceRaceGround();
            // The ray returns 0 when nothing on the Road layer lies within 100 units, which also
            // passes this test. So being airborne needs both all wheels ungrounded and road at
            // least 2 units below the pivot.
            if (tmpOffgroundCarDistance < 2.0f)
            {
                //не в воздухе
                isOnAirNow = true;
                lastOnGroundTime = Time.time;
            }

            SetOnAir(!isOnAirNow);
        }

        void UpdateTimer()
        {
            if (!isTimerPaused)
            {
                OnAirAllTime += Time.deltaTime;
                OnAirShortTime += Time.deltaTime;
            }
        }

        void TimerResume()
        {
            isTimerPaused = false;
        }

        void TimerPause()
        {
            isTimerPaused = true;
            OnAirShortTime = 0;
        }

        void OnCollisionEnter(Collision collision)
        {
            if (collision.gameObject.layer == LayerMask.NameToLayer(Roadlayer))
            {
                CollidedGround();
            }
        }

        /// <summary>
        /// Landing is applied straight away, without the half-second check that takeoff needs.
        /// </summary>
        void CollidedGround()
        {
            lastOnGroundTime = Time.time;
            SetOnAir(false);
        }

        /// <summary>
        /// Returns the distance from the pivot to the first Road-layer hit, or 0 when nothing is
        /// hit.
        /// </summary>
        float CheckRayDistanceRaceGround()
        {
            float tmpDist = 0;
            RaycastHit hit;
            if (Physics.Raycast(transform.position + rayOffset, RayDirection, out hit, rayDistance, LayerMask.GetMask(Roadlayer)))
            {
                tmpDist = hit.distance;
            }

            return tmpDist;
        }

        /// <summary>
        /// Only takeoff is gated; landing always pauses the timer and clears OnAirShortTime. While
        /// the car is airborne, each tick resumes the timer again and sends both values.
        /// </summary>
        void SetOnAir(bool onAir)
        {
            if (onAir)
            {
                if (IsAllowToAir() == false)
                {
                    return;
                }
            }

            isOnAir = onAir;
            if (onAir)
            {
                TimerResume();
                SendToGamePlayUI(OnAirShortTime);
                SendToRaceData(OnAirAllTime);
            }
            else
            {
                TimerPause();
            }
        }

        /// <summary>
        /// Example: ground contact was last seen at 10.0 s, and ticks then find the car airborne at
        /// 10.1, 10.2 and so on, each setting lastOnAirTime. The gap stays at 0.5 or less through
        /// 10.5 and is rejected; at 10.6 it is 0.6, so the jump starts counting there.
        /// </summary>
        bool IsAllowToAir()
        {
            bool isAllow = false;

            //если последнее касание земли было давно
            float tmpNow = Time.time;
            float tmpNoGroundTime = (lastOnAirTime - lastOnGroundTime);
            tmpNoGroundTime = Mathf.Abs(tmpNoGroundTime);
            if (tmpNoGroundTime > 0.5f)
            {
                isAllow = true;
            }
            else
            {
                isAllow = false;
            }

            return isAllow;
        }

        void SendToGamePlayUI(float t_short)
        {
            if (GamePlay.WndGamePlay2.Instance)
            {
                // Adds one tick, so the first airborne tick, with OnAirShortTime still at 0, shows
                // 0.1.
                GamePlay.WndGamePlay2.Instance.SetOnAirTime(t_short + refreshRate);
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
                RaceDetailsData.Instance.SetOnAirTime(v);
            }
            else
            {
                Debug.LogError("OnAirCounter : SendToRaceData : RaceDetailsData.Instance == null");
            }
        }

        void ScanForWheels()
        {
            // GetComponentsInChildren also includes the car object itself. When nothing is found,
            // the list keeps whatever it held before.
            WheelCollider[] tmpWheelCollGroup = transform.GetComponentsInChildren<WheelCollider>();

            if (tmpWheelCollGroup.Length == 0)
            {
                Debug.LogError("OnAirCounter : ScanForWheels : Camt fint wheels components in car name= " + transform.name);
                return;
            }

            WheelsList = new List<WheelCollider>();
            WheelsList.AddRange(tmpWheelCollGroup);
        }

        void Awake()
        {

            // Precondition: in multiplayer, every car with this component has a PhotonView.
            // Disabling it here keeps Unity from calling Start and Update on remote cars.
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
            ScanForWheels();

            StartCoroutine(UpdateLoop());

            RCEventHandler.EndRace += OnEndRace;
        }

        // Update is called once per frame
        void Update()
        {
            UpdateTimer();
        }

        /// <summary>
        /// Unsubscribes, stops the check loop, and disables the component so Update stops adding
        /// airtime.
        /// </summary>
        void OnEndRace()
        {
            RCEventHandler.EndRace -= OnEndRace;
            StopAllCoroutines();
            this.enabled = false;
        }

        void OnDestroy()
        {
            RCEventHandler.EndRace -= OnEndRace;
        }
    }
}
