/*
 * Holds one car's engine and wheel upgrade assets together with the name of the car they belong
 * to, as an asset created from the editor menu.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Garage
{
  [CreateAssetMenu(fileName = "CarSet_CARNAME", menuName = "Assets/Create/Car set", order = 2)]
  public class CarSet : ScriptableObject
  {
        public string m_CarName; // MainWindowController.CAR_NAME_FORD ect.

        [Header("Engine:")]
        public List<CarEngineUpgrade> m_EngineUpgrades;

        [Header("Wheels:")]
        public List<CarWheelUpgrade> m_WheelUpgrades;

    }
}
