/*
 * Serializable record of one car's paint state: a setup flag and a body color.
 */
using UnityEngine;

namespace Garage
{
	[System.Serializable]
	public class PaintShopDataOneCar
	{
		public bool IsAlreadySetuped;
		public Color BodyCarColor;
	}
}
