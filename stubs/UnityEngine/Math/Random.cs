// Stand-in for UnityEngine.Random: pseudo-random numbers and points.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_rng = new System.Random();

		// [0, 1] inclusive
		public static float value => (float)(s_rng.Next(0, 16777217) / 16777216.0);
		// min inclusive, max exclusive (max when min >= max)
		public static int Range(int min, int max) => min < max ? s_rng.Next(min, max) : min > max ? max + 1 + s_rng.Next(0, min - max) : min;
		// both inclusive
		public static float Range(float min, float max) => min + (max - min) * value;

		public static Vector3 onUnitSphere
		{
			get
			{
				float z = Range(-1f, 1f), a = Range(0f, 2f * Mathf.PI), r = Mathf.Sqrt(1f - z * z);
				return new Vector3(r * Mathf.Cos(a), r * Mathf.Sin(a), z);
			}
		}
		public static Vector3 insideUnitSphere => onUnitSphere * Mathf.Pow(value, 1f / 3f);
	}
}
