/*
 * Moves this object's own RectTransform along local z while the pointer is over it. Awake stores
 * the starting z and sets the hovered target to that z plus HoverZto; with a start of 0 and
 * HoverZto 20, the target is 20. Pointer enter and exit set isHovered, and Update eases
 * localPosition toward the matching z, leaving x and y at their Awake values.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class StartScreenVrHoverZoom : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

	#region disabled debug

	private bool IS_ENABLE_DEBUG_LOGS = false;

	#endregion


	RectTransform HoverSpriteRectTransform;
	float HoverZfrom;
	public float HoverZto = 20.0f;
	public float HoverAnimSpeed = 5.0f;

	Vector3 newPosHover = Vector3.zero;

	float hoverToCalculated;



	bool isHovered;


	void Hovered(bool _isHovered)
	{
		isHovered = _isHovered;
	}

	void UpdateHoverAnimation()
	{
		if (!isHovered)
		{
			newPosHover.z = HoverZfrom;
		}
		if (isHovered)
		{
			newPosHover.z = hoverToCalculated;
		}

		// This uses the RectTransform found in Awake without a check, so the object must have one.
		Vector3 _tempCurPos = HoverSpriteRectTransform.localPosition;
		// Each frame covers deltaTime×HoverAnimSpeed of the remaining gap, about 8% at 60 fps with
		// the default of 5.
		_tempCurPos = Vector3.Lerp(_tempCurPos, newPosHover, Time.deltaTime * HoverAnimSpeed);
		HoverSpriteRectTransform.localPosition = _tempCurPos;
	}




	void AwakeHoverSpriteInit()
	{
		HoverSpriteRectTransform = transform.GetComponent<RectTransform>();

		if (HoverSpriteRectTransform)
		{
			newPosHover = HoverSpriteRectTransform.localPosition;
		}
	}



	#region Pointer

	public void OnPointerEnter(PointerEventData eventData)
	{
		if (IS_ENABLE_DEBUG_LOGS)
		{
			Debug.Log("PaintShopOneColorButton : OnPointerEnter");
		}
		Hovered(true);
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		if (IS_ENABLE_DEBUG_LOGS)
		{
			Debug.Log("PaintShopOneColorButton : OnPointerExit");
		}
		Hovered(false);
	}






	#endregion



	void Awake()
	{
		AwakeHoverSpriteInit();
		HoverZfrom = transform.localPosition.z;
		// HoverZto is an offset from the starting z here, not an absolute z.
		hoverToCalculated = HoverZfrom + HoverZto;
	}

	void Update()
	{
		UpdateHoverAnimation();
	}
}
