/*
 * On its first collision, a projectile sends ApplyDamage with damage and PointHit with each
 * contact point to every object it struck, then destroys itself.
 */
using UnityEngine;

public class TestBox2 : MonoBehaviour {

	public float damage;

	private void OnCollisionEnter(Collision collision)
	{
		foreach (ContactPoint cp in collision.contacts) {
			cp.otherCollider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
			cp.otherCollider.gameObject.SendMessage("PointHit", cp.point, SendMessageOptions.DontRequireReceiver);
		}

		Destroy (gameObject);
	}
}
