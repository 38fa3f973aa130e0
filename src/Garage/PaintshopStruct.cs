using System;
using UnityEngine;

namespace Garage
{
    /// <summary>
    /// One car of the current paint-shop zone: its vehicle component, the body colour saved for
    /// it, and the component that paints it. PaintShopCarManager fills one per car of the zone.
    /// </summary>
    [Serializable]
    public struct PaintshopStruct
    {
        public RCVehicle CurrentCarSpecs;
        public Color CurrentSavedColor;
        public PaintShopOneCar OnePaintShopComponent;
    }
}
