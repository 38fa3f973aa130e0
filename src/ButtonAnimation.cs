/*
 * Waits briefly after a button click, then calls a method by name on a target object through
 * SendMessage, with an optional int or string argument.
 */
using UnityEngine;
using System.Collections;

public class ButtonAnimation : MonoBehaviour {

	public GameObject target;
	public string TargetFunction;
	public float WaitingTime = 0.5f;
	public int IntArgument = -1;
	public string stringArgument = string.Empty;

	public void OnClick()
	{
		// Each click overwrites the inspector value with 0.3 s. WaitForSeconds runs on scaled
		// time, so when timeScale is below 1 (for example 0 while paused) the call is made at
		// once.
		WaitingTime = 0.3f;
		if(Time.timeScale >= 1.0f)
			StartCoroutine(wait());
		else
			ButtonClickCallBack();
		
	}
	IEnumerator wait()
	{
		yield return new WaitForSeconds(WaitingTime);
		ButtonClickCallBack();

	}

	private void ButtonClickCallBack()
	{
		// An IntArgument of 0 or more takes priority. -1 means no int, and an empty string means
		// no string.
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
