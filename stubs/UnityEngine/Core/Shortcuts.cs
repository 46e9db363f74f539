// Stand-in for the Unity engine: the component shortcuts of GameObject and Component (renderer, collider, ...),
// each the first component of that kind on the game object.
namespace UnityEngine
{
	public sealed partial class GameObject
	{
		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public ParticleSystem particleSystem
		{
			get { return GetComponent<ParticleSystem>(); }
		}
	}

	public partial class Component
	{
		public Renderer renderer
		{
			get { return m_GameObject.renderer; }
		}

		public Animation animation
		{
			get { return m_GameObject.animation; }
		}

		public Collider collider
		{
			get { return m_GameObject.collider; }
		}

		public Rigidbody rigidbody
		{
			get { return m_GameObject.rigidbody; }
		}

		public Camera camera
		{
			get { return m_GameObject.camera; }
		}

		public AudioSource audio
		{
			get { return m_GameObject.audio; }
		}

		public ParticleSystem particleSystem
		{
			get { return m_GameObject.particleSystem; }
		}
	}
}
