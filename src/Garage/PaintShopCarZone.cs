/*
 * Controls the paint-shop platform around the displayed car. As a singleton it can show or hide
 * the whole zone, move it to one of two anchor transforms by vehicle type, and tint a platform
 * sprite and a particle system by color name. Color names are looked up in two inspector arrays,
 * falling back to cyan with an error log. Tinting briefly activates the platform object, and a
 * coroutine switches it off after HideDelay seconds. Each frame the zone either spins at speed
 * degrees per second or, when touch rotation is allowed, first settles its yaw at 35 degrees and
 * then follows mouse drags.
 */
using UnityEngine;
using System.Collections;

namespace Garage
{
	public class PaintShopCarZone : MonoBehaviour 
	{
		/// <summary>
		/// Pairs a color name with the color shown for it; when names repeat, the first matching
		/// entry wins.
		/// </summary>
		[System.Serializable]
		public struct ColorAssociation
		{
			public string name;
			public Color color;
		}

		//just singltone
		public static PaintShopCarZone Instance;

		public Transform PivotForHideAll;
		public ColorAssociation[] ColorsVisualsSprite;
		public ColorAssociation[] ColorsParticles;

		[Header("Reposition all zone")] 
		public Transform ZonePosWhen_CARS;
		public Transform ZonePosWhen_TRUCKS;
		public ParticleSystem CarZoneParticle;

		[Header("Colors select visual")]
		public GameObject PivotPlatformColor;
		/// <summary>
		/// Cached in Awake from PivotPlatformColor's hierarchy; if it is null, tinting only logs an
		/// error.
		/// </summary>
		private SpriteRenderer PlatformColorSprite;

		[Header("Please select disable time li at in animator")]
		public float HideDelay = 1f;

		private float _sensitivity, Speed=20;
        private Vector3 _mouseReference, _mouseOffset, _rotation;
        /// <summary>
        /// isCarRoteted is set true once the yaw settles near 35 degrees and is never cleared in
        /// this class, so the settling step runs only once.
        /// </summary>
        private bool _isRotating, isCarRoteted;

		/// <summary>
		/// Chooses between mouse-drag mode and automatic spinning; Start sets it to false.
		/// </summary>
		private bool _isAllowTouchRotation;
		public float speed = 1;

		//Show or hide ALL 
		public void ShowPaintShopZone(bool isShow)
		{
			Debug.Log("PaintShopCarZone : ShowPaintShopZone : isHided = "+isShow);

			if (PivotForHideAll)
			{
				PivotForHideAll.gameObject.SetActive(isShow);
			}
			else
			{
				Debug.LogError("PaintShopCarZone : ShowPaintShopZone : PivotForHideAll == null");
			}
		}
		
		#region REPOSITION
		public void RefreshZonePosition(VechicleType type)
		{
			// The default enum value, Rovers, Trucks and ElectricVehicles use the cars anchor,
			// Hovercrafts use the trucks anchor with an error log, and any other value leaves the
			// zone where it is.
			Debug.Log("PaintShopCarZone : RefreshZonePosition : type = "+type);

			if(type == default(VechicleType))
			{
				SetPositionCars ();
			}

			if(type == VechicleType.Rovers)
			{
				SetPositionCars ();
			}

			if(type == VechicleType.Trucks)
			{
				SetPositionCars ();
			}

			if(type == VechicleType.ElectricVehicles)
			{
				SetPositionCars ();
			}

			if(type == VechicleType.Hovercrafts)
			{
				Debug.LogError("PaintShopCarZone : RefreshZonePosition : Hovercrafts WARNING THIS CODE, pos");
				SetPositionTrucks ();
			}
		}

		public void SetPositionCars()
		{
			Debug.Log("PaintShopCarZone : SetPositionCars");
			if (ZonePosWhen_CARS == null)
			{
				Debug.LogError("PaintShopCarZone : SetPositionCars : ZonePosWhen_CARS == null");
				return;
			}

			// Copies both world position and rotation, so the anchor fully defines the zone's
			// pose; a missing anchor keeps the previous pose.
			transform.position = ZonePosWhen_CARS.position;
			transform.rotation = ZonePosWhen_CARS.rotation;
		}

		public void SetPositionTrucks()
		{
			Debug.Log("PaintShopCarZone : SetPositionTrucks");
			if (ZonePosWhen_TRUCKS == null)
			{
				Debug.LogError("PaintShopCarZone : SetPositionCars : ZonePosWhen_TRUCKS == null");
				return;
			}

			transform.position = ZonePosWhen_TRUCKS.position;
			transform.rotation = ZonePosWhen_TRUCKS.rotation;
		}
		#endregion

		//COLOR
		private Color GetColorAssotisationForSprite (string ColorName)
		{
			// Cyan is returned, with an error log, when no entry's name equals ColorName; the
			// string comparison is exact and case-sensitive.
			Color resultColor = Color.cyan;

			foreach (ColorAssociation cl in ColorsVisualsSprite)
			{
				if (ColorName == cl.name)
				{
					return cl.color;
				}
			}

			Debug.LogError("PaintShopCarZone : GetColorAssotisationForSprite : Cant get assotiation for color name = ColorName" + ColorName);
			return resultColor;
		}
			
		private Color GetColorAssotisationForParticles (string ColorName)
		{
			Color resultColor = Color.cyan;

			foreach (ColorAssociation cl in ColorsParticles)
			{
				if (ColorName == cl.name)
				{
					return cl.color;
				}
			}

			Debug.LogError("PaintShopCarZone : GetColorAssotisationForParticles : Cant get assotiation for color name = ColorName" + ColorName);
			return resultColor;
		}

		private void SetColorParticles (Color c)
		{
			// main returns a struct, but Unity's particle module structs write through to the
			// system, so setting startColor on this copy takes effect.
			var particleColor = CarZoneParticle.main;
			particleColor.startColor = new ParticleSystem.MinMaxGradient(c);
		}

		public void ShowColor (string colorName)
		{
			// The two arrays are searched separately, so one name can map to different sprite and
			// particle colors.
			Debug.Log ("PaintShopCarZone : ShowColor : colorName = " + colorName);

			Color resultColorSprite = Color.cyan;
			Color resultColorParticles = Color.cyan;

			Color temp = Color.cyan;

			//first we convert this name colors of our logic on nice associated colors of actual (inspetor) set
			resultColorSprite = GetColorAssotisationForSprite (colorName);
			resultColorParticles = GetColorAssotisationForParticles (colorName);

			SetColorPlatformSprite (resultColorSprite);
			SetColorParticles (resultColorParticles);
		}
			
		private void RefreshColorPlatformSprite ()
		{
			if (!PivotPlatformColor)
			{
				Debug.LogError("PaintShopCarZone : RefreshColorPlatformSprite : PivotPlatformColor == null");
				return;
			}

			// Takes the first SpriteRenderer found on the pivot or its children.
			PlatformColorSprite = PivotPlatformColor.transform.GetComponentInChildren<SpriteRenderer>();

			if (!PlatformColorSprite)
			{
				Debug.LogError("PaintShopCarZone : RefreshColorPlatformSprite : PlatformColorSprite == null ");
			}
		}

		private void SetColorPlatformSprite (Color c)
		{
			// Activation happens before the null check, so the platform still shows and hides even
			// when no sprite was found.
			ShowOne(PivotPlatformColor, true);

			if(!PlatformColorSprite)
			{
				Debug.LogError("PaintShopCarZone : SetColorPlatformSprite : PlatformColorSprite == null");
				return;
			}
			PlatformColorSprite.color = c;
		}
		
		private void HideAll ()
		{
			Debug.Log("PaintShopCarZone : HideAll");
			// Passing false skips the hide coroutine, so Awake hides the platform at once.
			ShowOne(PivotPlatformColor, false);
		}

		private void ShowOne (GameObject obj, bool isShow)
		{
			if(obj == null)
			{
				Debug.LogError("PaintShopCarZone : ShowOne : obj == null");
			}
			else
			{
				obj.SetActive(isShow);
			}
				
			// Only a show schedules HideDelayed, so every show is temporary.
			if (isShow)
			{
				StartCoroutine(HideDelayed(obj));
			}
		}
		#region ROTATION
		public void SetTouchRotationAllow(bool _isAllow)
        {
            _isAllowTouchRotation = _isAllow;
        }
        IEnumerator HideDelayed(GameObject obj)
		{
			// The delay is read when the coroutine starts; an object destroyed in the meantime is
			// logged instead of deactivated.
			yield return new WaitForSeconds (HideDelay);
			if(obj == null)
			{
				Debug.LogError("PaintShopCarZone : ShowOne : obj == null");
				yield break;
			}
			else
			{
				obj.SetActive(false);
			}
		}

        void RotationInit ()
        {
            _sensitivity = 0.4f;
            _rotation = Vector3.zero;
        }

        void UpdateTouchRotation()
        {
            // Acts only while touch rotation is allowed. Until the settle flag is set, yaw eases
            // toward 35 degrees by a fraction deltaTime*10 per frame, so at 60 fps it closes about
            // a sixth of the gap each frame.
            if (!_isAllowTouchRotation)
                return;

            if(Input.GetMouseButtonDown(0))
                OnMouseDown();
            if (Input.GetMouseButtonUp(0))
                OnMouseUp();

            if(!isCarRoteted)
            {
                Quaternion _q = new Quaternion();
                Vector3 _v = transform.rotation.eulerAngles;
                _v.y = Mathf.LerpAngle(_v.y, 35, Time.deltaTime * 10);
                _q.eulerAngles = _v;
                transform.rotation = _q;
            }

            // The window 34.5 to 35.2 degrees marks the settle point; drags are ignored until it
            // is reached.
            if(transform.rotation.eulerAngles.y > 34.5f && transform.rotation.eulerAngles.y < 35.2f)
            {
                isCarRoteted = true;
            }

            if (_isRotating && isCarRoteted)
            {
                _mouseOffset = (Input.mousePosition - _mouseReference);

                // Horizontal and vertical movement both turn the zone: moving 10 px right and 5 px
                // up gives -(10+5)*0.4 = -6 degrees of yaw this frame.
                _rotation.y = -(_mouseOffset.x + _mouseOffset.y) * _sensitivity;
                transform.Rotate(_rotation);

                // Resetting the reference makes each frame's offset a per-frame delta rather than
                // the distance from the press point.
                _mouseReference = Input.mousePosition;
            }
        }

        /// <summary>
        /// Besides the calls from UpdateTouchRotation, Unity also invokes methods with these names
        /// on mouse presses over this object's collider.
        /// </summary>
        void OnMouseDown() 
        {
            _isRotating = true;            
            _mouseReference = Input.mousePosition;
        }

        void OnMouseUp() 
        {
            _isRotating = false;
        }

        void UpdateRotation()
        {
            // Auto-spin runs only when touch rotation is off, so exactly one of the two rotation
            // updates acts each frame.
            if (_isAllowTouchRotation)
                return;

            transform.Rotate(Vector3.up * Time.deltaTime * speed);
        }
		#endregion
		#region UNITY METHODS
		void Awake()
		{
			// Set in Awake so other objects can use Instance from their Start; a later instance
			// replaces this one.
			Instance = this;

			RefreshColorPlatformSprite ();
			HideAll ();
		}

		// Use this for initialization
		void Start () 
		{
            RotationInit();
            // Starts in auto-spin mode until SetTouchRotationAllow(true) is called.
            SetTouchRotationAllow(false);
		}
		void Update () 
		{
            UpdateRotation();
            UpdateTouchRotation();
		}
		#endregion UNITY METHODS
    }
}
