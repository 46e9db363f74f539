// Stand-in for the Unity engine: the Android Java bridge; off the device there is no Java side.
namespace UnityEngine
{
	public class AndroidJavaObject
	{
	}
}
