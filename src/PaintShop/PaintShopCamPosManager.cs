/*
 * Moves a camera pivot between preset transforms. CameraNext and CameraPrev step an index, then
 * RefreshCam copies the matching preset's position and rotation into newPos and newRot. Update
 * eases CameraPivot toward those targets each frame. A static Instance lets other code call the
 * stepping methods. Awake disables Camera components on the presets so they act only as markers.
 */
using UnityEngine;
namespace PaintShop
{
    public class PaintShopCamPosManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so the last manager to wake is the one reachable from other code.
        /// </summary>
        public static PaintShopCamPosManager Instance;

        public Transform CamPose_0;
        public Transform CamPose_1;
        public Transform CamPose_2;
        public Transform CamPose_3;
        public Transform CamPose_4;
        public Transform CamPose_5;

        public GameObject CameraPivot;

        Quaternion currentRotation;
        Vector3 currentPOs;

        Vector3 newPos;
        Quaternion newRot;

        /// <summary>
        /// CameraNext wraps 6 back to 0 and CameraPrev wraps -1 to 4, and RefreshCam acts only on
        /// values 0 to 4; any other value leaves the current target unchanged.
        /// </summary>
        int curCam = 0;

        void CameraStart()
        {
            curCam = 0;
            Debug.Log("CameraStart");

            MoveToPos(CamPose_0);
        }

        public void CameraNext()
        {
            curCam++;
            Debug.Log("CameraNext curCam = " + curCam);

            if (curCam >= 6)
                curCam = 0;

            RefreshCam();
        }

        public void CameraPrev()
        {
            curCam--;
            Debug.Log("CameraPrev");

            if (curCam < 0)
                curCam = 4;

            RefreshCam();
        }

        void RefreshCam()
        {
            if (curCam == 0)
            {
                MoveToPos(CamPose_0);
            }

            if (curCam == 1)
            {
                MoveToPos(CamPose_1);
            }

            if (curCam == 2)
            {
                MoveToPos(CamPose_2);
            }

            if (curCam == 3)
            {
                MoveToPos(CamPose_3);
            }

            if (curCam == 4)
            {
                MoveToPos(CamPose_4);
            }
        }

        /// <summary>
        /// Only the targets change here; the pivot moves gradually in Update.
        /// </summary>
        void MoveToPos(Transform pos)
        {
            newPos = pos.position;
            newRot = pos.rotation;
        }
        void KillCamCOmponents()
        {
            KillOneUnusedCam(CamPose_0);
            KillOneUnusedCam(CamPose_1);
            KillOneUnusedCam(CamPose_2);
            KillOneUnusedCam(CamPose_3);
            KillOneUnusedCam(CamPose_4);
        }

        /// <summary>
        /// A missing preset is skipped. A preset without a Camera is left as it is.
        /// </summary>
        void KillOneUnusedCam(Transform obj)
        {
            if(!obj)
            {
                return;
            }

            Camera cam = obj.GetComponent<Camera>();
            if(cam != null)
            {
                cam.enabled = false;
            }
        }

        void Awake()
        {
            KillCamCOmponents();
            Instance = this;
        }
        // Start is called before the first frame update
        void Start()
        {
            if (CameraPivot)
            {
                newPos = CameraPivot.transform.position;
                newRot = CameraPivot.transform.rotation;
            }

            // CameraStart then points the targets at CamPose_0, so the pivot eases from its scene
            // pose to the first preset.
            CameraStart();
        }

        // Update is called once per frame
        void Update()
        {
            if(!CameraPivot)
            {
                return;
            }

            // With a factor of Time.deltaTime, each frame covers about 1/60 of the remaining gap
            // at 60 fps. Vector3.Slerp blends the positions as vectors from the world origin,
            // turning their direction and blending their length.
            CameraPivot.transform.position = Vector3.Slerp(CameraPivot.transform.position, newPos, Time.deltaTime);
            CameraPivot.transform.rotation = Quaternion.Slerp(CameraPivot.transform.rotation, newRot, Time.deltaTime);
        }
    }
}
