// Stand-in for the Unity engine: ParticleSystem. No particles are simulated or drawn; the
// system keeps its settings and whether it plays (Play/Stop, recursing into children as Unity does).
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		bool m_Playing;

		public bool enableEmission = true;
		public bool loop = true;
		public Color startColor = Color.white;
		public float startSize = 1f;
		public float startSpeed = 5f;
		public float startLifetime = 5f;

		public bool isPlaying
		{
			get { return m_Playing; }
		}

		public void Play()
		{
			foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
				ps.m_Playing = true;
		}

		public void Stop()
		{
			foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
				ps.m_Playing = false;
		}
	}
}
