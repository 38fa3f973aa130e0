/*
 * A pickup that, when a collider tagged "Player" enters its trigger, adds one unit through
 * NosCtrl.Instance, hides its visual pivot, plays a sound and, if respawn is enabled, shows itself
 * again after RespawnTime seconds. The isCollected flag blocks repeat pickups between collection
 * and respawn. Each frame Update tracks the time since collection, spins the ring and turns the
 * object toward the main camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GamePlay {

public class NosForCollect : MonoBehaviour {

    public bool RespawnEnabled = true;
    public float RespawnTime = 5.0f;
    public float SpeedRingRotation = 5.0f;
    

    public GameObject HideNosPivot = null;
    public GameObject RingRotatePivot = null;
    public AudioSource NosCollectSound = null;
    
    [Header("Debug")]
    public float currentTimer = 0;

    private bool isCollected = false;
    private float collectedTime = 0;

    void OnNosCollected() {
        // Overlapping trigger entries before respawn would otherwise add more than once.
        if(isCollected) {
            return;
        }
        if(NosCtrl.Instance) {
            NosCtrl.Instance.AddNos();
        } else {
            Debug.LogError("NosForCollect : OnNosCollected : NosCtrl.Instance == null");
        }       
        isCollected = true;
        StartNosCollectEffect();
        StartCoroutine(StartRespawn(RespawnTime));
        // Update recomputes this from collectedTime while the pickup stays collected.
        currentTimer = 0;
        collectedTime = Time.time;
        PlayCollectSound();
    }

    void ShowNosObject(bool isShow) {
        if(HideNosPivot) {
            HideNosPivot.SetActive(isShow);
        } else {
            Debug.LogError("NosForCollect : ShowNosObject : HideNosPivot == null");
        }
    }

    void StartNosCollectEffect() {
        ShowNosObject(false);
    }

    void PlayCollectSound() {
        if(NosCollectSound) {
            NosCollectSound.Play();
        } else {
            Debug.LogError("NosForCollect : PlayCollectSound : NosCollectSound == null");
        }
    }

    IEnumerator StartRespawn(float time) {
        // With respawn disabled the coroutine ends after one frame, so isCollected stays true and
        // the pickup stays hidden and inert.
        if(!RespawnEnabled) {
            yield return null;
            yield break;
        }
        yield return new WaitForSeconds(time);
        ShowNosObject(true);
        // The flag is cleared only after the object is visible again, so collection resumes at the
        // same moment.
        isCollected = false;  
    }

    void UpdateRingRotation() {
        if(!RingRotatePivot) return;
        // SpeedRingRotation is applied in degrees per frame around local negative Z, not scaled by
        // time.
        RingRotatePivot.transform.Rotate(-Vector3.forward * SpeedRingRotation);
    }

    void UpdateLookAtCamera() {
        if(Camera.main) 
            transform.LookAt(Camera.main.transform.position, Vector3.up);
    }

    private void OnTriggerEnter(Collider other) {
        if(other.tag == "Player") {
            OnNosCollected();
            return;
        }
    }

    void Update()
    {
        if(isCollected) {
            // For example, collected at 12.0 s and now at 14.5 s gives 2.5; after respawn it holds
            // its last value.
            currentTimer = Time.time - collectedTime; 
        }
        UpdateRingRotation();
        UpdateLookAtCamera();
    }
}

}
