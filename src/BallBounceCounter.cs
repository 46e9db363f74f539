/*
 * An empty MonoBehaviour component that declares no fields and no behaviour.
 */
using UnityEngine;

public class BallBounceCounter : MonoBehaviour 
{
}
