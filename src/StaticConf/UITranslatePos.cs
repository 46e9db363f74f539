/*
 * Holds one shared, assignable Vector3 at z -2000.
 */
using UnityEngine;

namespace StaticConf {
    public static class UITranslatePos {
        public static Vector3 away = new Vector3(0.0f, 0.0f, -2000.0f);
    }
}
