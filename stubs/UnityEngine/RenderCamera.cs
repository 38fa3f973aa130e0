// Stand-in for the Unity engine's Camera and RenderMode (engine stand-in; see README). Nothing is
// drawn; a camera projects points onto the Screen with a plain pinhole model.
using System;

namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera
    }

    public class Camera : Behaviour
    {
        // Vertical field of view in degrees.
        public float fieldOfView { get; set; } = 60f;

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                {
                    if (c.enabled && c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        // Pixels from the bottom left of the screen; z is the distance in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float focal = Screen.height * 0.5f / (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector3(Screen.width * 0.5f + local.x * focal / local.z, Screen.height * 0.5f + local.y * focal / local.z, local.z);
        }
    }
}
