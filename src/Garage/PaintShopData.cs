/*
 * Holds the inspector table of named paint colors and applies the player's pick. SetNewColor takes
 * the name from a color button and forwards it to PaintShopCarZone for the platform visuals. It
 * then records the name, resolves it to a color, saves that color for the current car through
 * PrefsManager, starts the car manager's delayed recolor and stores the color in
 * GlobalMultiplayerValues.SelectedBodyColor. Lookups return cyan when no name matches.
 */
using UnityEngine;

namespace Garage
{
	// Logic util for paint color select
	public class PaintShopData :  MonoBehaviour 
	{
		[System.Serializable]
		public struct ColorAssociation
		{
			public string name;
			public Color color;
		}	

		public static PaintShopData Instance;

		public ColorAssociation[] ColorsData;
		private string curColorName = string.Empty;

		public Color GetCarColorRaw (string carName)
		{
			// The result comes only from the name last recorded by SetNewColor; carName appears
			// only in the log.
			Debug.Log( "PaintShopData : GetCarColorRaw : carName = " + carName);

			Debug.Log( "PaintShopData : GetCarColorRaw : COLOR NAME  = " + curColorName);
			Color resultColor = GetColorAssotisation (curColorName);

			return resultColor;
		}

		public Color GetColorAssotisation (string ColorName)
		{
			// Linear search by exact name; among duplicates the first match wins, and an unmatched
			// name yields cyan without any log.
			Color resultColor = Color.cyan;

			foreach (ColorAssociation cl in ColorsData)
			{
				if (ColorName == cl.name)
				{
					return cl.color;
				}
			}

			return resultColor;
		}

		public void SetNewColor(StartScreenColorSelectButton colorButton)
		{
			string clName = colorButton.CurrentColorName;
			SetColorCarzone (clName);

			curColorName = clName;
			Debug.Log( "PaintShopData : SetNewColor : curColorName changed to  = " + curColorName);
			    
			//get color
			Color c = GetColorAssotisation (curColorName);

			//save
			PrefsManager.getInstance ().SetColor (PaintShopCarManager.Instance.CurrentCarSpecs.Name,	c);

			//Aaply color to actual car
			if (PaintShopCarManager.Instance)
			{
				// The manager's coroutine runs on this component, so disabling or destroying this
				// object stops it.
				StartCoroutine (PaintShopCarManager.Instance.SetColordelayed (c));
			}
			else
			{
				Debug.LogError ("PaintShopData : RefreshColorCar : PaintShopCarManager.Instance == null");
			}

			// PaintShopOneCar reads this shared value in its start-up coroutine to color non-AI
			// cars.
			GlobalMultiplayerValues.SelectedBodyColor = c;
		}

		private void SetColorCarzone (string colorName)
		{
			Debug.Log ("PaintShopData : RefreshColorCarzone colorName = " + colorName);

			if (PaintShopCarZone.Instance)
			{
				PaintShopCarZone.Instance.ShowColor (colorName);
			}
			else
			{
				Debug.LogError ("PaintShopOneColorButton : OnClick : PaintShopCarZone.Instance == null");
			}
		}

		private void ReadData ()
		{
			Debug.Log ("PaintShopData : ReadData");
			
			string outStr = string.Empty;
		}
		void Awake()
		{
			Instance = this;
		}
		// Use this for initialization
		void Start () 
		{
		}
		
		void Update () 
		{
		}
	}
}
