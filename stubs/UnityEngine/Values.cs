// Stands in for the Unity engine's value types: a plain stand-in, not the engine.
using System;

namespace UnityEngine {
    public struct Vector2 {
        public float x, y;
        public Vector2 (float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
        public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
        public static Vector2 MoveTowards (Vector2 current, Vector2 target, float maxDistanceDelta) =>
            Vector3.MoveTowards (current, target, maxDistanceDelta);
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3 (float x, float y) : this (x, y, 0) { }
        /// <summary>Lands exactly on target once it is within maxDistanceDelta.</summary>
        public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
            float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
            float distance = (float)Math.Sqrt (dx * dx + dy * dy + dz * dz);
            if (distance == 0 || distance <= maxDistanceDelta) return target;
            float f = maxDistanceDelta / distance;
            return new Vector3 (current.x + dx * f, current.y + dy * f, current.z + dz * f);
        }
    }

    public struct Color {
        public float r, g, b, a;
        public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color (1, 1, 1, 1);
        public static Color green => new Color (0, 1, 0, 1);
        public override string ToString () => FormattableString.Invariant ($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
    }

    public struct Rect {
        public float x, y, width, height;
        public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Overlaps (Rect other) =>
            other.x + other.width > x && other.x < x + width && other.y + other.height > y && other.y < y + height;
    }

    public static class Time {
        /// <summary>
        /// A settable field here, written by Engine.Frame; scripts in Unity can only read
        /// Time.deltaTime.
        /// </summary>
        public static float deltaTime;
    }
}
