/*
 * Shrinks the object toward a scale of 0.45 each frame, moving 5% of the gap per frame (1 becomes
 * about 0.9725). It stops once the height reaches 0.5 or less, and Reset restores full size.
 */
using UnityEngine;

public class RCResuemTextAnimation : MonoBehaviour {

    float y = 1.0f;

    float x = 1.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (transform.localScale.y > 0.5f)
        {

            x = Mathf.Lerp(x, 0.45f, 0.049999997f);
            y = Mathf.Lerp(y, 0.45f, 0.049999997f);
            transform.localScale = new Vector3(x, y, 1);
        }
	}

    void Reset()
    {
        x = 1.0f;
        y = 1.0f;
        transform.localScale = new Vector3(1,1,1);
    }
}
