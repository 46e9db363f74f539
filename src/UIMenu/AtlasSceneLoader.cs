/*
 * Loader for one atlas configuration: Load asks AtlasLoader for the content named by atlasConfId
 * and, when it reports completion, OnLoadFinished marks the configurator's textures loaded and
 * then runs the stored callback. Unload clears that mark only when the configurator holds at least
 * one atlas.
 */
using UnityEngine;
using UIMenu;
using System;

namespace UIMenu
{
    public class AtlasSceneLoader : IAtlasSceneLoader
    {
        private string atlasConfId = string.Empty;
        private string sceneId = string.Empty;
        private AtlasConfigurator atlasConf;
        /// <summary>
        /// Each Load call replaces this, so only the callback of the latest Load runs when loading
        /// finishes.
        /// </summary>
        private Action OnAtlasSceneLoaderFinished = null;    

        public AtlasSceneLoader(string atlasConfId, string sceneId, AtlasConfigurator atlasConf)
        {
            this.atlasConfId = atlasConfId;
            this.sceneId = sceneId;
            this.atlasConf = atlasConf;
        }

        public override void Load ()
        {
            Load(null);
        }

        public override void Load (Action callback)
        {
            this.OnAtlasSceneLoaderFinished = callback;

            // With an empty configuration id nothing is loaded and the callback is never invoked.
            if (atlasConfId != string.Empty)
            {
                AtlasLoader.LoadContent(atlasConfId, OnLoadFinished);
            }
        }

        public override void Unload()
        {
            if (atlasConf.GetNumAtlas() > 0)
            {
                atlasConf.UnsetAtlasTextureLoaded();
            }
        }

        public override int GetCountTextures()
        {
            return atlasConf.GetNumAtlas();
        }

        private void OnLoadFinished()
        {
            // The loaded mark is set before the callback, so the callback already sees textures
            // flagged as loaded.
            if (atlasConf != null)
            {
                atlasConf.SetAtlasTextureLoaded();
            }

            if (OnAtlasSceneLoaderFinished != null)
            {
                OnAtlasSceneLoaderFinished();
            }
        }
        
        private void OnDestroy()
        {
            atlasConf = null;
        }
    }
}
