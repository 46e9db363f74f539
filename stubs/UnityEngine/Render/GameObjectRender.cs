// Stand-in for the Unity engine: the rendering and animation members of GameObject
// (primitives and pose sampling). Nothing is drawn or posed.
namespace UnityEngine
{
	public enum PrimitiveType
	{
		Sphere = 0,
		Capsule = 1,
		Cylinder = 2,
		Cube = 3,
		Plane = 4,
		Quad = 5
	}

	public sealed partial class GameObject
	{
		// A game object named after the primitive, with a mesh holder, a renderer and a collider of its shape.
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = type.ToString() };
			go.AddComponent<MeshRenderer>();
			switch (type)
			{
				case PrimitiveType.Sphere: go.AddComponent<SphereCollider>(); break;
				case PrimitiveType.Capsule: go.AddComponent<CapsuleCollider>(); break;
				case PrimitiveType.Cylinder: go.AddComponent<CapsuleCollider>(); break;
				case PrimitiveType.Cube: go.AddComponent<BoxCollider>(); break;
				default: go.AddComponent<MeshCollider>(); break;
			}
			return go;
		}

		// Unity poses the object as the clip is at that time; there is no pose here.
		public void SampleAnimation(AnimationClip clip, float time)
		{
		}
	}
}
