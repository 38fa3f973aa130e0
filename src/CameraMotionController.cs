/*
 * Moves the home-screen camera to a preset transform, or to a point aimed at a character, then
 * raises the matching RCEventHandler screen event when the move ends. Every public entry point
 * starts its own coroutine, and none stops an earlier one. If calls overlap, each running move
 * keeps writing the camera transform and fires its own event when done.
 */
using UnityEngine;
using System.Collections;

public class CameraMotionController : MonoBehaviour
{

    public GameObject m_Camera;//This will be a reference for the camera

    public Transform m_DeafultCameraTransform;
    public Transform m_CarSelectTransform;
    public Transform m_LevelSelectTransform;
    public Transform m_settingsTransform;

    /// <summary>
    /// When false, Start snaps the camera to the default pose and fires no event. When true, it
    /// animates there at startAnimSpeed and fires the menu event on arrival.
    /// </summary>
    public bool isAnimatingOnStart;

    /// <summary>
    /// Progress gained per second: 0.5 gives a 2 s move and 0.2 gives a 5 s move.
    /// </summary>
    public float animSpeed = 0.5f;
    public float startAnimSpeed = 0.2f;

    /// <summary>
    /// Tells triggerScreenEvents which event to fire. ROOMDETAIL has no case of its own and falls
    /// through to the menu event.
    /// </summary>
    enum HomeScreens
    {
        HOME,
        SETTINGS,
        AVATAR,
        VEHICLE,
        LEVEL,
        ROOMDETAIL,
    }


    void Start()
    {
        if (!isAnimatingOnStart)
        {
            m_Camera.transform.position = m_DeafultCameraTransform.position;
            m_Camera.transform.rotation = m_DeafultCameraTransform.rotation;
        }
        else
        {
            OnStartCameraMotion();
        }
    }

    void Update()
    {

    }

    public void OnStartCameraMotion()
    {
        StartCoroutine(switchCamera(m_DeafultCameraTransform, startAnimSpeed, HomeScreens.HOME));
    }

    public void OnBacktoDefaultCameraTransform()
    {
        StartCoroutine(switchCamera(m_DeafultCameraTransform, animSpeed, HomeScreens.HOME));
    }

    public void OnCarSelect()
    {


        StartCoroutine(switchCamera(m_CarSelectTransform, animSpeed, HomeScreens.VEHICLE));

    }

    public void OnCharacterSelection(Vector3 cameraPosition, Transform characterTransform)
    {
        StartCoroutine(switchCameraLookat(cameraPosition, characterTransform, animSpeed, HomeScreens.AVATAR));
    }

    public void OnLevelSelect()
    {

        StartCoroutine(switchCamera(m_LevelSelectTransform, animSpeed, HomeScreens.LEVEL));

    }

    public void OnSettingsSelect()
    {

        StartCoroutine(switchCamera(m_settingsTransform, animSpeed, HomeScreens.SETTINGS));

    }

    /// <summary>
    /// Interpolates from the pose captured when the call starts, so position and rotation change
    /// linearly toward the destination. Progress grows by deltaTime × speed after each end-of-frame
    /// wait. For example, speed 0.5 at 60 fps adds about 0.0083 per frame, about 120 frames in all.
    /// The loop exits before progress reaches exactly 1, so the destination pose is set explicitly
    /// afterwards.
    /// </summary>
    IEnumerator switchCamera(Transform destinationTransform, float animationSpeed, HomeScreens movedToScreen)
    {

        Vector3 pos = m_Camera.transform.position;
        Quaternion rot = m_Camera.transform.rotation;

        float progress = 0;


        while (progress < 1)
        {

            m_Camera.transform.position = Vector3.Lerp(pos, destinationTransform.position, progress);
            m_Camera.transform.rotation = Quaternion.Lerp(rot, destinationTransform.rotation, progress);


            yield return new WaitForEndOfFrame();

            progress += Time.deltaTime * animationSpeed;
        }

        m_Camera.transform.position = destinationTransform.position;
        m_Camera.transform.rotation = destinationTransform.rotation;

        triggerScreenEvents(movedToScreen);

    }

    /// <summary>
    /// Switches the camera to the character slection position and keeps pointing at the character you want to select
    /// </summary>
    /// <returns></returns>
    IEnumerator switchCameraLookat(Vector3 destinationPosition, Transform targetTransform, float animationSpeed, HomeScreens movedToScreen)
    {

        Vector3 pos = m_Camera.transform.position;
        Quaternion rot = m_Camera.transform.rotation;

        float progress = 0;


        while (progress < 1)
        {

            // Only position is interpolated. LookAt recomputes the rotation every frame, so the
            // camera stays aimed at the character even if it moves.
            m_Camera.transform.position = Vector3.Lerp(pos, destinationPosition, progress);
            m_Camera.transform.LookAt(targetTransform);

            yield return new WaitForEndOfFrame();

            progress += Time.deltaTime * animationSpeed;
        }

        // Fixes the final position and aim after the loop, because progress never lands exactly on
        // 1.
        m_Camera.transform.position = destinationPosition;
        m_Camera.transform.LookAt(targetTransform);

        triggerScreenEvents(movedToScreen);
    }

    /// <summary>
    /// Maps each screen to one RCEventHandler trigger. Any value without a case raises the menu
    /// event.
    /// </summary>
    private void triggerScreenEvents(HomeScreens moveToTheScreen)
    {
        switch (moveToTheScreen)
        {
            case HomeScreens.HOME:
                RCEventHandler.TriggerToMenuEvent();
                break;
            case HomeScreens.AVATAR:
                RCEventHandler.TriggerToAvatarEvent();
                break;
            case HomeScreens.LEVEL:
                RCEventHandler.TriggerToLevelEvent();
                break;
            case HomeScreens.SETTINGS:
                RCEventHandler.TriggerToSettingsEvent();
                break;
            case HomeScreens.VEHICLE:
                RCEventHandler.TriggerToVehicleEvent();
                break;
            default:
                RCEventHandler.TriggerToMenuEvent();
                break;
        }
    }
}
