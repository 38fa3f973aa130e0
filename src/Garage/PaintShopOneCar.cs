/*
 * Paints a car's body meshes with one color. SetColorRaw writes the color into the first material
 * of each listed renderer, and GetColorRaw reads it back from the first renderer. On Start a
 * coroutine waits to the end of the frame and then colors the car. A car with an
 * RCC_AICarController gets a random pick from seven fixed colors; any other car gets
 * GlobalMultiplayerValues.SelectedBodyColor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
namespace Garage
{
	[System.Serializable]
	public class ColorizeMeshAdvanced
	{
		public MeshRenderer m_Renderer;
		public int m_IndexMaterialForColorise;
		
	}

	public class PaintShopOneCar : MonoBehaviour 
	{
		/// <summary>
		/// Renderers whose first material takes the body color; an empty list makes painting and
		/// reading log an error.
		/// </summary>
		public List<MeshRenderer> MeshRendererColoriseObjects;

		public List<ColorizeMeshAdvanced> m_AdvanceMeshRendererColoriseObjects;

		[Header ("debug current car:")]

		public RCVehicle CurrentrcVech;
		public List<Color> m_AiRandomColorList;
		public void SetColorRaw(Color c)
		{
			Debug.Log("PaintShopOneCar : SetColorRaw : " + c);			
			SetMeshColorSimple (c);

		}

		private void SetMeshColorSimple(Color c)
		{
			if (MeshRendererColoriseObjects.Count == 0)
			{
				Debug.LogError ("PaintShopOneCar : SetMeshColorSimple : ColoriseObjects.Count == 0, set objects in this prefab. Obj name is = " + transform.name + " + good luck! ;)");
				return;
			}
				
			// The break stops after the first material, so a renderer's other slots keep their
			// colors; null entries are skipped.
			foreach (MeshRenderer m in  MeshRendererColoriseObjects)
			{				
				if(m != null)
				{
					foreach (Material obm in m.materials)
					{
						obm.color = c;
						break;
					}
				}
			}
		}

		private void SetMeshColorAdvance(Color c)
		{
			if (m_AdvanceMeshRendererColoriseObjects.Count == 0)
			{
				return;
			}

			foreach (ColorizeMeshAdvanced o in  m_AdvanceMeshRendererColoriseObjects)
			{				
				if(o == null)
				{
					Debug.LogError ("PaintShopOneCar : SetMeshColorAdvance : No mesh renderer in. Car  Obj name is = " + transform.name + " + good luck! ;)");
					continue;
				}

				for (int indMat = 0; indMat < o.m_Renderer.materials.Length; indMat++)
				{
					if (indMat == o.m_IndexMaterialForColorise)
					{
						o.m_Renderer.materials[indMat].color = c;
					}
				}
			}
		}

		public Color GetColorRaw ()
		{
			if (MeshRendererColoriseObjects.Count == 0)
			{
				Debug.LogError ("PaintShopOneCar : SetColorRaw : ColoriseObjects.Count == 0, set objects in this prefab. Obj name is = " + transform.name + " + good luck! ;)");
				return Color.cyan;
			}

			// Reads only the first renderer's material, which matches the body color as long as
			// SetColorRaw has written every renderer with the same value.
			Color rez = MeshRendererColoriseObjects[0].material.color;		
			return rez;
		}

		private void FillAiColorsList()
		{
			// Rebuilt on each call, so the list holds exactly these seven colors.
			m_AiRandomColorList = new List<Color>();
			Color black = Color.black;
			Color blue = Color.blue;
			Color gray = Color.gray;
			Color green = Color.green;
			Color red = Color.red;
			Color white = Color.white;
			Color yellow = Color.yellow;
			m_AiRandomColorList.Add(black);
			m_AiRandomColorList.Add(blue);
			m_AiRandomColorList.Add(gray);
			m_AiRandomColorList.Add(green);
			m_AiRandomColorList.Add(red);
			m_AiRandomColorList.Add(white);
			m_AiRandomColorList.Add(yellow);
		}

		private Color GetRandpmColorFromList()
		{
			// Integer Random.Range excludes the upper bound, so with seven entries the index runs
			// from 0 to 6.
			int randomIndex = Random.Range(0, m_AiRandomColorList.Count);
			Color colorTemp = m_AiRandomColorList[randomIndex];
			return colorTemp;
		}

		private Color GenerateRandomColor()
		{
			int r = Random.Range(0, 255);
			int g = Random.Range(0, 255);
			int b = Random.Range(0, 255);

			Color result = new Color(r,g,b);
			return result;
		}

		void Awake()
		{
			
		}
		//Чтобы красилось для возрожденных ботов, червел
		IEnumerator RefreshColorTimed()
		{			
			// Waiting to the end of the frame lets the start-up frame finish before a color is
			// chosen; an AI controller on this same object selects the random branch, which stops
			// there.
			yield return new WaitForEndOfFrame ();
			if (transform.GetComponent<RCC_AICarController>())
			{
				FillAiColorsList();
				SetColorRaw(GetRandpmColorFromList());
				yield break;
			}

			Color refreshedColor = GlobalMultiplayerValues.SelectedBodyColor;

			SetColorRaw(refreshedColor);
		}
		// Use this for initialization
		void Start () 
		{
			StartCoroutine(RefreshColorTimed());
		}

		void OnEnable()
		{

		
		}
	}
}
