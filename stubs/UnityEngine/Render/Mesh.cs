// Stand-in for the Unity engine: Mesh and CombineInstance. A mesh is plain data in memory:
// vertices, uv, triangles, normals and bounds, combined and recalculated for real.
namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		Vector2[] m_Uv = new Vector2[0];
		int[] m_Triangles = new int[0];
		Vector3[] m_Normals = new Vector3[0];

		public Bounds bounds;

		public Mesh()
		{
		}

		public Vector3[] vertices
		{
			get { return (Vector3[])m_Vertices.Clone(); }
			set { m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0]; }
		}

		public Vector2[] uv
		{
			get { return (Vector2[])m_Uv.Clone(); }
			set { m_Uv = value != null ? (Vector2[])value.Clone() : new Vector2[0]; }
		}

		public int[] triangles
		{
			get { return (int[])m_Triangles.Clone(); }
			// Unity refuses triangles whose indices point past the vertex array and logs an error.
			// This stub keeps any indices, so a bad one only shows up later, as an index exception
			// in RecalculateNormals or as a dangling index in a combined mesh.
			set { m_Triangles = value != null ? (int[])value.Clone() : new int[0]; }
		}

		public Vector3[] normals
		{
			get { return (Vector3[])m_Normals.Clone(); }
			set { m_Normals = value != null ? (Vector3[])value.Clone() : new Vector3[0]; }
		}

		public int vertexCount
		{
			get { return m_Vertices.Length; }
		}

		// Unity tunes the upload for frequent changes; nothing to do here.
		public void MarkDynamic()
		{
		}

		internal void CopyFrom(Mesh other)
		{
			m_Vertices = (Vector3[])other.m_Vertices.Clone();
			m_Uv = (Vector2[])other.m_Uv.Clone();
			m_Triangles = (int[])other.m_Triangles.Clone();
			m_Normals = (Vector3[])other.m_Normals.Clone();
			bounds = other.bounds;
		}

		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0)
			{
				bounds = new Bounds(Vector3.zero, Vector3.zero);
				return;
			}
			Vector3 min = m_Vertices[0];
			Vector3 max = m_Vertices[0];
			foreach (Vector3 v in m_Vertices)
			{
				min = new Vector3(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y), Mathf.Min(min.z, v.z));
				max = new Vector3(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y), Mathf.Max(max.z, v.z));
			}
			bounds = new Bounds(new Vector3((min.x + max.x) * 0.5f, (min.y + max.y) * 0.5f, (min.z + max.z) * 0.5f),
				new Vector3(max.x - min.x, max.y - min.y, max.z - min.z));
		}

		// Smooth normals: each vertex takes the normalised sum of its triangles' face normals.
		public void RecalculateNormals()
		{
			float[] n = new float[m_Vertices.Length * 3];
			for (int t = 0; t + 2 < m_Triangles.Length; t += 3)
			{
				Vector3 a = m_Vertices[m_Triangles[t]];
				Vector3 b = m_Vertices[m_Triangles[t + 1]];
				Vector3 c = m_Vertices[m_Triangles[t + 2]];
				float ux = b.x - a.x, uy = b.y - a.y, uz = b.z - a.z;
				float vx = c.x - a.x, vy = c.y - a.y, vz = c.z - a.z;
				float fx = uy * vz - uz * vy, fy = uz * vx - ux * vz, fz = ux * vy - uy * vx;
				for (int k = 0; k < 3; k++)
				{
					int i = m_Triangles[t + k] * 3;
					n[i] += fx;
					n[i + 1] += fy;
					n[i + 2] += fz;
				}
			}
			m_Normals = new Vector3[m_Vertices.Length];
			for (int i = 0; i < m_Normals.Length; i++)
			{
				float len = Mathf.Sqrt(n[i * 3] * n[i * 3] + n[i * 3 + 1] * n[i * 3 + 1] + n[i * 3 + 2] * n[i * 3 + 2]);
				m_Normals[i] = len > 0f ? new Vector3(n[i * 3] / len, n[i * 3 + 1] / len, n[i * 3 + 2] / len) : Vector3.zero;
			}
		}

		public void CombineMeshes(CombineInstance[] combine)
		{
			CombineMeshes(combine, true, true);
		}

		// Appends every instance's geometry (moved by its matrix when useMatrices) into this mesh.
		// The stand-in keeps one sub-mesh, so mergeSubMeshes changes nothing.
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			var verts = new System.Collections.Generic.List<Vector3>();
			var uvs = new System.Collections.Generic.List<Vector2>();
			var tris = new System.Collections.Generic.List<int>();
			foreach (CombineInstance ci in combine)
			{
				if (ci.mesh == null)
					continue;
				int offset = verts.Count;
				foreach (Vector3 v in ci.mesh.m_Vertices)
					verts.Add(useMatrices ? MultiplyPoint(ci.transform, v) : v);
				Vector2[] u = ci.mesh.m_Uv;
				for (int i = 0; i < ci.mesh.m_Vertices.Length; i++)
					uvs.Add(i < u.Length ? u[i] : Vector2.zero);
				foreach (int t in ci.mesh.m_Triangles)
					tris.Add(t + offset);
			}
			m_Vertices = verts.ToArray();
			m_Uv = uvs.ToArray();
			m_Triangles = tris.ToArray();
			// Unity carries each source's normals into the combined mesh, transformed by its
			// matrix. This stub leaves the result with no normals, so RecalculateNormals has to be
			// called before they are read.
			m_Normals = new Vector3[0];
			RecalculateBounds();
		}

		static Vector3 MultiplyPoint(Matrix4x4 m, Vector3 v)
		{
			float x = m.m00 * v.x + m.m01 * v.y + m.m02 * v.z + m.m03;
			float y = m.m10 * v.x + m.m11 * v.y + m.m12 * v.z + m.m13;
			float z = m.m20 * v.x + m.m21 * v.y + m.m22 * v.z + m.m23;
			float w = m.m30 * v.x + m.m31 * v.y + m.m32 * v.z + m.m33;
			if (w != 0f && w != 1f)
			{
				x /= w;
				y /= w;
				z /= w;
			}
			return new Vector3(x, y, z);
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}
}
