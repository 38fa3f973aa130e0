/*
 * Eases its transform toward a target position, rotation and scale every frame. The Set methods
 * only change targets, except SetPosFast, which also jumps the position there at once. Awake seeds
 * the targets from the current transform, so nothing moves until a setter runs.
 */
using UnityEngine;

namespace StartScreen
{
    public class StartScreenOneLevelPreview : MonoBehaviour
    {
        public string RaceName;
        public GameObject RacePreviewObj;

        private Vector3 currentPos;
        private Quaternion currentRot;
        private Vector3 currentScale;

        /// <summary>
        /// Each speed times Time.deltaTime is the fraction of the remaining gap closed per frame;
        /// at 60 fps, 3 × 1/60 = 0.05, so motion slows as the transform nears its target.
        /// </summary>
        private float speedMove = 3;
        private float speedScale = 3;
        private float speedRotate = 3;

        public void SetPos(Vector3 newPos)
        {
            currentPos = newPos;
        }

        public void SetPosFast(Vector3 newPos)
        {
            currentPos = newPos;
            transform.position = newPos;
        }

        public void SetRot(Quaternion newRot)
        {
            currentRot = newRot;
        }


        public void SetScale(Vector3 scale)
        {
            currentScale = scale;
        }



        void UpdateTransform()
        {

            transform.position = Vector3.Slerp(transform.position, currentPos, Time.deltaTime * speedMove);
            transform.rotation = Quaternion.Slerp(transform.rotation, currentRot, Time.deltaTime * speedRotate);
            transform.localScale = Vector3.Slerp(transform.localScale, currentScale, Time.deltaTime * speedScale);
        }

        void Awake()
        {
            currentPos = transform.position ;
            currentRot = transform.rotation;
            currentScale = transform.localScale;
        }
        void Start()
        {

        }

        void Update()
        {
            UpdateTransform();
        }
    }
}
