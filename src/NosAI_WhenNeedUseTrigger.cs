/*
 * Turns contact with an AI car into a nitro request: when a collider tagged "AI" enters this
 * trigger, its root NosAiCtrl receives this trigger so it can read the boost strength and
 * duration.
 */
using UnityEngine;


public class NosAI_WhenNeedUseTrigger : MonoBehaviour
{
  public float m_BoostValue = 6f;//how many metter its increase speed with boost
  public float m_BoostTime = 3f;//nos become actibe / disblwed

	void OnAiTouched(GameObject aiCar)
	{
		// The lookup uses the collider's root, so the controller must be on the car's top-level
		// object.
		NosAiCtrl aiNosCtrl = aiCar.transform.root.GetComponent<NosAiCtrl>();
		if (aiNosCtrl)
		{
			aiNosCtrl.OnTriggerNOSNeedUseTouched(this);
		}
		else
		{
			Debug.LogError("NosAI_WhenNeedUseTrigger : OnAiTouched : aiCar.GetComponent<NosAiCtrl>() == null, Cant found component on Ai car Object=" +  aiCar.transform.root.name);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "AI")
		{
			OnAiTouched(other.gameObject);
		}

	}
}
