// Stand-in for UnityEngine.Light and ParticleSystem: their settings and playing state kept, nothing lit or emitted.
namespace UnityEngine
{
	public enum LightShadows
	{
		None = 0,
		Hard = 1
	}

	public sealed class Light : Behaviour
	{
		public LightShadows shadows { get; set; }
	}

	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Stop() => isPlaying = false;
	}
}
