/*
 * Tilts this object using the device accelerometer: each frame the scaled z and x acceleration are
 * eased into the local x and y rotation, while the z rotation keeps its starting value.
 */
using UnityEngine;

public class TiltLookAtObj : MonoBehaviour
{


    Vector3 startRotEulers;
    Vector3 newEulRot;

    public float multiply = 20;
    float lerpSpeed = 5;

    // tilt the main menu values

    void UpdateRotation()
    {

        float accelerationX = Input.acceleration.x;
        float accelerationY = Input.acceleration.y;
        float accelerationZ = Input.acceleration.z;

        accelerationX *= multiply;
        accelerationY *= multiply;
        accelerationZ *= multiply;


        // Lerp with deltaTime*5 closes about 8% of the remaining gap per frame at 60 fps; for
        // example, a z acceleration of -0.5 times a multiply of 20 gives a target of -10 degrees.
        newEulRot.x = Mathf.Lerp(newEulRot.x, accelerationZ, Time.deltaTime * lerpSpeed);
        newEulRot.y = Mathf.Lerp(newEulRot.y, accelerationX, Time.deltaTime * lerpSpeed);

        transform.localEulerAngles = newEulRot;
    }
    // Use this for initialization
    void Start()
    {
        startRotEulers = transform.localEulerAngles;
        newEulRot = startRotEulers;
    }

    // Update is called once per frame
    void Update()
    {

        UpdateRotation();
    }
}
