/*
 * At Start, for a body under an RCC_CarControllerV3, sets its material's _Cube texture from
 * RCGameManager's CubeMap when present and, for cars without AIController set, the color chosen in
 * GlobalMultiplayerValues.
 */
using UnityEngine;

public class RCVehicleBody : MonoBehaviour {
	private RCC_CarControllerV3 m_RCC_CarControllerV3;

	private Material m_Material;

	private void Start ()
	{
		m_RCC_CarControllerV3 = transform.GetComponentInParent<RCC_CarControllerV3>();
		if(m_RCC_CarControllerV3 == null)
		{
			return;
		}

		m_Material = GetComponent<MeshRenderer>().material;
		if(RCGameManager.Instance != null && RCGameManager.Instance.CubeMap != null)
		{
			m_Material.SetTexture("_Cube",RCGameManager.Instance.CubeMap);
		}

		if (!m_RCC_CarControllerV3.AIController)
		{
			m_Material.color = GlobalMultiplayerValues.SelectedBodyColor;
		}
	}


	
	
	private void Update ()
	{

	}
}
