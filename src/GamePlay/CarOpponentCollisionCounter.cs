/*
 * Counts collisions between this car and objects tagged "AI", with one count at most every half
 * second. Each counted hit tells PerfectDriveCounter, the gameplay window and the voice-over. In
 * multiplayer, only the locally owned car's copy stays enabled, and every copy disables itself
 * when the race ends.
 */
using UnityEngine;

namespace GamePlay
{
	public class CarOpponentCollisionCounter : MonoBehaviour 
	{
        [SerializeField]
        int count;

        [SerializeField]
        float lastCollidedTime;

        PerfectDriveCounter perfectDriveComponent;


        void AICollided()
        {
            float elapsedTime = Time.time - lastCollidedTime;

            // Hits within 0.5 s of the last counted one are dropped without moving the timestamp.
            // Example: counted at 10.0, hit at 10.2 is ignored, and a hit at 10.6 counts.
            if(elapsedTime < 0.5f)
                return;

            lastCollidedTime = Time.time;
            AddCollision();
        }
        
        void AddCollision()
        {
            Debug.Log("CarOpponentCollisionCounter : AddCollision " + (count+1));
            count++;
            SendToPerfectDriveComponent();
            if (WndGamePlay2.Instance)
            {
                WndGamePlay2.Instance.ShowCollidedOponent();
            }

            if (VoiceOver.Instance)
            {
                VoiceOver.Instance.Play_OvertakingOpponent();
            }
            else
            {
                Debug.LogError("CarOpponentCollisionCounter : AddCollision : VoiceOver.Instance == null");
            }
        }
        void OnCollisionEnter(Collision collision)
        {
            // Unity still sends collision messages to disabled components, so this check is what
            // makes disabling the component stop the counting.
            if (enabled && collision.transform.tag == "AI")
            {				
				AICollided();
            }
        }

        
        void FindPerfectDriveComponent()
        {
            perfectDriveComponent = transform.GetComponent<PerfectDriveCounter>();

            if (perfectDriveComponent == null)
            {
                Debug.LogError("OffroadBrackes : FindPerfectDriveComponent : perfectDriveComponent == null");
            }
        }

        void SendToPerfectDriveComponent()
        {
            if (perfectDriveComponent)
            {
                perfectDriveComponent.OnContactOpponent();
            }
            else
            {
                Debug.LogError("OffroadBrackes : SendToPerfectDriveComponent : perfectDriveComponent == null");
            }
        }
        void Awake()
        {
            if(GlobalMultiplayerValues.IsMultiplayer)
            {
                // Get component:
                PhotonView pv = transform.GetComponent<PhotonView>();

                // Disables the copies on remote players' cars so each collision is counted only on
                // the owner's machine.
                if (!pv.isMine)
                {
                    this.enabled = false;
                }
            }
        }
        void Start () 
		{
            lastCollidedTime = Time.time;

            FindPerfectDriveComponent();

            RCEventHandler.EndRace += OnEndRace;
        }

        void OnEndRace()
        {
            Debug.Log("CarOpponentCollisionCounter : OnEndRace : Im disabled now...");
            // Unsubscribes here as well as in OnDestroy so the handler does not run again once the
            // race is over.
            RCEventHandler.EndRace -= OnEndRace;
            StopAllCoroutines();
            enabled = false;
        }

        void OnDestroy()
        {
            RCEventHandler.EndRace -= OnEndRace;
        }
	}
}
