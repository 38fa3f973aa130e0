/*
 * Gives a start-screen button pointer and gaze behaviour. Pointer enter and exit toggle a hover
 * sprite, which Update slides along z between HoverZfrom and HoverZto. A pointer click, or a Fire1
 * release while hovered, goes through OnClick, which invokes the Button on the same object and
 * stops any timed fill. A timed fill is also provided: ShowLoadingProcess starts a coroutine that
 * clicks after loadingTimer seconds and then blocks new fills for ignoreSecondClickTimer seconds,
 * while Update grows the fill image. Awake records the rest positions and hides the hover and fill
 * visuals.
 */
namespace StartScreen
{
	using System.Collections;
	using UnityEngine;
	using UnityEngine.EventSystems;
	using UnityEngine.UI;

	public class StartScreenVrButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerClickHandler
	{

		private bool IS_ENABLE_DEBUG_LOGS = false;


		Button rootBtn;


		bool isPinterDown;
		bool isPointerUp;




		[Header("When hovered button time")]
		public Image FillLoadingSprite;
		bool isStopCoroutine;
		bool isIgnoreSecondClick;
		/// <summary>
		/// This timer sets both the wait before the automatic click and the fill rate: with 3
		/// seconds, the fill grows by a third each second and reaches 1 as the wait ends.
		/// </summary>
		float loadingTimer = 3.0f;
		float ignoreSecondClickTimer = 2.0f;
		bool isAnimateFill;
		bool isCoolingDown;
		Coroutine loadingProcessCo;


		public void OnClick()
		{
			if (IS_ENABLE_DEBUG_LOGS)
			{
				Debug.Log("StartScreenVrButton : OnClick");
			}
			SendClickToButtonComponent();
			HideLoadingProcess();
		}


		void SendClickToButtonComponent()
		{
			// The Button is looked up on the first click and cached for later clicks.
			if (!rootBtn)
			{
				rootBtn = transform.GetComponent<Button>();
			}
			// onClick is invoked only while the Button is interactable; otherwise the click is
			// dropped and logged.
			if (rootBtn && rootBtn.interactable)
			{
				rootBtn.onClick.Invoke();
			}
			else
			{
				Debug.LogError("StartScreenVrButton : " + transform.name + " Ignore click. Button == null or interactable == false");
			}
		}




		RectTransform buttonRectTransform;

		Vector3 ButtonHidedPos;
		Vector3 ButtonNormalPos;
		Vector3 newPos = Vector3.zero;



		public GameObject HoverSpriteObj;
		RectTransform HoverSpriteRectTransform;
		public float HoverZfrom;
		public float HoverZto = 20.0f;
		public float HoverAnimSpeed = 5.0f;

		Vector3 newPosHover = Vector3.zero;



		bool isHovered;


		bool isPressed;

		#region Pointer

		public void OnPointerEnter(PointerEventData eventData)
		{
			if (IS_ENABLE_DEBUG_LOGS)
			{
				Debug.Log("StartScreenVrButton : OnPointerEnter transform = " + transform.name);
			}
			Hovered(true);
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			if (IS_ENABLE_DEBUG_LOGS)
			{
				Debug.Log("StartScreenVrButton : OnPointerExit transform = " + transform.name);
			}
			Hovered(false);
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			isPinterDown = true;
			if (IS_ENABLE_DEBUG_LOGS)
			{
				Debug.Log("DOWN");
			}
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			isPinterDown = false;
			if (IS_ENABLE_DEBUG_LOGS)
			{
				Debug.Log("UP");
			}
			isPointerUp = true;
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (IS_ENABLE_DEBUG_LOGS)
			{
				Debug.Log("CLICK");
			}
			OnClick();
		}





		#endregion

        void OnLoadingFinished()
        {
            if (IS_ENABLE_DEBUG_LOGS)
            {
                Debug.Log("PaintshopButton3dShowColors : OnLoadingFinished");            
            }
            
			HideLoadingProcess();
            OnClick();
            // After the automatic click, isIgnoreSecondClick stays set for ignoreSecondClickTimer
            // seconds, and during that time ShowLoadingProcess returns early.
            StartCoroutine(StartIgnoreSecondClickTimer());
        }


		void ShowLoadingProcess()
		{
			if (isIgnoreSecondClick)
			{
                if (IS_ENABLE_DEBUG_LOGS)
                {
                    Debug.Log("PaintshopButton3dShowColors : ShowLoadingProcess : second click IGNORE");
                }
				return;
			}

			if (!FillLoadingSprite)
			{
                if (IS_ENABLE_DEBUG_LOGS)
                {
                    Debug.LogError("PaintshopButton3dShowColors : ShowLoadingProcess : HoverSpriteObjFillLoadingSprite == null");
                }
				return;
			}
			FillLoadingSprite.gameObject.SetActive(true);
			FillLoadingSprite.fillAmount = 0.0f;

			// The coroutine reaches a yield before it first reads isStopCoroutine, so clearing the
			// flag just after StartCoroutine still takes effect.
			loadingProcessCo = StartCoroutine(LoadingProcessCo());

			isAnimateFill = true;
			isStopCoroutine = false;
		}

		void HideLoadingProcess()
		{
			// The flag is read after the coroutine's wait. Stopping the coroutine by its handle
			// also ends it.
			isStopCoroutine = true;
			if (loadingProcessCo != null)
			{
				StopCoroutine(loadingProcessCo);
				loadingProcessCo = null;
			}

			isAnimateFill = false;
			
			if (FillLoadingSprite)
				FillLoadingSprite.fillAmount = 0.0f;
		}

		void ForceHideLoadingSprite()
		{
			if (FillLoadingSprite)
				FillLoadingSprite.gameObject.SetActive(false);
		}

		IEnumerator LoadingProcessCo()
		{
            if (IS_ENABLE_DEBUG_LOGS)
            {
                Debug.Log("PaintshopButton3dShowColors : LoadingProcessCo...");
            }
            if (isIgnoreSecondClick)
            {
                if (IS_ENABLE_DEBUG_LOGS)
                {
                    Debug.Log("LoadingProcessCo : isIgnoreSecondClick IGNORE");
                }
				// yield return null only pauses for one frame; execution then continues to the
				// wait, so this branch does not end the coroutine.
				yield return null;
            }



			if (!HoverSpriteObj)
			{
				if (IS_ENABLE_DEBUG_LOGS)
				{
					Debug.LogError("PaintshopButton3dShowColors : LoadingProcessCo : HoverSpriteObj == null");
				}
				yield return null;
			}

			yield return new WaitForSeconds(loadingTimer);

			if (IS_ENABLE_DEBUG_LOGS)
			{
				Debug.Log("PaintshopButton3dShowColors : LoadingProcessCo...TIME EXIT");
			}

			if (isStopCoroutine)
			{
                if (IS_ENABLE_DEBUG_LOGS)
                {
                    Debug.Log("PaintshopButton3dShowColors : LoadingProcessCo IGNORE STEP");
                }
                yield return null;
			}
			else
			{
				OnLoadingFinished();
			}    
		}

        IEnumerator StartIgnoreSecondClickTimer()
        {
            isIgnoreSecondClick = true;
            yield return new WaitForSeconds(ignoreSecondClickTimer);
            isIgnoreSecondClick = false;
        }
                
		void UpdateImageLoadingFillAmount()
		{
			if (!isAnimateFill)
				return;

			if (isCoolingDown)
			{
				// The fill changes by deltaTime/loadingTimer each frame. At 60 fps and 3 s that is
				// about 0.0056 per frame, or 1.0 after 3 seconds.
				FillLoadingSprite.fillAmount -= 1.0f / loadingTimer * Time.deltaTime;
			}
			if (!isCoolingDown)
			{
				FillLoadingSprite.fillAmount += 1.0f / loadingTimer * Time.deltaTime;
			}
		}
		

		public void PlayTransitionOnShow()
		{
			newPos = ButtonNormalPos;
		}

		public void PlayTransitionOnHide()
		{
			newPos = Vector3.zero;
			if (IS_ENABLE_DEBUG_LOGS)
			{
				Debug.Log("StartScreenVrButton : PlayTransitionOnHide : NEED VREATE TRANSFORM POS OBJECT");
			}
		}
		void UpdateShowHideAnimation()
		{
			// Vector3.zero means no target, so PlayTransitionOnHide stops this animation rather
			// than moving the button to the origin.
			if (newPos == Vector3.zero)
				return;

			// Each frame the button covers deltaTime×10 of the remaining distance, about a sixth
			// at 60 fps, so it eases into place.
			buttonRectTransform.localPosition = Vector3.Lerp(buttonRectTransform.localPosition, newPos, Time.deltaTime * 10.0f);
		}





		void Hovered(bool _isHovered)
		{
			isHovered = _isHovered;

			if (HoverSpriteObj)
			{
				HoverSpriteObj.SetActive(_isHovered);
			}
			else
			{
				Debug.LogError("Hovered : HoverSpriteObj == NULL , look inspector, object name is = " + transform.name);
			}
		}

		void UpdateHoverAnimation()
		{
			if (!HoverSpriteObj)
				return;
			if (!HoverSpriteRectTransform)
				return;

			if (!isHovered)
			{
				// Only z changes here; x and y keep the values taken from the sprite in
				// AwakeHoverSpriteInit.
				newPosHover.z = HoverZfrom;
			}
			if (isHovered)
			{
				newPosHover.z = HoverZto;
			}

			Vector3 _tempCurPos = HoverSpriteRectTransform.localPosition;
			_tempCurPos = Vector3.Lerp(_tempCurPos, newPosHover, Time.deltaTime * HoverAnimSpeed);
			HoverSpriteRectTransform.localPosition = _tempCurPos;
		}




		void AwakeHoverSpriteInit()
		{
			if (!HoverSpriteObj)
			{
				Debug.LogError("StartScreenVrButton : Awake : HoverSpriteObj == null");
				return;
			}
			HoverSpriteRectTransform = HoverSpriteObj.GetComponent<RectTransform>();

			if (HoverSpriteRectTransform)
			{
				newPosHover = HoverSpriteRectTransform.localPosition;
			}
		}


		void Awake()
		{
			buttonRectTransform = transform.GetComponent<RectTransform>();
			if (buttonRectTransform)
			{
				// This rest position is the target that PlayTransitionOnShow sets.
				ButtonNormalPos = transform.GetComponent<RectTransform>().localPosition;
			}
			Hovered(false);
			ForceHideLoadingSprite();

			AwakeHoverSpriteInit();
		}

		void UpdateJoystick()
		{
			if (!isHovered)
				return;
			// Fire1 is read only while the pointer is hovering, so a release anywhere else is
			// ignored.
			if (Input.GetButtonUp("Fire1"))
			{
				OnClick();
			}
		}

		void JoystickPressOnce()
		{
			if (isPressed)
				return;

			OnClick();
			isPressed = true;
		}


		void UpdatePCmouseClick()
		{
			if (isHovered)
			{
				// GetMouseButton reports whether the button is held, so OnClick runs on every
				// frame it is held while hovered.
				if (Input.GetMouseButton(0))
				{
					OnClick();
				}
			}		
		}

		void Update()
		{
			UpdateHoverAnimation();
			UpdateShowHideAnimation();
			UpdateImageLoadingFillAmount();

			UpdateJoystick();
		}

		void OnDisable()
		{
			// Clearing hover here means a re-enabled button does not start out with its hover
			// sprite shown.
			Hovered(false);
		}
	}
}
