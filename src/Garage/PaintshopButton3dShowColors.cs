/*
 * Turns a hover over a UI element into a delayed click. Entering the pointer shows the hover
 * sprite and starts both a fill image and a coroutine. If the pointer stays for loadingTimer
 * seconds, the coroutine asks WndStartScreenPaintShop.Instance to show its colors. Leaving the
 * pointer stops the coroutine and resets the fill, so the click fires only after an uninterrupted
 * wait. After a click, a cooldown blocks new loading for ignoreSecondClickTimer seconds. Update
 * drives the fill and slides the hover sprite toward its hovered or resting position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
namespace Garage
{
    public class PaintshopButton3dShowColors : MonoBehaviour
        
        ,IPointerEnterHandler
        ,IPointerExitHandler
    {
        [Header("When hovered button time")]
        public Image FillLoadingSprite;
        /// <summary>
        /// Set by HideLoadingProcess and cleared by ShowLoadingProcess; LoadingProcessCo reads it
        /// once its wait ends.
        /// </summary>
        private bool isStopCoroutine = false;
        /// <summary>
        /// True during the cooldown after a fired click, while ShowLoadingProcess returns at once,
        /// so hovering in that window starts nothing.
        /// </summary>
        private bool isIgnoreSecondClick = false;

        public GameObject HoverSpriteObj;

        private bool isAnimateFill = false;
        private Coroutine loadingProcessCo;
        bool isHovered = false;
        bool isCoolingDown = false;

        RectTransform HoverSpriteRectTransform;

        /// <summary>
        /// Seconds the pointer must stay, and also the fill rate: each frame adds 1/loadingTimer *
        /// deltaTime, so at 3 s and 60 fps a frame adds about 0.0056 and the fill reaches 1 as the
        /// wait ends.
        /// </summary>
        float loadingTimer = 3f;
        float ignoreSecondClickTimer = 2f;

        /// <summary>
        /// The fill is hidden before OnClick runs, and the cooldown starts afterwards so an
        /// immediate re-hover cannot trigger a second click.
        /// </summary>
        void OnLoadingFinished()
        {
            Debug.Log("PaintshopButton3dShowColors : OnLoadingFinished");
            HideLoadingProcess();
            OnClick();
            StartCoroutine(StartIgnoreSecondClickTimer());
        }

        void ShowLoadingProcess()
        {
            Debug.Log("PaintshopButton3dShowColors : ShowLoadingProcess");

            if (isIgnoreSecondClick)
            {
                Debug.Log("PaintshopButton3dShowColors : ShowLoadingProcess : second click IGNORE");
                return;
            }

            // A missing or destroyed image converts to false; the method then logs and returns
            // before any coroutine starts, so no click can fire from this hover.
            if (FillLoadingSprite == true)
            {
                FillLoadingSprite.gameObject.SetActive(true);
                FillLoadingSprite.fillAmount = 0;
            }
            else
            {
                Debug.LogError("PaintshopButton3dShowColors : ShowLoadingProcess : HoverSpriteObjFillLoadingSprite == null");
                return;
            }

            loadingProcessCo = StartCoroutine(LoadingProcessCo());
            
            isAnimateFill = true;
            // Clearing the flag here stops a previous hide from making this run skip its click,
            // because the coroutine checks it only after the full wait.
            isStopCoroutine = false;
        }

        void HideLoadingProcess()
        {
            Debug.Log("PaintshopButton3dShowColors : HideLoadingProcess");

            // Stopping the coroutine cancels a pending click; the flag is also read after its
            // wait and skips OnLoadingFinished.
            isStopCoroutine = true;
            // The handle is null on an exit with no running load, so StopCoroutine is called only
            // on a live coroutine.
            if (loadingProcessCo != null)
            {
                StopCoroutine(loadingProcessCo);
                loadingProcessCo = null;
            }

            isAnimateFill = false;
            // The image stays active with an empty fill; only ForceHideLoadingSprite deactivates
            // it.
            FillLoadingSprite.fillAmount = 0;
        }

        void ForceHideLoadingSprite()
        {
            if(FillLoadingSprite == true)
            {
                FillLoadingSprite.gameObject.SetActive(false);
            }
        }

        IEnumerator LoadingProcessCo()
        {
            Debug.Log("PaintshopButton3dShowColors : LoadingProcessCo...");

            if (isIgnoreSecondClick == true)
            {
                Debug.Log("LoadingProcessCo : isIgnoreSecondClick IGNORE");
                yield return null;
            }

            if (HoverSpriteObj == false)
            {
                Debug.LogError("PaintshopButton3dShowColors : LoadingProcessCo : HoverSpriteObj == null");
                yield return null;
            }

            // The click is decided only after this wait, so any exit during it cancels by stopping
            // the coroutine or by setting isStopCoroutine.
            yield return new WaitForSeconds(loadingTimer);
            Debug.Log("PaintshopButton3dShowColors : LoadingProcessCo...TIME EXIT");

            if(isStopCoroutine == true)
            {
                Debug.Log("PaintshopButton3dShowColors : LoadingProcessCo IGNORE STEP");
                yield return null;
            }
            else
            {
                OnLoadingFinished();
            }
        }

        /// <summary>
        /// Holds isIgnoreSecondClick true for ignoreSecondClickTimer seconds, 2 by default.
        /// </summary>
        IEnumerator StartIgnoreSecondClickTimer()
        {
            isIgnoreSecondClick = true;
            yield return new WaitForSeconds(ignoreSecondClickTimer);
            isIgnoreSecondClick = false;
        }

        void UpdateImageLoadingFillAmount()
        {
            if(isAnimateFill == false)
            {
                return;
            }

            if (isCoolingDown == true)
            {
                FillLoadingSprite.fillAmount -= 1 / loadingTimer * Time.deltaTime;
            }
            if (isCoolingDown == false)
            {
                // Image.fillAmount is clamped to 0..1, so further frames while hovered keep a full
                // fill at 1.
                FillLoadingSprite.fillAmount += 1 / loadingTimer * Time.deltaTime;
            }
        }

        public void OnClick()
        {
            Debug.Log("PaintshopButton3dShowColors : OnClick ");

            // If no paint shop window instance exists, the click does nothing.
            if (WndStartScreenPaintShop.Instance)
            {
                WndStartScreenPaintShop.Instance.OnClick_ShowColorButton();
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // Hover visuals come first, so the sprite still shows even when the cooldown blocks
            // loading.
            Hovered(true);
            ShowLoadingProcess();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            Hovered(false);
            HideLoadingProcess();
        }

        void Hovered(bool _isHovered)
        {
            isHovered = _isHovered;

            if (HoverSpriteObj == true)
            {
                HoverSpriteObj.SetActive(_isHovered);
            }
            else
            {
                Debug.LogError("Hovered : HoverSpriteObj == NULL , look inspector");
            }
        }

        void UpdateHoverTransition()
        {
            if(HoverSpriteObj == false)
            {
                return;
            }

            Vector3 target = Vector3.zero;
            if (isHovered == false)
            {
                target = Vector3.zero;
            }
            else
            {
                // While hovered the sprite moves 55 units toward negative z in local space;
                // otherwise it returns to the origin.
                target.z = -55;
            }

            // The RectTransform is looked up once and cached for later frames.
            if(!HoverSpriteRectTransform)
            {
                HoverSpriteRectTransform = HoverSpriteObj.GetComponent<RectTransform>();
            }

            if (HoverSpriteRectTransform == false)
            {
                return;
            }

            Vector3 nowPos = HoverSpriteRectTransform.localPosition;
            // Each frame covers 5 * deltaTime of the remaining distance, about 8% at 60 fps, so
            // the sprite eases in and never quite lands.
            nowPos = Vector3.Lerp(nowPos, target, Time.deltaTime * 5);
            HoverSpriteRectTransform.localPosition = nowPos;
        }

        void Awake()
        {
            // The button starts idle, with its hover sprite and fill image hidden, whatever the
            // scene had enabled.
            Hovered(false);
            ForceHideLoadingSprite();
        }

        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            UpdateHoverTransition();
            UpdateImageLoadingFillAmount();
        }
    }
}
