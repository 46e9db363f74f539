// Stand-in for the Unity engine: ParticleSystem. No particles are simulated or drawn; the
// system keeps the settings the game gives it.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public bool loop = true;
		public Color startColor = Color.white;
		public float startSize = 1f;
		public float startSpeed = 5f;
		public float startLifetime = 5f;

		// Unity starts (or stops) emitting here and in the child systems; nothing is emitted here.
		public void Play()
		{
		}

		public void Stop()
		{
		}
	}
}
