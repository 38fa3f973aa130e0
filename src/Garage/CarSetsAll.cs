/*
 * Asset holding the list of every car's upgrade set, created from the editor menu.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Garage
{
    [CreateAssetMenu(fileName = "CarSetsAll", menuName = "Assets/Create/All sets list", order = 1)]
    public class CarSetsAll : ScriptableObject
    {

        public List<CarSet> m_CarsSetsList;

    }
}
