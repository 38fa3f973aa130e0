/*
 * Keeps a UI element's AspectRatioFitter matched to the screen's width-to-height ratio, reapplying
 * it in Start, in OnEnable and whenever Update sees the screen size change, then invoking
 * CallAfterResized so other components can react. All of this is skipped while
 * GlobalMultiplayerValues.isVRModeEnable is true.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[RequireComponent(typeof(AspectRatioFitter))]
public class WndAspectFix : MonoBehaviour 
{
    [Header("Debug:")]
    public RectTransform m_CurrentRectTransform;
    public AspectRatioFitter m_CurrentAspectRationFitter;
    public float m_CalculatedAspect;
    public float m_CurrentScreenWidth;
    public float m_CurrentScreenHeight;

    public UnityEvent CallAfterResized;

    Vector2 _tmpScreenSize;

    void RefreshCanvasAspect()
    {
        if (m_CurrentRectTransform == null || m_CurrentAspectRationFitter == null)
        {
            FindMyComponents();
        }

       if (m_CurrentRectTransform == null || m_CurrentAspectRationFitter == null)
        {
            Debug.LogError("WndAspectFix : RefreshCanvasAspect : m_CurrentRectTransform == null || m_CurrentAspectRationFitter == null");
            return;
        }

        // With no main camera the fitter keeps its previous ratio, yet callers still invoke
        // CallAfterResized and record the size.
        if (Camera.main)
        {
            m_CurrentAspectRationFitter.aspectRatio = GetCurrentAspect();
        }
    }

    float GetCurrentAspect()
    {
        m_CurrentScreenWidth = Screen.width;
        m_CurrentScreenHeight = Screen.height;
        // With HeightControlsWidth set in FindMyComponents, width becomes height times this value:
        // 1920x1080 gives about 1.78, so the element takes the screen's proportions.
        float currentAspect = m_CurrentScreenWidth / m_CurrentScreenHeight;

        m_CalculatedAspect = currentAspect;

        return currentAspect;
    }

    void FindMyComponents()
    {
        m_CurrentRectTransform = transform.GetComponent<RectTransform>();
        m_CurrentAspectRationFitter = transform.GetComponent<AspectRatioFitter>();

        if (m_CurrentRectTransform == null || m_CurrentAspectRationFitter == null)
        {
            Debug.LogError("WndAspectFix : RefreshCanvasAspect : m_CurrentRectTransform == null || m_CurrentAspectRationFitter == null");
            return;
        }

        m_CurrentAspectRationFitter.aspectMode = AspectRatioFitter.AspectMode.HeightControlsWidth;
    }

    void HandleScreenChanges()
    {
        // _tmpScreenSize holds height in x and width in y, and this test uses the same swapped
        // order, so it fires only on a real size change.
        if (_tmpScreenSize.x != Screen.height || _tmpScreenSize.y != Screen.width)
        {
            if (!GlobalMultiplayerValues.isVRModeEnable)
            {
                Debug.LogError("RESIZE ");
                RefreshCanvasAspect();
                CallAfterResized.Invoke();
                // The size is recorded only outside VR mode, so after VR mode ends the next Update
                // catches any change made meanwhile.
                _tmpScreenSize.x = Screen.height;
                _tmpScreenSize.y = Screen.width;
            }
        }
    }

    void Awake()
    {
        if (!GlobalMultiplayerValues.isVRModeEnable)
        {
            FindMyComponents();
        }

        if (CallAfterResized == null)
        {
            // Ensures Invoke below never runs on a null event.
            CallAfterResized = new UnityEvent();
        }
    }

    void Start()
    {
        if (!GlobalMultiplayerValues.isVRModeEnable)
        {
            Debug.LogError("RESIZE ");
            RefreshCanvasAspect();
            CallAfterResized.Invoke();
            _tmpScreenSize.x = Screen.height;
            _tmpScreenSize.y = Screen.width;
        }
    }

    void Update()
    {
        HandleScreenChanges();
    }

    void OnEnable()
    {
        // Unity calls OnEnable before Start, so on first activation the refresh and
        // CallAfterResized run twice.
        if (!GlobalMultiplayerValues.isVRModeEnable)
        {
            Debug.LogError("RESIZE ");
            RefreshCanvasAspect();
            CallAfterResized.Invoke();
            _tmpScreenSize.x = Screen.height;
            _tmpScreenSize.y = Screen.width;
        }
    }
}
