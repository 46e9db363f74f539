/*
 * Shifts a fake lighting effect by writing the device's sideways gravity into a shader parameter
 * on each listed material every frame. It disables itself in Start, so nothing runs until other
 * code enables it.
 */
using UnityEngine;

namespace GameLogic
{
    public class FakeLightController : MonoBehaviour
    {
        public Material[] fakeLightMats;
        string displaceParam = "_Displ";
        [Range(-1, 1)]
        public float currentVal = 1;
        private float min = -0.25f;
        private float max = 0.25f;

        void Start()
        {
            this.enabled = false;
        }

        void Update()
        {
            // The dot product with Vector3.right is the x component of gravity, clamped to ±0.25;
            // for example, x = 0.6 gives 0.25.
            currentVal = Mathf.Clamp(Vector3.Dot(Input.gyro.gravity, Vector3.right), min, max);
            for (int i = 0; i < fakeLightMats.Length; i++)
            {
                fakeLightMats[i].SetFloat(displaceParam, currentVal);
            }
            Debug.LogError(" with NGUI 3.5.1 SetDirty is not static ");
        }
    }
}
