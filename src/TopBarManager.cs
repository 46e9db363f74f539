/*
 * A MonoBehaviour whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class TopBarManager : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
