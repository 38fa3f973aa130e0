using UnityEngine;

public class ShieldUvAnimation : MonoBehaviour {

	public GameObject iShield;

	public float iSpeed;

	Material mMaterial;

	float mTime;



	// Use this for initialization
	void Start () {
		// .material gives this renderer its own copy, so other shields are not scrolled.
		mMaterial = iShield.GetComponent<Renderer>().material;

		mTime = 0f;


	}
	
	// Update is called once per frame
	void Update () {
		mTime += Time.deltaTime * iSpeed;	
		// Repeat wraps the time into [0, 1), so 2.3 becomes 0.3 and the offset loops.
		mMaterial.SetFloat("_Offset", Mathf.Repeat(mTime,1f));
	}
}
