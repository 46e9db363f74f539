// Stand-in for the Unity engine: renderers and mesh holders. Nothing is drawn; they keep
// the materials, meshes and flags the game sets.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material m_SharedMaterial;
		bool m_Instanced;

		public bool enabled = true;
		public int lightmapIndex = -1;

		// What Unity's culling would say; the stand-in sees every enabled renderer.
		public bool isVisible
		{
			get { return enabled && gameObject.activeInHierarchy; }
		}

		public Material sharedMaterial
		{
			get { return m_SharedMaterial; }
			set { m_SharedMaterial = value; m_Instanced = false; }
		}

		// Like Unity: the first read gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (!m_Instanced && m_SharedMaterial != null)
				{
					m_SharedMaterial = new Material(m_SharedMaterial);
					m_Instanced = true;
				}
				return m_SharedMaterial;
			}
			set { m_SharedMaterial = value; m_Instanced = true; }
		}

		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	public class MeshRenderer : Renderer
	{
		public override Bounds bounds
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				if (filter == null || filter.sharedMesh == null)
					return base.bounds;
				Bounds b = filter.sharedMesh.bounds;
				return new Bounds(transform.TransformPoint(b.center), b.size);
			}
		}
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public Transform[] bones = new Transform[0];
		public Transform rootBone;
		public Bounds localBounds;

		public override Bounds bounds
		{
			get
			{
				Transform t = rootBone != null ? rootBone : transform;
				return new Bounds(t.TransformPoint(localBounds.center), localBounds.size);
			}
		}

		// Unity poses the mesh by its bones; the stand-in has no skinning, so the snapshot is the mesh itself.
		public void BakeMesh(Mesh mesh)
		{
			if (sharedMesh != null)
				mesh.CopyFrom(sharedMesh);
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;

		public Mesh mesh
		{
			get { return sharedMesh; }
			set { sharedMesh = value; }
		}
	}

	public class LineRenderer : Renderer
	{
		Vector3[] m_Positions = new Vector3[2];

		Color m_StartColor = Color.white;
		Color m_EndColor = Color.white;

		public void SetColors(Color start, Color end)
		{
			m_StartColor = start;
			m_EndColor = end;
		}

		public void SetPosition(int index, Vector3 position)
		{
			if (index >= m_Positions.Length)
				System.Array.Resize(ref m_Positions, index + 1);
			m_Positions[index] = position;
		}
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Font font;
		public Color color = Color.white;
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
	}
}
