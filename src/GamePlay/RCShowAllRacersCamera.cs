/*
 * Runs an intro camera fly-in each time the object is enabled. StartTransition notifies the game
 * singletons, snaps the camera to the last waypoint's pose and stores the main player's spawn pose
 * as the goal, after which Update eases the camera toward that goal. In single player the goal
 * comes from the spawn points' main-player spawn point, and RCGameIntializer's event is triggered.
 * In multiplayer the goal comes from MultiplayerGameManager's stored spawn position and rotation.
 * Movement starts only when both poses were found non-zero, and it ends once the camera is within
 * one unit of the goal.
 */
using UnityEngine;

namespace GamePlay
{
    public class RCShowAllRacersCamera :   MonoBehaviour
    {
        void Start()
        {
        }

        /// <summary>
        /// Gates UpdateTransition. Only StartTransition sets it to true, and only after both poses
        /// are found.
        /// </summary>
        private bool m_IsAllowTransition = false;
        /// <summary>
        /// Multiplies Time.deltaTime to give the per-frame fraction for both Lerps.
        /// </summary>
        private float m_Speed = 1.0f;

        private Vector3    m_NewPos = Vector3.zero;
        private Quaternion m_NewRot = Quaternion.identity;

        void StartTransition()
        {
                // Only single player fires RCGameIntializer's event.
                if (!GlobalMultiplayerValues.IsMultiplayer)
                {
                    if (RCGameIntializer.Instance)
                    {
                        RCGameIntializer.Instance.TiggerEvent();
                    }
                else
                    {
                        Debug.LogError("RCShowAllRacersCamera : StartTransition : RCGameIntializer.Instance == null");
                    }
                }


                // The pre-race state is set in both modes before any pose lookup, so it is applied
                // even when the camera never moves.
                if (RCGameManager.Instance)
                {
                    RCGameManager.Instance.SetGameState_PreRace();
                }
                else
                {
                    Debug.LogError("RCShowAllRacersCamera : StartTransition : RCGameManager.Instance == null");
                }



                // Cleared before the lookups so that a failed lookup leaves no transition running
                // from an earlier enable.
                m_IsAllowTransition = false;


                Vector3    l_to_POS = Vector3.zero;
                Quaternion l_to_ROT = Quaternion.identity;

                Vector3     l_new_POS = Vector3.zero;
                Quaternion  l_new_ROT = Quaternion.identity;

                if (!GlobalMultiplayerValues.IsMultiplayer)
                {

                    //SINGLE PLAYER :

                    if ((bool)RCCameraManager.Instance)
                    {
                        if (RCGameIntializer.Instance)
                        {
                            RCSpawnPoints l_RCSpawnPoints = RCGameIntializer.Instance.GetCurrentSpawnPoints();

                            if (l_RCSpawnPoints)
                            {

                                //new pos
                                Transform l_startPosiinTransform = l_RCSpawnPoints.GetMainPlayerSpawnPoint();
                            // In single player the goal pose is the main player's spawn point.
                            l_new_POS = l_startPosiinTransform.position;
                            l_new_ROT = l_startPosiinTransform.rotation;


                            //last pos
                            Transform l_lastview = l_RCSpawnPoints.GetLastWaypoint();
                                // The fly-in starts from the last waypoint's pose.
                                l_to_POS = l_lastview.position;
                            l_to_ROT = l_lastview.rotation;
                        }
                            else
                            {
                                Debug.LogError("RCShowAllRacersCamera : StartTransition : SINGLEPLAYER : CGameIntializer.Instance == null");
                            }
                        }
                        else
                        {
                            Debug.LogError("RCShowAllRacersCamera : StartTransition : RCGameIntializer.Instance == null");
                        }


                    }
                    else
                    {
                        Debug.LogError("RCShowAllRacersCamera : StartTransition : RCCameraManager.Instance == null. IF YPU SEE THIS ERROR ON START SCENE - its nevermind");
                    }

                }
                else
                {


                    //MULTIPLAYER:


                    if (RCGameIntializer.Instance)
                    {
                        RCSpawnPoints l_RCSpawnPoints = RCGameIntializer.Instance.GetCurrentSpawnPoints();

                        if (l_RCSpawnPoints)
                        {

                            //new pos
                            if (MultiplayerGameManager.Instance != null)
                            {
                                // In multiplayer the goal pose is the spawn position and rotation
                                // stored on MultiplayerGameManager.
                                l_new_POS = MultiplayerGameManager.Instance.m_SpawnPos;
                                l_new_ROT = MultiplayerGameManager.Instance.m_SpawnRot;
                            }
                            else
                            {
                                Debug.LogError("RCShowAllRacersCamera : StartTransition : MultiplayerGameManager.Instance == null");
                            }


                            //last pos
                            Transform l_lastview = l_RCSpawnPoints.GetLastWaypoint();
                            l_to_POS = l_lastview.position;
                            l_to_ROT = l_lastview.rotation;
                        }
                        else
                        {
                            Debug.LogError("RCShowAllRacersCamera : StartTransition : MULTIPLAYER : CGameIntializer.Instance == null");
                        }
                    }
                    else
                    {
                        Debug.LogError("RCShowAllRacersCamera : StartTransition : RCGameIntializer.Instance == null");
                    }
                }



            // A zero vector stands for "not found". A pose lying exactly at the world origin
            // therefore also prevents the transition from starting.
            if (l_to_POS != Vector3.zero && l_new_POS != Vector3.zero)
            {
                // The camera jumps to the starting view at once. Only the move to the goal is
                // eased.
                transform.position = l_to_POS;
                    transform.rotation = l_to_ROT;


                    m_NewPos = l_new_POS;
                    m_NewRot = l_new_ROT;


                    m_IsAllowTransition = true;
                }

            
        }

        void OnTransitionFinished()
        {
           

        }

        void UpdateTransition()
        {
            if (!m_IsAllowTransition)
                return;

            // Because each frame covers the same fraction of the remaining gap, the camera slows
            // as it approaches. At 60 fps with speed 1, each frame covers about 1/60 of what is
            // left.
            transform.position = Vector3.Lerp(transform.position, m_NewPos, Time.deltaTime * m_Speed);
            transform.rotation = Quaternion.Lerp(transform.rotation, m_NewRot, Time.deltaTime * m_Speed);


            float l_distanceToTarget = Vector3.Distance(transform.position, m_NewPos);

            // The transition stops on position alone, at under 1 unit, so the rotation may not
            // have fully reached m_NewRot.
            if (l_distanceToTarget < 1.0f)
            {
                OnTransitionFinished();
                m_IsAllowTransition = false;
            }
        }

        void OnEnable()
        {
            // The transition starts only if RCGameIntializer exists when the object is enabled,
            // and it repeats on every re-enable.
            if ((bool)RCGameIntializer.Instance)
            {
                StartTransition();
            }
        }

        void Update()
        {
            UpdateTransition();
        }
    }

}
