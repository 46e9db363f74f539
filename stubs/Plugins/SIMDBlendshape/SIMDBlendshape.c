/* Stand-in for the native SIMDBlendshape plug-in: the vertex sums that src/BSPlugin.cs calls, in plain C.
   Built into libSIMDBlendshape by Plugins.csproj. Vertices are three floats each, as UnityEngine.Vector3. */

typedef struct { float x, y, z; } Vec3;

void _Init_SIMDBSPlugin(void)
{
}

/* result = a + (b - a) * blend, vertex by vertex. */
int _BlendShapeProcedure(Vec3 *result, const Vec3 *a, const Vec3 *b, int count, float blend)
{
	for (int i = 0; i < count; i++)
	{
		result[i].x = a[i].x + (b[i].x - a[i].x) * blend;
		result[i].y = a[i].y + (b[i].y - a[i].y) * blend;
		result[i].z = a[i].z + (b[i].z - a[i].z) * blend;
	}
	return 1;
}

/* result = base plus each of the sets of displacements, which lie end to end, a block of count each. */
void _DisplaceMesh(Vec3 *result, const Vec3 *base, const Vec3 *displacements, int sets, int count)
{
	for (int i = 0; i < count; i++)
	{
		Vec3 v = base[i];
		for (int s = 0; s < sets; s++)
		{
			v.x += displacements[s * count + i].x;
			v.y += displacements[s * count + i].y;
			v.z += displacements[s * count + i].z;
		}
		result[i] = v;
	}
}
