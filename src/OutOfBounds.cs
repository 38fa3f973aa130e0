/*
 * Any car that collides with this object is sent back through its CarReseter.
 */
using UnityEngine;

public class OutOfBounds : MonoBehaviour
{

    void ResetCar(Transform _car)
    {
        if (_car.GetComponent<CarReseter>())
        {
            _car.GetComponent<CarReseter>().ResetCar();
            Debug.Log("OUT OF BOUNDS CAR");
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Uses the hierarchy root, so a hit on a child collider still finds CarReseter on the
        // car's top object.
        Transform tmpCar = collision.transform.root;
        ResetCar(tmpCar);
    }
}
