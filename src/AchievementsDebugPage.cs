/*
 * Unity MonoBehaviour whose Start and OnDestroy hooks are both empty.
 */
using UnityEngine;

public class AchievementsDebugPage : MonoBehaviour {

    void Start()
    {
    }

    void OnDestroy()
    {
    }
}
