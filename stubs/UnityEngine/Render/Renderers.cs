// Stand-in for the Unity engine: renderers and mesh holders. Nothing is drawn; they keep
// the materials, meshes and flags the game sets.
namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] Material m_SharedMaterial;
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

		// Like Unity: the first read gives this renderer its own copy of the shared material, named "... (Instance)".
		public Material material
		{
			get
			{
				if (!m_Instanced && m_SharedMaterial != null)
				{
					Material shared = m_SharedMaterial;
					m_SharedMaterial = new Material(shared);
					m_SharedMaterial.name = shared.name + " (Instance)";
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
				return WorldBounds.Of(transform, b.center, b.size);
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
				return WorldBounds.Of(rootBone != null ? rootBone : transform, localBounds.center, localBounds.size);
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
		[SerializeField] Vector3[] m_Positions = new Vector3[2];

		[SerializeField] Color m_StartColor = Color.white;
		[SerializeField] Color m_EndColor = Color.white;

		public void SetColors(Color start, Color end)
		{
			m_StartColor = start;
			m_EndColor = end;
		}

		public void SetPosition(int index, Vector3 position)
		{
			// A new array each time: a copy made by Instantiate may share the old one.
			Vector3[] positions = new Vector3[System.Math.Max(m_Positions.Length, index + 1)];
			m_Positions.CopyTo(positions, 0);
			positions[index] = position;
			m_Positions = positions;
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

	static class WorldBounds
	{
		// The world box around a box given in t's local space: its eight corners, wrapped.
		internal static Bounds Of(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 e = size * 0.5f;
			Vector3 min = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
			Vector3 max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
				Vector3 p = t.TransformPoint(center + corner);
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
			return new Bounds((min + max) * 0.5f, max - min);
		}
	}

	// Lets a camera show GUIText; nothing is shown here.
	public sealed class GUILayer : Behaviour
	{
	}

	public static class StaticBatchingUtility
	{
		// Unity merges the static meshes under root for drawing; the objects stay as they are.
		public static void Combine(GameObject staticBatchRoot)
		{
		}
	}
}
