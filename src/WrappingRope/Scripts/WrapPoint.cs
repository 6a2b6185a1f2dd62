/*
 * Holds the geometry of one rope wrap point. Lever averages the two normals, so (1,0,0) and
 * (0,1,0) give (0.5,0.5,0).
 */
using System;
using Object = UnityEngine.Object;

namespace WrappingRope.Scripts
{
    using UnityEngine;

    public class WrapPoint
    {
        public Vector3 Origin { get; set; }

        public Vector3 Normal1 { get; set; }
        public Vector3 Normal2 { get; set; }

        public Vector3 Lever { get { return Vector3.Lerp(Normal1, Normal2, 0.5f); } }

        public Vector3 EdgePoint1 { get; set; }
        public Vector3 EdgePoint2 { get; set; }
}
}
