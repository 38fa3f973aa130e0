/*
 * Relays hits to a ForceField component: ApplyDamage subtracts from its armor, while PointHit and
 * physics collisions raise the shield material's alpha and pass the hit point to the shader. Both
 * then set mTime to 1 and raise hit and hit2. forceField is hidden from the Inspector and is read
 * without a null check, so other code must assign it before any hit arrives.
 */
using UnityEngine;


public class DetectHit : MonoBehaviour {

	[HideInInspector] public ForceField forceField;

	public void ApplyDamage(float damage){
		forceField.armor -= damage;
	}

	public void PointHit(Vector3 point){

		if(forceField.mesh != null)
		{
			foreach(MeshRenderer m in forceField.mesh)
			{
				
				// Alpha is the shield's base alpha plus brightnessCollision, for example 0.2 + 0.5
				// gives 0.7; only material slot forceField.i is changed.
				m.materials[forceField.i].SetVector("_Color", new Vector4(forceField.shieldColor.r, forceField.shieldColor.g, forceField.shieldColor.b, forceField.shieldColor.a + forceField.brightnessCollision));
			}

			foreach(MeshRenderer m in forceField.mesh)
			{
				m.materials[forceField.i].SetVector("_Position", transform.InverseTransformPoint(point));
			}
		}

		forceField.mTime = 1;
		forceField.hit=true;
		forceField.hit2=true;
	}

	void OnCollisionEnter (Collision collision) {
		// Each contact overwrites _Position, so the last contact's point is the one left in the
		// shader.
		foreach (ContactPoint contact in collision.contacts) {
			if(forceField.mesh != null)
			{
				foreach(MeshRenderer m in forceField.mesh)
				{
					m.materials[forceField.i].SetVector("_Color", new Vector4(forceField.shieldColor.r, forceField.shieldColor.g, forceField.shieldColor.b, forceField.shieldColor.a + forceField.brightnessCollision));
				}

				foreach(MeshRenderer m in forceField.mesh)
				{
					m.materials[forceField.i].SetVector("_Position", transform.InverseTransformPoint(contact.point));
				}

				// Here mTime and the flags change only when mesh is set; PointHit sets them even
				// without a mesh.
				forceField.mTime = 1;
				forceField.hit=true;
				forceField.hit2=true;
			}
		}
	}

}
