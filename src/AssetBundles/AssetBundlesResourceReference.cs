/*
 * Coroutine host for asynchronous asset loads and delayed unloads, doing the load and unload work
 * of AssetBundlesAsyncLoader without downloads or cache cleaning. A counter rises for each load in
 * flight, and UnloadAsync waits for it to reach zero before it calls AssetBundlesResource.Unload.
 */
using System;
using System.Collections;
using UnityEngine;

namespace AssetBundles
{
    public class AssetBundlesResourceReference : MonoBehaviour
    {
        /// <summary>
        /// Counts only the loads started on this instance.
        /// </summary>
        private int asyncLoadCount;

        public void Awake()
        {
            DontDestroyOnLoad(this);
        }

        public void LoadAsync(AssetBundle assetBundle, string name, Type type, Action<AssetBundle, UnityEngine.Object> onComplete)
        {
            StartCoroutine(InternalLoadAsync(assetBundle, name, type, onComplete));
        }

        public void LoadAsync(AssetBundle assetBundle, string name, Type type, Action<UnityEngine.Object> onComplete)
        {
            StartCoroutine(InternalLoadAsync(assetBundle, name, type, onComplete));
        }

        public void UnloadAsync(string url, int version, bool allObjects)
        {
            StartCoroutine(InternalUnloadAsync(url, version, allObjects));
        }

        IEnumerator InternalLoadAsync(AssetBundle assetBundle, string name, Type type, Action<AssetBundle, UnityEngine.Object> onComplete)
        {
            ++asyncLoadCount;
            AssetBundleRequest request = assetBundle.LoadAsync(name, type);

            yield return request;

            onComplete(assetBundle, request.asset);
            --asyncLoadCount;
        }

        IEnumerator InternalLoadAsync(AssetBundle assetBundle, string name, Type type, Action<UnityEngine.Object> onComplete)
        {
            ++asyncLoadCount;
            AssetBundleRequest request = assetBundle.LoadAsync(name, type);

            yield return request;

            onComplete(request.asset);
            --asyncLoadCount;
        }

        IEnumerator InternalUnloadAsync(string url, int version, bool allObjects)
        {
            // Checks again on a later frame until every load started here has called back.
            while (asyncLoadCount > 0)
            {
                yield return 0.1f;
            }

            AssetBundlesResource.Unload(url, version, allObjects);
        }
    }
}
