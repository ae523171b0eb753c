// Stand-in for Unity's UnityEngine.Rect, Bounds and Color (the host engine is not rebuilt here).
using System;

namespace UnityEngine
{
	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y) { }
		public Vector2 size => new Vector2(width, height);
		public Vector2 center => new Vector2(x + width / 2, y + height / 2);
		public Vector2 min => new Vector2(xMin, yMin);
		public float xMin { get => x; set { width += x - value; x = value; } }
		public float yMin { get => y; }
		public float xMax { get => x + width; set => width = value - x; }
		public float yMax { get => y + height; }
	}

	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		public Vector3 max => center + extents;
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1, 1);
		public static Color black => new Color(0, 0, 0, 1);
		public static Color red => new Color(1, 0, 0, 1);
		/// <summary>
		/// Exact per channel here; Unity compares colors as Vector4s, so channels that differ by a
		/// tiny amount still count as equal.
		/// </summary>
		public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
		public static bool operator !=(Color x, Color y) => !(x == y);
		public override bool Equals(object o) => o is Color c && this == c;
		public override int GetHashCode() => HashCode.Combine(r, g, b, a);
	}
}
