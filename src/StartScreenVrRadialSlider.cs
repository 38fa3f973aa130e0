/*
 * Fills a circular image from the angle of the screen centre relative to this RectTransform.
 * Pointer enter and exit show or hide a hover image. While the slider is hovered and mouse button
 * 0 or Fire1 is pressed, Update turns that angle into a value from 0 to 1, fills the image and
 * raises OnValueChange. Per-press state records the largest value reached and whether a value near
 * zero was seen, so the value cannot wrap across the 0/1 seam during one press. OnEnable finds the
 * input module, the parent GraphicRaycaster and the RectTransform that this work needs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class StartScreenVrRadialSlider : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Camera CamerafromRayCast;
    public Image ImageHovered;
    public Image ImageOnPress;
    public Image ImageFill;
    /// <summary>
    /// SetFill keeps this in step with the fill only when ImageFill is assigned; SetValue writes it
    /// in either case.
    /// </summary>
    public float currentValue = 0;

    [Header("Debug slider:")]
    public bool isHovered;
    public bool isPointerDown;
    public bool isPointerEnter;
    public bool isMouseDown;

    [Header("Debug m_TempValue :")]
    public float m_TempMaxValue = 0;
    public bool m_IsZeroHave = false;
    public bool m_IsAllowChange = true;
    StandaloneInputModule m_Input;

    UnityEngine.UI.GraphicRaycaster _graphicRaycaster; // ui raycaster
    RectTransform myRect;

    private bool isCurrentEdit = false;

    public delegate void ValueChange(float value);
    public event ValueChange OnValueChange;

    public delegate void InitializeDelegate();
    public event InitializeDelegate Reset;

    public void SetValue(float val)
    {
        currentValue = val;
        SetFill(currentValue);

    }

    /// <summary>
    /// Without ImageFill this does nothing, and currentValue is left unchanged as well.
    /// </summary>
    void SetFill(float val)
    {
        if (ImageFill)
        {
            ImageFill.fillAmount = val;
            currentValue = val;
        }
    }
    void SetHoverShow(bool isShow)
    {
        if (ImageHovered)
        {
            ImageHovered.gameObject.SetActive(isShow);
        }
        else
        {
            Debug.LogError("StartScreenVrRadialSlider : SetHoverShow : ImageHovered == null  in name = " + transform.name);
        }
    }

    void SetOnPressShow(bool isShow)
    {
        if (ImageOnPress)
        {
            ImageOnPress.gameObject.SetActive(isShow);
        }
        else
        {
            Debug.LogError("StartScreenVrRadialSlider : SetOnPressShow : ImageHovered == null  in name = " + transform.name);
        }
    }

    void UpdateJoystickValues()
    {
    }

    /// <summary>
    /// A press registers on mouse button 0 or Fire1 anywhere on screen, but editing begins only
    /// while the pointer is over the slider. Once editing has begun it continues after the pointer
    /// leaves, because isCurrentEdit is cleared only on button release.
    /// </summary>
    void UpdateMouse()
    {

        if (Input.GetMouseButtonDown(0) || Input.GetButtonDown("Fire1"))
        {
            isMouseDown = true;
        }
        if (Input.GetMouseButtonUp(0) || Input.GetButtonUp("Fire1"))
        {
            SetOnPressShow(false);
            isMouseDown = false;
            isCurrentEdit = false;
        }


        if (isHovered && isMouseDown)
        {
            SetOnPressShow(true);
            isCurrentEdit = true;
        }
        // Between presses the seam-guard state is reset, so each new press starts with changes
        // allowed.
        if (!isMouseDown)
        {
            m_TempMaxValue = 0;
            m_IsAllowChange = true;
            m_IsZeroHave = false;
        }
        if (!isCurrentEdit)
        {
            return;
        }
        // Falls back to Camera.main when no raycast camera is assigned.
        Camera currCamera;

        if (CamerafromRayCast)
        {
            currCamera = CamerafromRayCast;
        }
        else
        {
            currCamera = Camera.main;
        }

        if (_graphicRaycaster != null && m_Input != null && isMouseDown)
        {




            Vector2 point;
            // The point that steers the slider is always the screen centre, not the mouse
            // position; on a 1920x1080 screen that is (960,540), mapped into this rect's local
            // space.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(myRect, new Vector2(Screen.width - Screen.width / 2, Screen.height - Screen.height / 2), currCamera, out point);

            // atan2(-y, x) in degrees, plus 180 and divided by 360, gives a value from 0 to 1 that
            // grows clockwise from the left. A point above the centre (y=1) gives -90+180 = 0.25,
            // a point to the right gives 0.5, and a point below gives 0.75.
            float sliderValue = (Mathf.Atan2(-point.y, point.x) * 180f / Mathf.PI + 180f) / 360f;

            // This is the seam guard. After a value below 0.05 in this press, a jump above 0.9
            // freezes changes; after reaching above 0.9, a drop below 0.1 freezes them. For
            // example, going from 0.95 to 0.02 blocks changes until release, so the fill stays at
            // 0.95.
            if (sliderValue < 0.05f)
            {
                m_IsZeroHave = true;
            }
            if (m_IsZeroHave && sliderValue > 0.9f)
            {
                m_IsAllowChange = false;
            }

            if (m_TempMaxValue > 0.9f && sliderValue < 0.1f)
            {
                m_IsAllowChange = false;
            }



            // The fill changes only when OnValueChange has a subscriber, because SetFill sits
            // inside the same check.
            if (OnValueChange != null && m_IsAllowChange)
            {
                OnValueChange(sliderValue);
                SetFill(sliderValue);

                // Only accepted values are recorded, and during a press this value only grows.
                if (sliderValue > m_TempMaxValue)
                    m_TempMaxValue = sliderValue;
            }

        }


    }



    /// <summary>
    /// Follows Input.mousePosition through the raycaster's event camera every frame and writes the
    /// fill directly, without events or the seam guard. The loop never exits on its own, so the
    /// warning is logged only when the raycaster or the input module is missing.
    /// </summary>
    IEnumerator TrackPointer()
    {

        StandaloneInputModule input = FindObjectOfType<StandaloneInputModule>();

        if (_graphicRaycaster != null && input != null)
        {
            while (true)
            {
                Vector2 localPos;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, Input.mousePosition, _graphicRaycaster.eventCamera, out localPos);


                float angle = (Mathf.Atan2(-localPos.y, localPos.x) * 180f / Mathf.PI + 180f) / 360f;

                ImageFill.fillAmount = angle;
                yield return 0;

            }
        }
        Debug.LogWarning("Could not find GraphicRaycaster and/or StandaloneInputModule");
    }

    /// <summary>
    /// Hover flags come from EventSystem pointer events, and isHovered is what allows a press to
    /// start editing in UpdateMouse.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        isHovered = true;
        isPointerEnter = true;
        SetHoverShow(true);
        Debug.Log(eventData.delta.ToString());
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        isPointerEnter = false;
        isHovered = false;
        SetHoverShow(false);
    }

    // Use this for initialization
    void Start()
    {
        // Both overlay images start hidden regardless of how they were set in the scene.
        SetHoverShow(false);
        SetOnPressShow(false);
    }

    // Update is called once per frame
    void Update()
    {
        UpdateJoystickValues();

        UpdateMouse();
    }
    /// <summary>
    /// References are looked up on every enable and missing ones are logged; UpdateMouse makes no
    /// value changes while the raycaster or the input module is null.
    /// </summary>
    void OnEnable()
    {

        m_Input = FindObjectOfType<StandaloneInputModule>();
        if (m_Input == null)
        {
            Debug.LogError("Start screen radial slider : INPUT NULL");
        }


        _graphicRaycaster = GetComponentInParent<UnityEngine.UI.GraphicRaycaster>();

        if (_graphicRaycaster == null)
        {
            Debug.LogError("Start screen radial slider : INPUT NULL");
        }

        myRect = transform.GetComponent<RectTransform>();
        if (myRect == null)
        {
            Debug.LogError("Start screen radial slider : myRect NULL");
        }

    }

}
