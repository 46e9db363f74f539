/*
 * On Awake, binds this object's existing components as the standard source.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class StandardAudioSourceInit : MonoBehaviour
{
	void Awake()
	{
		StandardAudioSource.CreateStandardAudioSource(gameObject, false, "StandardSource");
	}
}
