using System;
using UnityEngine;

namespace LPWAsset
{
    // Special water modes: Simple, Reflective, Refractive
    [System.Flags]
    public enum WaterMode
    {
        /// <summary>
        /// Simple is 0, the value with no flag set. Reflective and Refractive are separate bits, so
        /// both together make 3.
        /// </summary>
        Simple = 0,
        Reflective = 1,
        Refractive = 2,
    }
}
