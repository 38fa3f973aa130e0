/*
 * Runs timed nitro boosts for an AI car. Start spawns effect instances under the left and right
 * anchors, switches them off, and after two seconds looks up the car and AI controllers on this
 * object. A trigger touch passes the boost value and time, and UseNosOnce starts a coroutine that
 * enables the boost on both controllers and the effects, waits, then disables them. isNowNOSUSe
 * blocks overlapping boosts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class NosAiCtrl : MonoBehaviour
{
  [Header("NOS effects")]
  public GameObject NosPrefab;
  public Transform NosInstanceLeftPos;
	public Transform NosInstanceRightPos;

  OneNosMainCarEffect nosEffectL, nosEffectR;

	RCC_CarControllerV3 CarCtrl;
	RCC_AICarController AICarCtrl;

	bool isNowNOSUSe = false;

	void UseNosOnce(float _boostValue, float _time)
	{
		// While a boost runs, new requests are dropped rather than queued, so the first boost's
		// duration stands.
		if (isNowNOSUSe)
			return;;

		// Before InitDelayed has found CarCtrl this check passes; StartNOSAI then only logs, while
		// effects and isNowNOSUSe still run.
		if (CarCtrl && !CarCtrl.useNOS)
			return;

		    StartCoroutine(UseNOSCo(_time, _boostValue));
	}

	IEnumerator UseNOSCo(float time, float _boostVal)
	{
		StartNOSAI(true, _boostVal);
		EnableEffects(true);
		isNowNOSUSe = true;

		yield return new WaitForSeconds(time);
		StartNOSAI(false, 0);
		EnableEffects(false);
		isNowNOSUSe = false;
	}

	void EnableEffects(bool isEnabled)
	{
		if (nosEffectL && isEnabled)
		{
			nosEffectL.StartEffect();
		}
		if (nosEffectL && !isEnabled)
		{
			nosEffectL.StopEffect();
		}
		if (nosEffectR && isEnabled)
		{
			nosEffectR.StartEffect();
		}
		if (nosEffectR && !isEnabled)
		{
			nosEffectR.StopEffect();
		}
	}

	void InstanceNOSEffects()
	{
		if (!NosPrefab)
		{
			Debug.LogError("NosCtrl : InstanceNOSEffects : prefab not setuped in ispector");
			return;
		}
		if (!NosInstanceLeftPos && !NosInstanceRightPos)
		{
			Debug.LogError("NosCtrl : InstanceNOSEffects : no any nos position! Need min 1 position");
			return;
		}

		if (NosInstanceLeftPos)
		{
			// Each effect is parented to its anchor and zeroed locally so it sits at the anchor's
			// pose and moves with the car.
			GameObject leftTemp = (GameObject)Instantiate(NosPrefab, NosInstanceLeftPos);
			leftTemp.transform.localPosition = Vector3.zero;
			leftTemp.transform.localEulerAngles = Vector3.zero;
			nosEffectL = leftTemp.GetComponent<OneNosMainCarEffect>();
		}
		if (NosInstanceRightPos)
		{			
			GameObject rightTemp = (GameObject)Instantiate(NosPrefab, NosInstanceRightPos);
			rightTemp.transform.localPosition = Vector3.zero;
			rightTemp.transform.localEulerAngles = Vector3.zero;
			nosEffectR = rightTemp.GetComponent<OneNosMainCarEffect>();
		}
	}

	//NOS when need use
	//called from trigger includes power and time
	NosAI_WhenNeedUseTrigger _lastTouchedTrigger;
	float _lastTouchedTime;

	public void OnTriggerNOSNeedUseTouched(NosAI_WhenNeedUseTrigger _lastTrigger)
	{
		float boostValue = _lastTrigger.m_BoostValue;
		float time = _lastTrigger.m_BoostTime;

		//если это тот же самый триггер - игнорим
		if (_lastTouchedTrigger == _lastTrigger && (Time.time - _lastTouchedTime) < 10f)
		{
			return;
		}

		_lastTouchedTrigger = _lastTrigger;
		_lastTouchedTime = Time.time;

		UseNosOnce(boostValue, time);
	}

	IEnumerator InitDelayed(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		ScanForCarCtrl();
		ScanForAICarCtrl();
	}

	void ScanForCarCtrl()
	{
		CarCtrl = transform.GetComponent<RCC_CarControllerV3>();
		if (!CarCtrl)
		{
			Debug.LogError("NosCtrl : ScanForCarCtrl : ScanForCarCtrl : CarCtrl == null");
		}	
	}

	void ScanForAICarCtrl()
	{
		AICarCtrl = transform.GetComponent<RCC_AICarController>();
		if (!AICarCtrl)
		{
			Debug.LogError("NosCtrl : ScanForCarCtrl : ScanForCarCtrl : CarCtrl == null");
		}	
	}

	void StartNOSAI(bool isEnabled, float _boostVal)
	{
		if (!CarCtrl)
		{
			Debug.LogError("NosCtrl : StartNOSAI : CarCtrl == null");
			return;
		}

		//RCC START
		CarCtrl.StartBoostAI(isEnabled, _boostVal);

		//AI SETUP
		if (!AICarCtrl)
		{
			Debug.LogError("NosAiCtrl : AIsetSetNosUse : AICarCtrl == null  car_name = " + transform.name);
			return;
		}

		AICarCtrl.SetNosUse(isEnabled);
	}

	void Start()
	{
		InstanceNOSEffects();
		EnableEffects(false);

		StartCoroutine(InitDelayed(2f));
	}
}
