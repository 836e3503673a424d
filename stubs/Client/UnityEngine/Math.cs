// Stand-in for Unity's value types and maths helpers: Vector3, Rect, Color, Mathf and Random.
namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }

		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

		// As in Unity: equal when closer than 1e-5.
		public static bool operator ==(Vector3 a, Vector3 b)
		{
			float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
			return dx * dx + dy * dy + dz * dz < 9.99999944E-11f;
		}

		public static bool operator !=(Vector3 a, Vector3 b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Vector3 v && x == v.x && y == v.y && z == v.z;
		}

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Rect
	{
		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public float x { get; set; }

		public float y { get; set; }

		public float width { get; set; }

		public float height { get; set; }

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
		}
	}

	// Only handed to the IMGUI colours (nothing is drawn).
	public struct Color
	{
		/// <summary>
		/// Both red and white give the same empty Color in this stub, unlike Unity, where red is
		/// (1, 0, 0, 1) and white is (1, 1, 1, 1).
		/// </summary>
		public static Color red { get { return new Color(); } }

		public static Color white { get { return new Color(); } }
	}

	public static class Mathf
	{
		public static int Abs(int value)
		{
			return System.Math.Abs(value);
		}

		public static float Abs(float value)
		{
			return System.Math.Abs(value);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		// min included, max excluded (min when max <= min).
		public static int Range(int min, int max)
		{
			return max <= min ? min : random.Next(min, max);
		}
	}
}
