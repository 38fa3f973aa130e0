/*
 * Spawns a copy of the nitro effect prefab as a child of the car and shows it only while the
 * controller's boostInput exceeds 1.01 and its speed exceeds 100.
 */
using UnityEngine;

public class RCBootEffect : MonoBehaviour {

	public GameObject m_Nitroffect;

	private RCC_CarControllerV3 m_RCCCarController;

	private void Start ()
	{
		if(m_Nitroffect == null)
		{
			return;
		}
		
		// From here the field holds the child instance, not the prefab.
		m_Nitroffect = (GameObject) Instantiate(m_Nitroffect,transform.position,Quaternion.identity);
		m_Nitroffect.transform.parent = transform;
		m_Nitroffect.transform.localPosition = Vector3.zero;
		m_Nitroffect.transform.localRotation = Quaternion.identity;
		m_RCCCarController = GetComponent<RCC_CarControllerV3>();
	
	}
	
	private void Update ()
	{
		if(m_Nitroffect == null || m_RCCCarController == null )
		{
			return;
		}
		if( (m_RCCCarController.boostInput > 1.01f) && m_RCCCarController.speed > 100.0f)
		{
			m_Nitroffect.SetActive( true );
		}
		else
		{
			m_Nitroffect.SetActive( false );
		}
	
	}
}
