// Stand-in for the Realistic Car Controller asset's camera (plain kinematic car; see README).
// After each frame it follows the player's car (the one given to RCC_DashboardInputs.SetVehicle, else
// the one registered with RCC_MobileButtons): behind and above it by distance / height (CLOSE nearer,
// FAR farther), in the driver's seat in FPS, from where it stands in FIXED and CINEMATIC.
// ChangeCamera cycles the modes in order.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public enum CameraMode { TPS, FPS, WHEEL, FIXED, CINEMATIC, CLOSE, FAR }

    public CameraMode cameraMode;
    public float distance = 6f;
    public float height = 2f;
    // Largest random offset added to the camera's place each frame (0 = still).
    public float maxShakeAmount;

    public void ChangeCamera()
    {
        cameraMode = (CameraMode)(((int)cameraMode + 1) % 7);
    }

    private RCC_CarControllerV3 Target()
    {
        if (RCC_DashboardInputs.Instance && RCC_DashboardInputs.Instance.vehicle)
        {
            return RCC_DashboardInputs.Instance.vehicle;
        }
        return RCC_MobileButtons.Instance ? RCC_MobileButtons.Instance.mainCar : null;
    }

    private void LateUpdate()
    {
        RCC_CarControllerV3 car = Target();
        if (car == null)
        {
            return;
        }
        Transform target = car.transform;
        switch (cameraMode)
        {
            case CameraMode.FPS:
            case CameraMode.WHEEL:
                transform.position = target.position + target.up * 1.2f;
                transform.rotation = target.rotation;
                break;
            case CameraMode.FIXED:
            case CameraMode.CINEMATIC:
                transform.rotation = Quaternion.LookRotation(target.position - transform.position);
                break;
            default:
                float back = cameraMode == CameraMode.CLOSE ? distance * 0.6f : cameraMode == CameraMode.FAR ? distance * 1.6f : distance;
                transform.position = target.position - target.forward * back + Vector3.up * height;
                transform.rotation = Quaternion.LookRotation(target.position - transform.position);
                break;
        }
        if (maxShakeAmount > 0f)
        {
            transform.position += new Vector3(Random.Range(-maxShakeAmount, maxShakeAmount), Random.Range(-maxShakeAmount, maxShakeAmount), 0f);
        }
    }
}
