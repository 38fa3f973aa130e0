/*
 * Turns its object about the local Z axis by RotatingSpeed times 0.01 degrees every fixed step,
 * with the sign set by ClockWise.
 */
using UnityEngine;

public class LoadingWheelRotate : MonoBehaviour {

    public bool ClockWise;
    public float RotatingSpeed = 20f;

    private void Start()
    {
    }

    void FixedUpdate () {
		if(ClockWise)
        {
            transform.Rotate(new Vector3(0, 0,RotatingSpeed * 0.01f));
        }
        else
        {
            transform.Rotate(new Vector3(0, 0, -RotatingSpeed * 0.01f));
        }
	}
}
