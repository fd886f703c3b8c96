using System;
using System.Collections.Generic;
using UnityEngine;

namespace Content
{
    /// <summary>
    /// A page's colourable regions, loaded from its bundle.
    /// </summary>
    public class ImageData : ScriptableObject
    {
        public List<Region> Regions = new List<Region>();
    }

    [Serializable]
    public class Region
    {
        public int ID;
    }
}
