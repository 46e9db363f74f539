// Stand-in for NGUI: UIFont, a bitmap font that labels can use.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
