// Stand-in for NGUI: SpringPosition, the component that eases an object to a place. The game only looks it up and
// removes it, so it holds nothing.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
}
