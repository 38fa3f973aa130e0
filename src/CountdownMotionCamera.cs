using UnityEngine;

/// <summary>
/// Drives the start countdown: orbits Racer with its own camera, swaps the markers each second,
/// fades the screen between shots, then hands back to the gameplay camera.
/// </summary>
public class CountdownMotionCamera : MonoBehaviour {

    public Texture2D fadeOutTexture;

    public float CountDownAnimationTime = 3f;

    public float fadeSpeed = 0.4f;

    public int drawDepth = -1000;

    public Transform Racer;

    /// <summary>
    /// -1 means no countdown has started; OnGUI draws nothing while it holds that value.
    /// </summary>
    private float Timer = -1;

    private float dir = 1f;

    private float alpha = 1f;

    /// <summary>
    /// Negative values fade toward transparent, positive toward opaque; scaled by fadeSpeed each
    /// GUI pass.
    /// </summary>
    private float fadeDir = -16;

    private bool PlayAnimation;

    public GameObject countdown_text_one,
                      countdown_text_two,
                      countdown_text_three,
                      countdown_text_go;

    public Camera motionCamera; // The camera we switch over to for the racer reveal.

    private GameObject mainCameraObject; // The gameplay camera

    /// <summary>
    /// Static, so it is shared by every instance and readable without a reference.
    /// </summary>
    public static float CountdownTimerFloat; // Used to take over the countdowntimer text in the GUI

    private bool m_timerUpdate; // Determines when the Timer should run

    /// <summary>
    /// The following vectors are used to position the small start countdown in times of multiplayer
    /// variable names are names defined by player spawns from game scene.
    /// </summary>

    private Vector3 oneRefVector = Vector3.zero;
    private Vector3 twoRefVector = Vector3.zero;
    private Vector3 threeRefVector = Vector3.zero;
    private Vector3 motionCamRefVector = Vector3.zero;
    public Transform spawnRefTransform;

    /// <summary>
    /// Aligns the motion cameras position and rotation according to the players current position/rotation
    /// </summary>
    private void alignTheCounterAcrossRacer()
    {
        // Stays zero without spawnRefTransform, so the camera and markers then sit exactly on
        // Racer.
        Vector3 CameraPositionOffset = Vector3.zero;

        if (Racer != null)
        {
            /// <summary>
            /// Calculating offsets and applying them to the main Camera
            /// </summary>
            if (spawnRefTransform != null)
            {
                // Offset of the spawn point from the scene-authored camera reference, reapplied
                // around Racer.
                CameraPositionOffset = spawnRefTransform.position - motionCamRefVector;
                /// Don't change the hight of the motion camera, only set the offsets to z-axis and x-axis
                /// we achieve better results on the x and z axis because of camera angle.
                CameraPositionOffset.y = 0;
                /// change the camera in a position on the left side of the player no matter where
                CameraPositionOffset.z = (CameraPositionOffset.z < 0) ? CameraPositionOffset.z * -1 : CameraPositionOffset.z;
            }

            transform.position = Racer.transform.position + CameraPositionOffset;

            /// The following code take care of the countdown text positions!

            /// <summary>
            /// Calculating offsets the for 3 counter and applying them to all text objects
            /// </summary>
            
            //Position adjustments for the counter "one"
            if (countdown_text_one != null)
            {
                if (spawnRefTransform != null)
                {
                    // The same CameraPositionOffset is overwritten per marker; without
                    // spawnRefTransform each marker takes Racer's position.
                    CameraPositionOffset = spawnRefTransform.position - oneRefVector;
                    CameraPositionOffset.y = 0.5f;
                }

                countdown_text_one.transform.position = Racer.transform.position + CameraPositionOffset;
            }

            //Position adjustments for the counter "two"
            if (countdown_text_two != null)
            {
                if (spawnRefTransform != null)
                {
                    CameraPositionOffset = spawnRefTransform.position - twoRefVector;
                    CameraPositionOffset.y = 0.5f;
                }

                countdown_text_two.transform.position = Racer.transform.position + CameraPositionOffset;
            }

            //Position adjustments for the counter "three"
            if (countdown_text_three != null)
            {
                if (spawnRefTransform != null)
                {
                    CameraPositionOffset = spawnRefTransform.position - threeRefVector;
                    CameraPositionOffset.y = 0.5f;
                }

                countdown_text_three.transform.position = Racer.transform.position + CameraPositionOffset;
            }
        }
    }

    /// <summary>
    /// Handler for RCEventHandler.MainRacerEnter; the parameter shadows the Racer field until
    /// assigned.
    /// </summary>
    public void StartCoundownCameraAnimaton( Transform Racer )
    {
        this.Racer = Racer;

        // Any value other than -1 enables the fade overlay in OnGUI.
        Timer = Time.time;

        if (GlobalMultiplayerValues.IsMultiplayer)
        {
            // Must run before StartAnimation so the markers are placed before the orbit begins.
            alignTheCounterAcrossRacer();
        }

        StartAnimation();
    }

    /// <summary>
    /// Handler for RCEventHandler.StartRace; can end the countdown early, though "go" is left as
    /// is.
    /// </summary>
    public void StartRace()
    {
        if (motionCamera != null)
        {
            motionCamera.enabled = false;
        }

        if (mainCameraObject != null)
        {
            mainCameraObject.SetActive(true);
        }

        if (countdown_text_one != null)
        {
            countdown_text_one.SetActive(false);
        }

        if (countdown_text_two != null)
        {
            countdown_text_two.SetActive(false);
        }

        if (countdown_text_three != null)
        {
            countdown_text_three.SetActive(false);
        }
    }

    private void StartAnimation()
    {
        PlayAnimation = true;

        if (motionCamera != null)
        {
            motionCamera.enabled = true; // We turn on the motioncamera at the start of animation.
        }

        if (mainCameraObject != null)
        {
            mainCameraObject.SetActive(false); // We turn off the gameplay camera at the start of animation.
        }

        if (countdown_text_one != null)
        {
            countdown_text_one.SetActive(true);
        }

        // Restarting at zero replays the whole sequence from the first shot.
        CountdownTimerFloat = 0.0f;

        m_timerUpdate = true;
    }

    private void Awake()
    {
        // Cached in Awake because Camera.main no longer finds it once it is deactivated in
        // StartAnimation.
        mainCameraObject = Camera.main.gameObject;
    }

    private void Start()
    {
        m_timerUpdate = false;

        // Requires a Camera on this object; without one this throws.
        transform.GetComponent<Camera>().fieldOfView = 30f; // We set a custom field of view for this camera.

        RCEventHandler.MainRacerEnter += StartCoundownCameraAnimaton;

        RCEventHandler.StartRace += StartRace;

        if (GlobalMultiplayerValues.IsMultiplayer)
        {
            // Reference points are captured once from scene layout; alignTheCounterAcrossRacer
            // measures offsets from them.
            motionCamRefVector = transform.position + new Vector3(20, 0f, 20f);

            if (countdown_text_one)
            {
                oneRefVector = countdown_text_one.transform.position;
            }
            if (countdown_text_two)
            {
                twoRefVector = countdown_text_two.transform.position;
            }
            if (countdown_text_three)
            {
                threeRefVector = countdown_text_three.transform.position;
            }
        }
    }

    private void Update()
    {
        TimerUpdate();

        if (!PlayAnimation || Racer == null)
            return;

        // Orbits at 15 degrees per second; dir flips to -1 at the third shot to reverse the orbit.
        transform.RotateAround(Racer.transform.position, dir * Vector3.up, 15 * Time.deltaTime);
        transform.LookAt(Racer);

        // After 4 s TimerUpdate stops, so this returns every frame and the block below stops
        // running.
        if (CountdownTimerFloat < 0f || CountdownTimerFloat > 4f)
            return;

        // Each 0.08 s window is a cut: marker swap, camera jump, fade. Short frames still hit it,
        // but a frame longer than 0.08 s can skip a cut.
        if (CountdownTimerFloat >= 0 && CountdownTimerFloat < 0.08f)
        {
            if (countdown_text_one != null)
            {
                countdown_text_one.SetActive(true);
            }

            alpha = 1f;

            // The cut happens after RotateAround and LookAt, so the camera looks at Racer again
            // only on the next frame.
            transform.position = new Vector3(Racer.transform.position.x + 4, Racer.transform.position.y + 6, Racer.transform.position.z - 14); // Set the camera position one.

        }
        else if (CountdownTimerFloat >= 0.08f && CountdownTimerFloat < 1f)
        {
            // At -1 * 0.4 the fade back in takes 2.5 s, longer than the 0.92 s window, so each
            // shot stays partly dimmed.
            fadeIn();
        }
        else if (CountdownTimerFloat >= 1f && CountdownTimerFloat < 1.08)
        {
            if (countdown_text_one != null)
            {
                countdown_text_one.SetActive(false);
            }

            if (countdown_text_two != null)
            {
                countdown_text_two.SetActive(true);
            }

            // fadeOut only sets direction; OnGUI ramps alpha up at 20 * 0.4 = 8 per second, about
            // 0.125 s to opaque.
            fadeOut();

            transform.position = new Vector3(Racer.transform.position.x - 10, Racer.transform.position.y + 8, Racer.transform.position.z + 14); // Set the camera position two.
        }
        else if (CountdownTimerFloat >= 1.08f && CountdownTimerFloat < 2f)
        {
            fadeIn();
        }
        else if (CountdownTimerFloat >= 2f && CountdownTimerFloat < 2.08)
        {
            if (countdown_text_two != null)
            {
                countdown_text_two.SetActive(false);
            }

            if (countdown_text_three != null)
            {
                countdown_text_three.SetActive(true);
            }

            fadeOut();

            transform.position = new Vector3(Racer.transform.position.x - 6, Racer.transform.position.y + 7, Racer.transform.position.z - 14); // Set the camera position three.

            dir = -1;
        }
        else if (CountdownTimerFloat >= 2.08f && CountdownTimerFloat < 3f)
        {
            fadeIn();
        }
        else if (CountdownTimerFloat >= 3f && CountdownTimerFloat < 3.08)
        {
            if (countdown_text_three != null)
            {
                countdown_text_three.SetActive(false);
            }

            if (countdown_text_go != null)
            {
                countdown_text_go.SetActive(true);
            }

            fadeOut();

            // Camera hands over at 3 s while the "go" marker stays up until past 3.08 s.
            if (motionCamera != null)
            {
                motionCamera.enabled = false;
            }

            if (mainCameraObject != null)
            {
                mainCameraObject.SetActive(true);
            }
        }
        else if (CountdownTimerFloat > 3.08f)
        {
            // Clearing Timer stops OnGUI drawing, so the overlay vanishes at once regardless of
            // alpha.
            PlayAnimation = false;
            Timer = -1f;
            if (countdown_text_go != null)
            {
                countdown_text_go.SetActive(false);
            }
            fadeIn();
        }

        // While paused, hide "go" and darken; OnGUI then pins alpha to 0.3.
        if(Time.timeScale == 0)
        {
            if (countdown_text_go != null)
            {
                countdown_text_go.SetActive(false);
            }

            fadeOut();
        }
    }

    private void TimerUpdate()
    {
        if (!m_timerUpdate)
            return;

        CountdownTimerFloat += Time.deltaTime; // Updating the countdown timer

        // Stops at 4 s, so the value settles just above 4 and stays there until the next start.
        if(CountdownTimerFloat >= 4f)
        {
            m_timerUpdate = false;
        }
    }

    void fadeIn()
    {
        fadeDir = -1;

    }

    void fadeOut()
    {
        fadeDir = 20;

    }

    private void OnGUI()
    {

        // Exact compare is safe here because Timer is only ever assigned -1 or Time.time.
        if (Timer == -1 || Racer == null)
            return;

        alpha += fadeDir * fadeSpeed * Time.deltaTime;

        alpha = Mathf.Clamp01(alpha);

        // Time.deltaTime is zero while paused, so alpha would freeze; a fixed dim overlay is used
        // instead.
        if (Time.timeScale <= 0)
        {
            alpha = 0.3f;
        }

        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
        // Lower depth draws on top of other OnGUI content.
        GUI.depth = drawDepth;

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
    }

    private void OnDestroy()
    {
        // Static events hold this instance; unsubscribing stops calls on a destroyed object.
        RCEventHandler.MainRacerEnter -= StartCoundownCameraAnimaton;

        RCEventHandler.StartRace -= StartRace;
    }
}
