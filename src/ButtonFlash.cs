/*
 * Flashes a button's Image between two sprites for AnimationTime seconds, then calls
 * TargetFunction on target through SendMessage, with an int, a string or no argument.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ButtonFlash : MonoBehaviour {
	
	public Sprite Normal;
	public Sprite Highlighted;

	public GameObject target;
	public string TargetFunction;
	Image image;

	public float AnimationTime = 0.3f;
	public int IntArgument = -1;
	public string stringArgument = string.Empty;

	void OnEnable()
	{
		// Needs an Image on the same object, and resets it to Normal each time the object is
		// enabled.
		image = GetComponent<Image>();
		image.sprite = Normal;
	}

	void Update()
	{
	
	}

	public void OnClick()
	{
		StartCoroutine(animate());
	}
	IEnumerator animate()
	{
		// The sprite swaps every 0.05 s of scaled time, so the default 0.3 s gives roughly six
		// swaps. Nothing restores Normal afterwards, so the final sprite depends on how many swaps
		// ran.
		float startTime = Time.time;
		bool state = true;
		image.sprite = Normal;
		while(Time.time < (startTime + AnimationTime))
		{
			if(state)
			{
			image.sprite = Highlighted;
				state = false;
			}
			else
			{
				image.sprite = Normal;
				state = true;
			}
			
			yield return new WaitForSeconds(0.05f);
		}
		ButtonFunction();
	}

	void ButtonFunction()
	{
		if(IntArgument >= 0)
		{
			target.SendMessage(TargetFunction,IntArgument);
		}
		else if(stringArgument != string.Empty)
		{
			target.SendMessage(TargetFunction,stringArgument);
		}
		else
		{
			target.SendMessage(TargetFunction);
		}
	}

}
