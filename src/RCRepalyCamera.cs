/*
 * Follows a racer supplied by the MainRacerEnter event or by PlayReplayCamera and, while its child
 * camera is enabled, runs one scripted shot per LateUpdate. All shot methods share one state
 * machine. Each adds frame time to TimeCountCameraSwitch and places the camera once while
 * m_Camswitch is false. It may then pan, zoom or aim at the racer, and when its duration runs out
 * it clears the timer and flag and calls get_random for the next number. Releasing Tab ends the
 * current shot early the same way. Offsets are world-space vectors added to the racer's position,
 * so they ignore which way the car faces.
 */
using System;
using UnityEngine;

/// <summary>
/// Replay camera that places its child camera at fixed offsets from the racer and cycles shot
/// numbers every few seconds; LateUpdate plays the shot that m_RandomCamera names (1 to 17).
/// </summary>
public class RCRepalyCamera : MonoBehaviour 
{
	[Header("Debug values not edit:")]
	public Camera m_Camera;
	public GameObject m_CameraGameObject;
	/// <summary>
	/// False means the current shot has not placed the camera yet. Each shot sets it true after
	/// placement and back to false when it hands over.
	/// </summary>
	public bool m_Camswitch;
	public bool m_IsRandom;
	/// <summary>
	/// Seconds spent in the current shot, reset to 0 at every hand-over.
	/// </summary>
	public float TimeCountCameraSwitch;
	/// <summary>
	/// Candidate shot number drawn in get_random.
	/// </summary>
	public int temp;
	public int m_RandomCamera;
	/// <summary>
	/// True between a Tab press and its release.
	/// </summary>
	public bool m_ManualSwitch;
	public bool isRepaly;
	public Transform m_Racer;
	Camera MyCam;

	void Start()
	{
		this.m_ManualSwitch = false;
		this.temp = 0;
		if (this.m_IsRandom)
		{
			// Integer Random.Range excludes the upper bound, so this yields 1 to 17, matching the
			// switch cases.
			this.m_RandomCamera = UnityEngine.Random.Range(1, 18);
		}
		else
		{
			this.m_RandomCamera = 1;
		}
		// GetComponentInChildren also checks this object itself. The camera found here is the one
		// every shot moves.
		this.m_Camera = base.GetComponentInChildren<Camera>();
		this.m_CameraGameObject = this.m_Camera.gameObject;
		this.m_Camswitch = false;
		// Start subscribes and OnDestroy unsubscribes, so the static event stops calling this
		// object once it is destroyed.
		RCEventHandler.MainRacerEnter += OnMainRacerEnter;

		TimeCountCameraSwitch = 0f;
	}

	private void OnMainRacerEnter(Transform Racer)
	{
		this.m_Racer = Racer;	
		// Only snaps to the racer; unlike PlayReplayCamera, it does not parent this object to it.
		transform.position = m_Racer.transform.position;
	}

	void OnDestroy()
	{
		RCEventHandler.MainRacerEnter -= OnMainRacerEnter;
	}

	void OnEnable()
	{
		if(m_Racer)
			transform.position = m_Racer.transform.position;

	}

	private void SetupSmoothFollowComponent(Transform carTransTarget)
	{
		// Expects a parent carrying SmoothFollow and points that component's target at the given
		// car.
		Transform parent = base.transform.parent;
		if (!parent)
		{
			Debug.LogError("RCRepalyCamera : SetupSmoothFollowComponent : this object name = " + base.transform.name + " need have Parrent GameObject with smooth follow component.");
		}
		SmoothFollow component = parent.GetComponent<SmoothFollow>();
		component.target = carTransTarget;
	}

    void SetCameraEnable(bool isEnabled)
    {
        // Looks the camera up on first use and caches it. The error is logged on any call that
        // finds the cache empty, including the call that then fills it.
        if(!MyCam)
        {
            MyCam = m_CameraGameObject.GetComponent<Camera>();
            Debug.LogError("RCRepalyCamera : SetCameraEnable : " + isEnabled + " MyCam == NULL");
        }

        if(MyCam)
        {
            MyCam.enabled = isEnabled;
        }
    }

    void LateUpdate()
	{
        // Nothing runs until a camera has been found, it is enabled and a racer is known, so the
        // shot timer does not advance while the camera is off.
        if (!m_Camera)
        {
            return;
        }

        if (!m_Camera.enabled || m_Racer == null)
		{
			return;
		}

        if (Input.GetKeyDown(KeyCode.Tab) && !this.m_ManualSwitch)
        {
            this.m_ManualSwitch = true;
        }
        // Holding Tab does not pause the shot; only the release acts. It clears the timer and
        // placement flag and restores the 60-degree field of view a zoom shot may have changed. It
        // also advances the shot number, so the switch below sets up the next shot in this same
        // frame.
        if (Input.GetKeyUp(KeyCode.Tab) && this.m_ManualSwitch)
        {
            this.m_ManualSwitch = false;
            this.TimeCountCameraSwitch = 0f;
            this.m_Camswitch = false;
            this.m_CameraGameObject.GetComponent<Camera>().fieldOfView = 60f;
            this.get_random();
        }
        // Numbers outside 1 to 17 match no case, so nothing moves and the timer stays still.
        switch (this.m_RandomCamera)
        {
        case 1:
            this.pansideways(this.m_CameraGameObject);
            break;
        case 2:
            this.panfront(this.m_CameraGameObject);
            break;
        case 3:
            this.panrear(this.m_CameraGameObject);
            break;
        case 4:
            this.rear_right_back_static(this.m_CameraGameObject);
            break;
        case 5:
            this.rear_left_back_static(this.m_CameraGameObject);
            break;
        case 6:
            this.front(this.m_CameraGameObject);
            break;
        case 7:
            this.rear(this.m_CameraGameObject);
            break;
        case 8:
            this.bottom_left_top_right_front(this.m_CameraGameObject);
            break;
        case 9:
            this.top_left_bottom_right_front(this.m_CameraGameObject);
            break;
        case 10:
            this.top_left_bottom_right_rear(this.m_CameraGameObject);
            break;
        case 11:
            this.bottom_left_top_right_rear(this.m_CameraGameObject);
            break;
        case 12:
            this.driver(this.m_CameraGameObject);
            break;
        case 13:
            this.bottm_left_mid_bottom_right_front(this.m_CameraGameObject);
            break;
        case 14:
            this.top_left_bottom_right_front_zoom_in(this.m_CameraGameObject);
            break;
        case 15:
            this.top_left_bottom_right_front_zoom_out(this.m_CameraGameObject);
            break;
        case 16:
            this.bottom_left_top_right_front_zoom_in(this.m_CameraGameObject);
            break;
        case 17:
            this.bottom_left_top_right_front_zoom_out(this.m_CameraGameObject);
            break;
        }
    }

	public void get_random()
	{
		if (this.m_IsRandom)
		{
			// In random mode the first draw covers 1 to 17, and a repeat of the current shot is
			// redrawn from Range(1, 3), which gives only 1 or 2. For example, with current 5 and a
			// first draw of 5, the redraw gives 1 or 2. If the current shot is 1, the loop runs
			// until it draws 2.
			this.temp = UnityEngine.Random.Range(1, 18);
			while (this.m_RandomCamera == this.temp)
			{
				this.temp = UnityEngine.Random.Range(1, 3);
			}
			this.m_RandomCamera = this.temp;
		}
		else if (this.m_RandomCamera == 17)
		{
			this.m_RandomCamera = 1;
		}
		else
		{
            this.m_RandomCamera++;
		}
	}
    
	private void pansideways(GameObject c1)
	{
		this.TimeCountCameraSwitch += Time.deltaTime;
		if (!this.m_Camswitch)
		{

            // Placed 5 units back on both x and z and 1.5 up, facing world +x with yaw 90. This
            // shot holds still for 8 seconds.
            this.m_CameraGameObject.transform.position = this.m_Racer.position + new Vector3(-5f, 1.5f, -5f);
			this.m_CameraGameObject.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			this.m_Camswitch = true;
		}
		if (this.TimeCountCameraSwitch >= 8f)
		{
			this.TimeCountCameraSwitch = 0f;
			this.m_Camswitch = false;
			this.get_random();
		}
	}

	private void panfront(GameObject c1)
	{
		this.TimeCountCameraSwitch += Time.deltaTime;
		if (!this.m_Camswitch)
		{
            // Yaw 180 faces world -z, back toward the racer from 5 units ahead on z.
            this.m_CameraGameObject.transform.position = this.m_Racer.position + new Vector3(3f, 1.5f, 5f);
			this.m_CameraGameObject.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			this.m_Camswitch = true;
		}
		if (this.TimeCountCameraSwitch < 8f)
		{
			// Translate defaults to local space, so this slides along the camera's own right axis
			// by 0.01 units per frame. The speed depends on frame rate: at 60 fps it is about 0.6
			// units per second, or 4.8 units over 8 seconds.
			this.m_CameraGameObject.transform.Translate(0.01f, 0f, 0f);
		}
		else
		{
			this.TimeCountCameraSwitch = 0f;
			this.m_Camswitch = false;
			this.get_random();
		}
	}

	private void panrear(GameObject c1)
	{
		this.TimeCountCameraSwitch += Time.deltaTime;
		if (!this.m_Camswitch)
		{
            this.m_CameraGameObject.transform.position = this.m_Racer.position + new Vector3(3f, 1.5f, -5f);
			this.m_CameraGameObject.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			this.m_Camswitch = true;
		}
		if (this.TimeCountCameraSwitch < 8f)
		{
			// Yaw 0 faces world +z toward the racer from behind, and the negative step slides the
			// camera toward its local left.
			this.m_CameraGameObject.transform.Translate(-0.01f, 0f, 0f);
		}
		else
		{
			this.TimeCountCameraSwitch = 0f;
			this.m_Camswitch = false;
			this.get_random();
		}
	}

	private void rear_right_back_static(GameObject c1)
	{
		this.TimeCountCameraSwitch += Time.deltaTime;
		if (!this.m_Camswitch)
		{
            this.m_CameraGameObject.transform.position = this.m_Racer.position + new Vector3(4f, 2f, -4f);
			this.m_CameraGameObject.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			this.m_Camswitch = true;
		}
		if (this.TimeCountCameraSwitch < 5f)
		{
            // The camera stays at its start spot but re-aims at the racer's current position every
            // frame for 5 seconds.
            this.m_CameraGameObject.transform.LookAt(this.m_Racer);
		}
		else
		{
			this.TimeCountCameraSwitch = 0f;
			this.m_Camswitch = false;
			this.get_random();
		}
	}

	private void rear_left_back_static(GameObject c1)
	{
		this.TimeCountCameraSwitch += Time.deltaTime;
		if (!this.m_Camswitch)
		{
            // Mirror of shot 4 on the other side, using x -4 instead of +4.
            this.m_CameraGameObject.transform.position = this.m_Racer.position + new Vector3(-4f, 2f, -4f);
			this.m_CameraGameObject.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			this.m_Camswitch = true;
		}
		if (this.TimeCountCameraSwitch < 5f)
		{
            this.m_CameraGameObject.transform.LookAt(this.m_Racer);
		}
		else
		{
			this.TimeCountCameraSwitch = 0f;
			this.m_Camswitch = false;
			this.get_random();
		}
	}

	private void front(GameObject c1)
	{
		this.TimeCountCameraSwitch += Time.deltaTime;
		if (!this.m_Camswitch)
		{
            // Fixed shot 7 units ahead of the racer on z, facing back at it, with no movement for
            // 5 seconds.
            this.m_CameraGameObject.transform.position = this.m_Racer.position + new Vector3(0f, 2f, 7f);
			this.m_CameraGameObject.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			this.m_Camswitch = true;
		}
		if (this.TimeCountCameraSwitch >= 5f)
		{
			this.TimeCountCameraSwitch = 0f;
			this.m_Camswitch = false;
			this.get_random();
		}
	}

	private void rear(GameObject c1)
	{
		this.TimeCountCameraSwitch += Time.deltaTime;
		if (!this.m_Camswitch)
		{
            this.m_CameraGameObject.transform.position = this.m_Racer.position + new Vector3(0f, 2f, -7f);
			this.m_CameraGameObject.transform.rotation = Quaternion.Euler(0f, 0f, 0f);

            // Shots 7 to 17 also enable the camera during setup; shots 1 to 6 leave its enabled
            // state as it is.
            SetCameraEnable(true);

			this.m_Camswitch = true;
		}
		if (this.TimeCountCameraSwitch >= 5f)
		{
			this.TimeCountCameraSwitch = 0f;
			this.m_Camswitch = false;
			this.get_random();
		}
	}

	private void bottom_left_top_right_front(GameObject c1)
	{
		this.TimeCountCameraSwitch += Time.deltaTime;
		if (!this.m_Camswitch)
		{
            // Starts low, 0.5 up, ahead of the racer. The step below adds 0.005 on local y per
            // frame while sliding sideways, so the camera climbs for 6 seconds.
            this.m_CameraGameObject.transform.position = this.m_Racer.position + new Vector3(3f, 0.5f, 5f);
			this.m_CameraGameObject.transform.rotation = Quaternion.Euler(0f, 180f, 0f);

            SetCameraEnable(true);

			this.m_Camswitch = true;
		}
		if (this.TimeCountCameraSwitch < 6f)
		{
			this.m_CameraGameObject.transform.Translate(0.01f, 0.005f, 0f);
		}
		else
		{
			this.TimeCountCameraSwitch = 0f;
			this.m_Camswitch = false;
			this.get_random();
		}
	}

	private void top_left_bottom_right_front(GameObject c1)
	{
		this.TimeCountCameraSwitch += Time.deltaTime;
		if (!this.m_Camswitch)
		{
            this.m_CameraGameObject.transform.position = this.m_Racer.position + new Vector3(3f, 3f, 5f);
			this.m_CameraGameObject.transform.rotation = Quaternion.Euler(0f, 180f, 0f);

            SetCameraEnable(true);

			this.m_Camswitch = true;
		}
		if (this.TimeCountCameraSwitch < 7f)
		{
			// Mirrors the climb: it starts 3 up and drops 0.005 per frame on local y for 7
			// seconds.
			this.m_CameraGameObject.transform.Translate(0.01f, -0.005f, 0f);
		}
		else
		{
			this.TimeCountCameraSwitch = 0f;
			this.m_Camswitch = false;
			this.get_random();
		}
	}

	private void top_left_bottom_right_rear(GameObject c1)
	{
		this.TimeCountCameraSwitch += Time.deltaTime;
		if (!this.m_Camswitch)
		{
            // The same descending pan seen from behind, starting at x -3 and z -5 with yaw 0.
            this.m_CameraGameObject.transform.position = this.m_Racer.position + new Vector3(-3f, 3f, -5f);
			this.m_CameraGameObject.transform.rotation = Quaternion.Euler(0f, 0f, 0f);

            SetCameraEnable(true);

			this.m_Camswitch = true;
		}
		if (this.TimeCountCameraSwitch < 7f)
		{
			this.m_CameraGameObject.transform.Translate(0.01f, -0.005f, 0f);
		}
		else
		{
			this.TimeCountCameraSwitch = 0f;
			this.m_Camswitch = false;
			this.get_random();
		}
	}

	private void bottom_left_top_right_rear(GameObject c1)
	{
		this.TimeCountCameraSwitch += Time.deltaTime;
		if (!this.m_Camswitch)
		{
            this.m_CameraGameObject.transform.position = this.m_Racer.position + new Vector3(-3f, 0.5f, -5f);
			this.m_CameraGameObject.transform.rotation = Quaternion.Euler(0f, 0f, 0f);

            SetCameraEnable(true);

			this.m_Camswitch = true;
		}
		if (this.TimeCountCameraSwitch < 6f)
		{
			this.m_CameraGameObject.transform.Translate(0.01f, 0.005f, 0f);
		}
		else
		{
			this.TimeCountCameraSwitch = 0f;
			this.m_Camswitch = false;
			this.get_random();
		}
	}

	private void driver(GameObject c1)
	{
		this.TimeCountCameraSwitch += Time.deltaTime;
		if (!this.m_Camswitch)
		{
            // Placed once, 2 units above the racer's position at shot start and facing +z, then
            // left unchanged for 6 seconds.
            this.m_CameraGameObject.transform.position = this.m_Racer.position + new Vector3(0f, 2f, 0f);
			this.m_CameraGameObject.transform.rotation = Quaternion.Euler(0f, 0f, 0f);

            SetCameraEnable(true);

			this.m_Camswitch = true;
		}
		if (this.TimeCountCameraSwitch >= 6f)
		{
			this.TimeCountCameraSwitch = 0f;
			this.m_Camswitch = false;
			this.get_random();
		}
	}

	private void bottm_left_mid_bottom_right_front(GameObject c1)
	{
		this.TimeCountCameraSwitch += Time.deltaTime;
		if (!this.m_Camswitch)
		{
            this.m_CameraGameObject.transform.position = this.m_Racer.position + new Vector3(3f, 1.5f, 5f);
			this.m_CameraGameObject.transform.rotation = Quaternion.Euler(0f, 180f, 0f);

            SetCameraEnable(true);

			this.m_Camswitch = true;
		}
		if (this.TimeCountCameraSwitch < 4f)
		{
            // Yaw 180 makes local right point to world -x, so the camera travels toward smaller x.
            // It rises while still on the racer's +x side and descends once its x is at or below
            // the racer's.
            if(m_CameraGameObject.transform.position.x > m_Racer.position.x)
            {
                this.m_CameraGameObject.transform.Translate(0.01f, 0.005f, 0f);
            }
            else
            {
                this.m_CameraGameObject.transform.Translate(0.01f, -0.005f, 0f);
            }
			
		}
		else
		{
			this.TimeCountCameraSwitch = 0f;
			this.m_Camswitch = false;
			this.get_random();
		}
	}

	private void top_left_bottom_right_front_zoom_in(GameObject c1)
	{
		this.TimeCountCameraSwitch += Time.deltaTime;
		if (!this.m_Camswitch)
		{
			this.m_CameraGameObject.transform.position = this.m_Racer.position + new Vector3(3f, 3f, 5f);
			this.m_CameraGameObject.transform.rotation = Quaternion.Euler(0f, 180f, 0f);

            SetCameraEnable(true);

			this.m_Camswitch = true;
		}
		if (this.TimeCountCameraSwitch < 6f)
		{
			// Field of view drops 0.1 per frame from its current value, normally 60. About 360
			// frames at 60 fps take it to roughly 24 before the end resets it.
			this.m_CameraGameObject.GetComponent<Camera>().fieldOfView -= 0.1f;
			this.m_CameraGameObject.transform.Translate(0.01f, -0.005f, 0f);
            // Re-aiming every frame keeps the racer in view, and because rotation changes, the
            // next Translate follows the new local axes.
            this.m_CameraGameObject.transform.LookAt(m_Racer);
		}
		else
		{
			this.TimeCountCameraSwitch = 0f;
			this.m_Camswitch = false;
			// Restores 60 so the next shot starts from the default field of view.
			this.m_CameraGameObject.GetComponent<Camera>().fieldOfView = 60f;
			this.get_random();
		}
	}

	private void top_left_bottom_right_front_zoom_out(GameObject c1)
	{
		this.TimeCountCameraSwitch += Time.deltaTime;
		if (!this.m_Camswitch)
		{
			// Zoom-out shots start narrow at 20 degrees and widen. At +0.1 per frame this one
			// reaches about 56 after 6 seconds at 60 fps.
			this.m_CameraGameObject.GetComponent<Camera>().fieldOfView = 20f;
			this.m_CameraGameObject.transform.position = this.m_Racer.position + new Vector3(3f, 3f, 5f);
			this.m_CameraGameObject.transform.rotation = Quaternion.Euler(0f, 180f, 0f);

            SetCameraEnable(true);

			this.m_Camswitch = true;
		}
		if (this.TimeCountCameraSwitch < 6f)
		{
			this.m_CameraGameObject.GetComponent<Camera>().fieldOfView += 0.1f;
			this.m_CameraGameObject.transform.Translate(0.01f, -0.005f, 0f);
            this.m_CameraGameObject.transform.LookAt(m_Racer);
		}
		else
		{
			this.TimeCountCameraSwitch = 0f;
			this.m_Camswitch = false;
			this.m_CameraGameObject.GetComponent<Camera>().fieldOfView = 60f;
			this.get_random();
		}
	}

	private void bottom_left_top_right_front_zoom_in(GameObject c1)
	{
		this.TimeCountCameraSwitch += Time.deltaTime;
		if (!this.m_Camswitch)
		{
            this.m_CameraGameObject.transform.position = this.m_Racer.position + new Vector3(3f, 1.5f, 5f);
			this.m_CameraGameObject.transform.rotation = Quaternion.Euler(0f, 180f, 0f);

            SetCameraEnable(true);

			this.m_Camswitch = true;
		}
		if (this.TimeCountCameraSwitch < 6f)
		{
			this.m_CameraGameObject.GetComponent<Camera>().fieldOfView -= 0.1f;
			this.m_CameraGameObject.transform.Translate(0.01f, 0.005f, 0f);
            this.m_CameraGameObject.transform.LookAt(m_Racer);
		}
		else
		{
			this.TimeCountCameraSwitch = 0f;
			this.m_Camswitch = false;
			this.m_CameraGameObject.GetComponent<Camera>().fieldOfView = 60f;
			this.get_random();
		}
	}

	private void bottom_left_top_right_front_zoom_out(GameObject c1)
	{
		this.TimeCountCameraSwitch += Time.deltaTime;
		if (!this.m_Camswitch)
		{
			this.m_CameraGameObject.GetComponent<Camera>().fieldOfView = 20f;
            this.m_CameraGameObject.transform.position = this.m_Racer.position + new Vector3(3f, 1.5f, 5f);
			this.m_CameraGameObject.transform.rotation = Quaternion.Euler(0f, 180f, 0f);

            SetCameraEnable(true);

			this.m_Camswitch = true;
		}
		if (this.TimeCountCameraSwitch < 6f)
		{
			// This variant widens twice as fast, reaching about 20 + 0.2 × 360 = 92 degrees at 60
			// fps.
			this.m_CameraGameObject.GetComponent<Camera>().fieldOfView += 0.2f;
			this.m_CameraGameObject.transform.Translate(0.01f, 0.005f, 0f);
            this.m_CameraGameObject.transform.LookAt(m_Racer);
		}
		else
		{
			this.TimeCountCameraSwitch = 0f;
			this.m_Camswitch = false;
			this.m_CameraGameObject.GetComponent<Camera>().fieldOfView = 60f;
			this.get_random();
		}
	}

	public void PlayReplayCamera(Transform Racer)
	{
		this.m_Racer = Racer;
		// Parenting to the racer makes this object and its child camera move with the car; the
		// position is then snapped onto the racer.
		base.transform.parent = this.m_Racer;
		base.transform.position = m_Racer.transform.position;
	}


}
