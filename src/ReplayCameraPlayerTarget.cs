/*
 * Makes this object follow a target's position and rotation each frame, easing toward them. It
 * snaps to the target when enabled, so following starts from the target's pose.
 */
using UnityEngine;

public class ReplayCameraPlayerTarget : MonoBehaviour
{
    [Header("Debug values:")]
    public Transform     CurrentsTarget;

    public float speedOfFollow = 5.0f;
    public float speedOfrotation = 1.0f;

    public void SetTarget(Transform target)
    {
        CurrentsTarget = target;
    }

    void UpadeTransform()
    {
        if (!CurrentsTarget)
        {
            return;
        }

        // The fraction per frame is deltaTime times speed. With speedOfFollow at 5 and 60 fps,
        // each frame covers about 8% of the remaining gap.
        transform.position = Vector3.Lerp(transform.position, CurrentsTarget.position, Time.deltaTime * speedOfFollow);
        transform.rotation = Quaternion.Lerp(transform.rotation, CurrentsTarget.rotation, Time.deltaTime * speedOfrotation);
       
    }


    private void OnEnable()
    {
        if (CurrentsTarget)
        {
            transform.position = CurrentsTarget.position;
            transform.rotation = CurrentsTarget.rotation;
        }
    }

    void Update()
    {
        UpadeTransform();
    }

}
