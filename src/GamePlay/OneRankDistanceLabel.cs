/*
 * World-space label that floats over another racer's car and shows that car's ground distance from
 * the player and its rank. SetFollowCar supplies the car, the offset and the car's
 * RCCheckPointCounter. Each frame, Update turns the label to face the main camera, then moves it,
 * measures the distance, refreshes the rank and decides whether it is visible. That order matters
 * because UpdateHide reads the distance that UpdateDistance has just stored. The label shows only
 * while the car's rank is one less than the player's and the car is within 80 units. It destroys
 * its own GameObject once its car's counter is gone.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GamePlay
{
    public class OneRankDistanceLabel : MonoBehaviour
    {
        public Text TextDistance;
        public Text TextRank;

        public Transform followCarObj;
        public Vector3 followOffset;

        public RCCheckPointCounter checkPointComponent;

        /// <summary>
        /// Set by SetFollowCar, so that Update can tell a label that was never set up from one
        /// whose car's counter has since been destroyed.
        /// </summary>
        bool _isFollowCarSetuped = false;

        /// <summary>
        /// Holds the last computed distance for UpdateHide. It keeps its old value on frames where
        /// UpdateDistance returns early.
        /// </summary>
        float currentDistance = 0;
        /// <summary>
        /// The label is hidden while the distance is above this value.
        /// </summary>
        float maxDistance = 80;

        public void SetFollowCar(Transform car, Vector3 offset)
        {
            followCarObj = car;
            followOffset = offset;
            checkPointComponent = car.GetComponent<RCCheckPointCounter>();
            if (!checkPointComponent)
            {
                Debug.LogError("checkPointComponent == NULL");
            }
            _isFollowCarSetuped = true;            
        }

        public void UpdateFollowCar()
        {
            if (!followCarObj)
            {
                return;
            }
            // Lerp clamps its factor at 1, so with frame times of 0.02 s or more the label jumps
            // straight onto the target. Shorter frames close most of the gap in one step.
            transform.position = Vector3.Lerp(transform.position, followCarObj.position + followOffset, Time.deltaTime * 50);
        }

        void UpdateDistance()
        {
            if (!followCarObj)
            {
                return;
            }

            float distance = 0;

            if (!PlayersLabelsGamePlayMngr.Instance || PlayersLabelsGamePlayMngr.Instance.GetPlayerTransform() == null)
            {
                return;
            }
            Vector3 mainRacerPos = PlayersLabelsGamePlayMngr.Instance.GetPlayerTransform().position;
            Vector3 other = followCarObj.transform.position;


            // Heights are zeroed so that only horizontal separation counts.
            mainRacerPos.y = 0;
            other.y = 0;

            distance = Vector3.Distance(mainRacerPos, other);

            // Subtracts 4 and floors the result at zero. For example, cars 10.6 apart on the
            // ground give 6.6, which is rounded and shown as "7 m".
            distance -= 4;
            if (distance < 0)
                distance = 0;

            currentDistance = distance;

            SetDistanceToLabel(distance);
        }
        void SetDistanceToLabel(float distance)
        {
            if (!TextDistance)
            {
                Debug.LogError("OnePlayerGamePlayLabel : UpdateDistanceLabelValue : TextDistance == null");
                return;
            }

            float result = 0;

            result = Mathf.Round(distance);

            TextDistance.text = result.ToString() + " m";
        }

        void UpdateRank()
        {
            if (checkPointComponent != null)
            {
                int p = checkPointComponent.GetRank();

                SetRankText(p.ToString());
            }
            else
            {
                Debug.LogError("OnePlayerGamePlayLabel : LoopRankRefresh : checkPointComponent == null");
            }
        }

        void SetRankText(string t)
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

        void UpdateHide()
        {
            bool should_show = true;
            int playerRank = 0;
            int currentRank = 0;
            if (checkPointComponent != null)
            {
                playerRank = checkPointComponent.GetRank();
            }
            else
            {
                Debug.LogError("OnePlayerGamePlayLabel : LoopRankRefresh : checkPointComponent == null");
            }

            if (PlayersLabelsGamePlayMngr.Instance)
            {
                currentRank = PlayersLabelsGamePlayMngr.Instance.GetPlayerRank();
            }
            else
            {
                Debug.LogError("!!!!");
            }

            // Despite the names, playerRank holds the followed car's rank and currentRank holds
            // the player's. For example, a player at 3 shows the label of the car at 2. A rank
            // that could not be read stays 0.
            if (playerRank + 1 == currentRank)
            {
                should_show = true;
            }
            else
            {
                should_show = false;
            }

            if(currentDistance>maxDistance)
            {                
                should_show = false;

            }
            


                if (TextDistance)
            {
                TextDistance.gameObject.SetActive(should_show);
            }

            if (TextRank)
            {
                TextRank.gameObject.SetActive(should_show);
            }
        }
        void Start()
        {
        }
        // Update is called once per frame
        void Update()
        {
            // Without a main camera the whole update is skipped, including moving, hiding and
            // self-destruction.
            if (!Camera.main)
            {
                return;
            }

            transform.LookAt(Camera.main.transform.position, Camera.main.transform.up);
            UpdateFollowCar();
            UpdateDistance();
            UpdateRank();
            UpdateHide();

            // A destroyed component compares equal to null in Unity, so this removes the label
            // once its car's counter goes away. Labels that were never set up are left alone.
            if (_isFollowCarSetuped && checkPointComponent == null)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
