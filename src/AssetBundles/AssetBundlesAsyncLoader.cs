/*
 * Runs the coroutines behind bundle downloads, asynchronous asset loads, delayed unloads and cache
 * cleaning, so static callers can use Unity's coroutine scheduler. Download hands each request to
 * AssetBundlesResource and starts one draining coroutine that keeps calling
 * AssetBundlesResource.Progress until the pending list is empty. Each asset load raises a shared
 * counter while it is in flight. UnloadAsync waits for that counter to reach zero, so a bundle is
 * not unloaded while a load started here is still running.
 */
using System;
using System.Collections;
using UnityEngine;

namespace AssetBundles
{
    public class AssetBundlesAsyncLoader : MonoBehaviour
    {
        /// <summary>
        /// Number of InternalLoadAsync coroutines that have started but not yet called back;
        /// InternalUnloadAsync polls it.
        /// </summary>
        private int asyncLoadCount;
        /// <summary>
        /// Non-null while DownloadBundles is running, which stops Download from starting a second
        /// drain of the same shared list.
        /// </summary>
        private Coroutine bundlesDownloadCoroutine;

        public void Awake()
        {
            // Keeps the loader alive across scene loads so a scene change does not stop its queued
            // coroutines.
            DontDestroyOnLoad(this);
        }

        public void Download(string url, int version, int package, Action<string, float> downloadProgressCallback, Action<string, string, int, int> downloadErrorCallback, Action<AssetBundle> onComplete)
        {
            // The request is queued before the coroutine check, so a drain that is already running
            // picks it up on its next Progress call.
            AssetBundlesResource.AddBundleToDownloadList(url, version, package, downloadProgressCallback, downloadErrorCallback, onComplete);

            if (bundlesDownloadCoroutine == null)
            {
                bundlesDownloadCoroutine = StartCoroutine(DownloadBundles());
            }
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

        public void CleanCache(Action<Boolean> onComplete)
        {
            StartCoroutine(InternalCleanCache(onComplete));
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
            while (asyncLoadCount > 0)
            {
                // Checks again on a later frame until every load started by this loader has
                // finished.
                yield return 0.1f;
            }

            AssetBundlesResource.Unload(url, version, allObjects);
        }

        IEnumerator InternalCleanCache(Action<Boolean> onComplete)
        {
            // When caching is disabled, the callback is never invoked.
            if (Caching.enabled)
            {
                while (!Caching.ready)
                {
                    yield return null;
                }

                // Once the cache is ready, passes the success flag from Caching.CleanCache to the
                // caller.
                onComplete(Caching.CleanCache());
            }
        }

        IEnumerator DownloadBundles()
        {
            // Wait for cache to be ready.
            if (Caching.enabled)
            {
                while (!Caching.ready)
                {
                    yield return new WaitForSeconds(0.05f);
                }
            }

            // Progress starts the next pending download when none is active and reports whether
            // the active one completed. The loop ends once every entry has been removed, either by
            // success or by error.
            while (!AssetBundlesResource.BundlesDownloadListIsEmpty())
            {
                if (!AssetBundlesResource.Progress())
                {
                    yield return new WaitForSeconds(0.001f);
                }
                else
                {
                    yield return new WaitForSeconds(0.001f);
                }
            }

            // Cleared so that the next Download call starts a fresh drain.
            bundlesDownloadCoroutine = null;
            yield break;
        }
    }
}
