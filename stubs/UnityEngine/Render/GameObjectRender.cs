// Stand-in for the Unity engine: the rendering and animation members of GameObject
// (primitives and pose sampling). Nothing is drawn; a clip's Transform curves pose the transforms.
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

		// Poses the object and its children as the clip is at that time.
		public void SampleAnimation(AnimationClip clip, float time)
		{
			clip.Pose(this, time);
		}
	}
}
