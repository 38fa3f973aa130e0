/*
 * Toggles a boost visual made of a glow object and a particle system, and isPlayingNow turns a
 * repeated StartEffect or StopEffect call into a no-op. Stopping halts the particles at once but
 * hides the glow 0.2 seconds later. Start hides both, and each frame the glow copies the main
 * camera's rotation, or zero rotation when there is no main camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OneNosMainCarEffect : MonoBehaviour {
    
    public GameObject NosPivotGlowObj;
    public ParticleSystem NosParticleBlue;
    private bool isPlayingNow = false;

	public void StartEffect() {
		if(isPlayingNow) return;
		if(NosPivotGlowObj)
            NosPivotGlowObj.SetActive(true);
        if(NosParticleBlue)
            NosParticleBlue.Play();
		isPlayingNow = true;
	}

	public void StopEffect() {
		if(!isPlayingNow) return;
		if(NosParticleBlue)
			NosParticleBlue.Stop();
		StartCoroutine(HideGlowDelayed(0.2f));
		isPlayingNow = false;
	}

	IEnumerator HideGlowDelayed(float t) {
		yield return new WaitForSeconds(t);
		if(NosPivotGlowObj)
				NosPivotGlowObj.SetActive(false);
	}

	void HideAllForce() {
		if(NosPivotGlowObj)
            NosPivotGlowObj.SetActive(false);
	    if(NosParticleBlue)
            NosParticleBlue.Stop();
	}
	
    void UpdateGlowHorizotalAllign()
    {
        if (!NosPivotGlowObj)
            return;
        var eularCamera = Vector3.zero;
        if(Camera.main) {
            eularCamera = Camera.main.transform.eulerAngles;
        }
        if(NosPivotGlowObj) {
            var eualerSource = NosPivotGlowObj.transform.eulerAngles;
            // Copying the full camera rotation keeps the glow parallel to the view plane.
            NosPivotGlowObj.transform.eulerAngles = eularCamera; 
        }
    }
    
    void Start()
    {
        HideAllForce();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateGlowHorizotalAllign();
    }
}
