/*
 * Drives a screen-space label that floats over another racer, showing that racer's rank and, only
 * when the main player is exactly one place behind it, the flat distance between the two.
 * SetFollowObj and SetMainPlayerObj supply the two racers and cache their RCCheckPointCounter
 * components. Every frame, Update measures the distance, places the label at the tracked racer's
 * screen point, scales it and sets its vertical offset from that distance, then refreshes both
 * texts. The children under PivotForHideChilds are hidden while the tracked racer is behind the
 * camera, and they shrink to nothing at maxDistance or beyond.
 */
using UnityEngine;
using UnityEngine.UI;




namespace GamePlay
{
    public class OnePlayerGamePlayLabel : MonoBehaviour
    {


        /// <summary>
        /// Racer the label follows. While it is null, UpdateTrackPlayer and UpdateDistance return
        /// early, so the label stays put.
        /// </summary>
        public GameObject TrackablePlayer;
        /// <summary>
        /// Main player, set only by SetMainPlayerObj. While it is null, distanceBettwenTargets
        /// keeps its last value, which starts at 0.
        /// </summary>
        GameObject mainPlayerObj;
        public RCCheckPointCounter checkPointComponent;
        /// <summary>
        /// The visible children hang under this object. ShowLabel toggles its active state and
        /// UpdateScaleLabels sets its scale.
        /// </summary>
        public GameObject PivotForHideChilds;

        public Text TextRank;
        public Text TextDistance;

        private Transform cam;

        public Vector3 Offset;

        /// <summary>
        /// Written by UpdateDistance as the horizontal gap minus 4, never below 0. Scale, offset
        /// and the distance text all read it.
        /// </summary>
        float distanceBettwenTargets;

        float rankRefreshRate = 0.5f;

        RCCheckPointCounter checkPointComponentMainPlayer;

        /// <summary>
        /// Distance at which the label's scale reaches 0. At this distance and beyond, Offset.y is
        /// fixed at offsetYwhenDistanceMin.
        /// </summary>
        float maxDistance = 100;
        float offsetYwhenDistanceMin = 50.0f;
        public void SetFollowObj(GameObject obg)
        {
            TrackablePlayer = obg;
            // The racer is kept even when it has no RCCheckPointCounter. In that case UpdateRank
            // logs an error every frame.
            checkPointComponent = obg.GetComponent<RCCheckPointCounter>();
            if (!checkPointComponent)
            {
                Debug.LogError("checkPointComponent == NULL");
            }
        }


        void UpdateTrackPlayer()
        {
            if (!TrackablePlayer)
            {
                return;
            }

            var l_IsVr = GamePlayScenesInit.Instance.GetIsVr();

            if (l_IsVr)
            {
                // In VR the world position is halved before projection, and the screen point is
                // then shifted by a full screen width and height. Offset is not added in this
                // branch.
                Vector3 l_WorldToScreenPoint = Camera.main.WorldToScreenPoint(TrackablePlayer.transform.position / 2.0f);

                l_WorldToScreenPoint.x = l_WorldToScreenPoint.x - Screen.width;
                l_WorldToScreenPoint.y = l_WorldToScreenPoint.y - Screen.height;


                transform.localPosition = l_WorldToScreenPoint;
            }
            else
            {
                // Screen pixels plus Offset go straight into localPosition. Offset.y here is the
                // value UpdateOffset wrote on the previous frame.
                transform.localPosition = Camera.main.WorldToScreenPoint(TrackablePlayer.transform.position) + Offset;
            }



            // Visibility is decided after positioning on every frame, so a racer that moves back
            // in front of the camera reappears on the next Update.
            if (IsTargetBehindCamera())
            {
                ShowLabel(false);
            }
            else
            {
                ShowLabel(true);
            }
        }

        bool IsTargetBehindCamera()
        {
            if (!Camera.main)
            {
                Debug.LogError("OnePlayerGamePlayLabel : IsTargetBehindCamera : No main camera !");
                return false;
            }
            cam = Camera.main.transform;
                // The direction to the target is normalized so that only the angle matters. A dot
                // product of exactly 0 (target beside the camera, or at the camera's own position)
                // counts as behind.
                Vector3 posTarget = (TrackablePlayer.transform.position - cam.position).normalized;

            if (Vector3.Dot(posTarget, cam.forward) > 0.0f)
            {
                return false;
            }

            return true;
        }


        void UpdateScaleLabels()
        {
            float l_newScale = 1.0f;


            // Scale falls linearly with distance. For example, a distance of 25 gives (100 - 25) /
            // 100 = 0.75, and a distance of 0 gives 1.
            if (distanceBettwenTargets < maxDistance)
            {
                float l_dist = maxDistance - distanceBettwenTargets;
                float l_procent = l_dist / maxDistance;


                l_newScale = l_procent;
            }
            else
            {
                l_newScale = 0.0f;
            }

            if (PivotForHideChilds)
            {
                PivotForHideChilds.transform.localScale = new Vector3(l_newScale, l_newScale, l_newScale);
            }

        }


        void UpdateOffset()
        {
            float l_offset = 0.0f;

            // For example, a distance of 0 gives Offset.y = 50 and a distance of 50 gives 25. At
            // 100 or more the else branch sets it back to 50.
            if (distanceBettwenTargets < maxDistance)
            {
                float l_dist = maxDistance - distanceBettwenTargets;
                float l_procent = l_dist / maxDistance;


                l_offset = offsetYwhenDistanceMin * l_procent;

                Offset.y = l_offset;
            }
            else
            {
                Offset.y = offsetYwhenDistanceMin;
            }
        }



        void ShowLabel (bool isShow)
        {

            if (PivotForHideChilds)
            {
                PivotForHideChilds.SetActive(isShow);
            }
        }


        void UpdateDistance()
        {
            if (
                   (!TrackablePlayer)
                    || (!mainPlayerObj)
                )
            {
                return;

            }

            Vector3 mainPlayerPos = mainPlayerObj.transform.position;
            Vector3 otherPlayerPos = TrackablePlayer.transform.position;


            // Heights are zeroed so that only the gap on the ground plane counts.
            mainPlayerPos.y = 0;
            otherPlayerPos.y = 0;

            distanceBettwenTargets = Vector3.Distance(mainPlayerPos, otherPlayerPos);
            // Four units are taken off and the result is clamped at 0. Racers 3 units apart read
            // as 0 m, and racers 10 apart read as 6 m.
            distanceBettwenTargets -= 4.0f;


            if (distanceBettwenTargets < 0.0f)
            {
                distanceBettwenTargets = 0.0f;
            }

        }

        void UpdateRank()
        {
            if (checkPointComponent != null)
            {
                int rank = checkPointComponent.GetRank();

                SetRankText(rank.ToString());

            }
            else
            {
                Debug.LogError("OnePlayerGamePlayLabel : LoopRankRefresh : checkPointComponent == null");
            }

        }



        public void SetMainPlayerObj(Transform obj)
        {
            // A null input leaves the previous main player and its counter in place.
            if (obj == null)
            {
                Debug.LogError("SetMainPlayerObj : obj == null");
                return;
            }

                mainPlayerObj = obj.gameObject;
                checkPointComponentMainPlayer = obj.GetComponent<RCCheckPointCounter>();
            if (!checkPointComponentMainPlayer)
            {
                Debug.LogError("checkPointComponentMainPlayer == NULL");
            }
        
        }



        void UpdateDistanceLabelValue()
        {
            if (!TextDistance)
            {
                Debug.LogError("OnePlayerGamePlayLabel : UpdateDistanceLabelValue : TextDistance == null");
                return;
            }


            float l_val = distanceBettwenTargets;
          
            // With Unity's Mathf.Round, 12.6 becomes 13 and the label reads "13 m".
            l_val = Mathf.Round(l_val);


            TextDistance.text = l_val.ToString() + " m";

        }



        void ShowLabelDistance(bool isShow)
        {
            if (!TextDistance)
            {
                Debug.LogError("OnePlayerGamePlayLabel : UpdateDistanceLabelValue : TextDistance == null");
                return;
            }

            TextDistance.gameObject.SetActive(isShow);
        }


        void UpdateCheckShowHideLabelDistance()
        {

            // Both ranks default to 0 when a counter is missing. If both are missing, 0 is not
            // equal to 0 + 1, so the distance label is hidden.
            int rankTarget = 0;
            if (checkPointComponent)
            {
                rankTarget = checkPointComponent.GetRank();
            }
            else
            {
                Debug.LogError("OnePlayerGamePlayLabel : UpdateCheckShowHideLabelDistance : checkPointComponent == null");
            }
            


            int rankME = 0;
            if (checkPointComponentMainPlayer)
            {
                rankME = checkPointComponentMainPlayer.GetRank();
            }
            else
            {
                Debug.LogError("OnePlayerGamePlayLabel : UpdateCheckShowHideLabelDistance : checkPointComponentMainPlayer == null");
            }



            // The distance is shown only when the main player's rank is exactly one greater than
            // the target's. For example, target 2 and main player 3 shows it; main player 4 hides
            // it.
            if (rankME == rankTarget + 1)
            {
                // show
                ShowLabelDistance(true);
            }
            else
            {
                // hide
                ShowLabelDistance(false);
            }
        }


        void SetRankText( string t)
        {
            if (TextRank)
            {
                TextRank.text = t;
            }
            else
            {
                Debug.LogError("OnePlayerGamePlayLabel : OnePlayerGamePlayLabel : SetRankText : TextRank == NULL");
            }
        }


        void Update()
        {
            // UpdateDistance must run first because UpdateScaleLabels, UpdateOffset and
            // UpdateDistanceLabelValue all read the distance it writes. UpdateOffset runs after
            // UpdateTrackPlayer, so the offset change applies on the next frame.
            UpdateDistance();


            UpdateTrackPlayer();
            UpdateScaleLabels();
            UpdateOffset();
            UpdateRank();

            UpdateCheckShowHideLabelDistance();

            UpdateDistanceLabelValue();
        }

    }


}
