// Stand-in for the Unity engine's Transform and its math types, written from what the game's scripts
// call. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Position and rotation kept relative to the parent, so children move with it; no scale.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>
        /// Setting the parent keeps the world position and rotation.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                var worldPosition = position;
                var worldRotation = rotation;
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation*localPosition; }
            set
            {
                localPosition = parentTransform == null
                    ? value
                    : Quaternion.Inverse(parentTransform.rotation)*(value - parentTransform.position);
            }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation*localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation)*value; }
        }

        public Vector3 eulerAngles
        {
            // Write-only here; Unity's eulerAngles can also be read.
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 forward
        {
            get { return rotation*Vector3.forward; }
        }

        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            // An index out of range throws the list's ArgumentOutOfRangeException here; Unity
            // throws a UnityException instead.
            return children[index];
        }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }
    }

    /// <summary>
    /// Unlike Unity's Vector3, no == or != operator is defined here, so vectors cannot be compared
    /// with those operators.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static readonly Vector3 zero = new Vector3(0, 0, 0);
        public static readonly Vector3 one = new Vector3(1, 1, 1);
        public static readonly Vector3 up = new Vector3(0, 1, 0);
        public static readonly Vector3 down = new Vector3(0, -1, 0);
        public static readonly Vector3 forward = new Vector3(0, 0, 1);
        public static readonly Vector3 right = new Vector3(1, 0, 0);

        public float magnitude
        {
            get { return (float) Math.Sqrt(Dot(this, this)); }
        }

        public Vector3 normalized
        {
            // Only an exactly zero vector gives zero here; Unity's also returns zero for vectors
            // shorter than a small epsilon.
            get { return magnitude > 0 ? this/magnitude : zero; }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator -(Vector3 a)
        {
            return new Vector3(-a.x, -a.y, -a.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x*d, a.y*d, a.z*d);
        }

        public static Vector3 operator /(Vector3 a, float d)
        {
            return new Vector3(a.x/d, a.y/d, a.z/d);
        }

        public static float Dot(Vector3 a, Vector3 b)
        {
            return a.x*b.x + a.y*b.y + a.z*b.z;
        }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y*b.z - a.z*b.y, a.z*b.x - a.x*b.z, a.x*b.y - a.y*b.x);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a)*Mathf.Clamp01(t);
        }

        public override string ToString()
        {
            return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w*b.x + a.x*b.w + a.y*b.z - a.z*b.y,
                a.w*b.y - a.x*b.z + a.y*b.w + a.z*b.x,
                a.w*b.z + a.x*b.y - a.y*b.x + a.z*b.w,
                a.w*b.w - a.x*b.x - a.y*b.y - a.z*b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = Vector3.Cross(u, v)*2f;
            return v + t*q.w + Vector3.Cross(u, t);
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            var half = angle*Mathf.Deg2Rad/2f;
            var a = axis.normalized*(float) Math.Sin(half);
            return new Quaternion(a.x, a.y, a.z, (float) Math.Cos(half));
        }

        /// <summary>
        /// Turns z degrees about z, then x about x, then y about y.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up)*AngleAxis(x, Vector3.right)*AngleAxis(z, Vector3.forward);
        }

        /// <summary>
        /// Faces forward with the world up kept upward; no roll.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            var f = forward.normalized;
            return Euler((float) -Math.Asin(Mathf.Clamp(f.y, -1, 1))*Mathf.Rad2Deg,
                (float) Math.Atan2(f.x, f.z)*Mathf.Rad2Deg, 0);
        }

        public static Quaternion Inverse(Quaternion q)
        {
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }

        public static float Angle(Quaternion a, Quaternion b)
        {
            var dot = Math.Min(Math.Abs(a.x*b.x + a.y*b.y + a.z*b.z + a.w*b.w), 1f);
            return (float) Math.Acos(dot)*2f*Mathf.Rad2Deg;
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            var dot = a.x*b.x + a.y*b.y + a.z*b.z + a.w*b.w;
            if (dot < 0)
            {
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
                dot = -dot;
            }
            float wa = 1 - t, wb = t;
            if (dot < 0.9995f)
            {
                var theta = Math.Acos(dot);
                wa = (float) (Math.Sin(wa*theta)/Math.Sin(theta));
                wb = (float) (Math.Sin(wb*theta)/Math.Sin(theta));
            }
            var q = new Quaternion(a.x*wa + b.x*wb, a.y*wa + b.y*wb, a.z*wa + b.z*wb, a.w*wa + b.w*wb);
            var length = (float) Math.Sqrt(q.x*q.x + q.y*q.y + q.z*q.z + q.w*q.w);
            return new Quaternion(q.x/length, q.y/length, q.z/length, q.w/length);
        }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public const float Deg2Rad = (float) Math.PI/180f;
        public const float Rad2Deg = 180f/(float) Math.PI;

        public static float Clamp(float value, float min, float max)
        {
            return Math.Max(min, Math.Min(max, value));
        }

        public static float Clamp01(float value)
        {
            return Clamp(value, 0, 1);
        }

        public static float Floor(float f)
        {
            return (float) Math.Floor(f);
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a)*Clamp01(t);
        }

        public static float MoveTowards(float current, float target, float maxDelta)
        {
            return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current)*maxDelta;
        }

        public static float Atan2(float y, float x)
        {
            return (float) Math.Atan2(y, x);
        }
    }
}
