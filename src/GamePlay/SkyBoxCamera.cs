/*
 * Reparents this camera under one of two anchors, chosen by whether GamePlayScenesInit reports VR,
 * and then zeroes its local position and rotation so it sits exactly on that anchor. This happens
 * each time the component is enabled.
 */
using UnityEngine;

namespace GamePlay
{
    public class SkyBoxCamera : MonoBehaviour
    {

        public Transform CamParentWhen2D;
        public Transform CamParentWhenVr;

        [Header("Debug:")]
        public bool IsVrNow = false;
        public bool m_isInited = false;




        void Set2d()
        {
            if (!CamParentWhen2D)
            {
                Debug.LogError("SkyBoxCamera : SetVR : CamParentWhen2D == null");
                return;
            }


            transform.parent = CamParentWhen2D;

        }

        void SetVR()
        {
            if (!CamParentWhenVr)
            {
                Debug.LogError("SkyBoxCamera : SetVR : CamParentWhenVr == null");
                return;
            }


            transform.parent = CamParentWhenVr;
        }




        void Refresh()
        {



            // If the singleton is missing, the parent stays unchanged, but OnEnable still zeroes
            // the local transform.
            GamePlayScenesInit l_GamePlayScenesInit = GamePlayScenesInit.Instance;

            if (l_GamePlayScenesInit)
            {

                IsVrNow = l_GamePlayScenesInit.GetIsVr();

                if (IsVrNow)
                {
                    SetVR();

                }
                else
                {
                    Set2d();
                }


            }


        }

        void ZeroLocalTransorms()
        {
            // The local values are relative to the new parent, which is why this runs after
            // Refresh.
            transform.localPosition = Vector3.zero;
            transform.localEulerAngles = Vector3.zero;
        }



        private void OnEnable()
        {


            Refresh();
            ZeroLocalTransorms();

        }


        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
