/*
 * Base class whose virtual Load, Unload and texture count do nothing or return zero; subclasses
 * override only what they need.
 */
using UnityEngine;
using System;
using UIMenu;

namespace UIMenu
{
	public abstract class IAtlasSceneLoader
	{
        public virtual void Load()
        {
        }

        public virtual void Load(Action callback)
        {
        }
        
        public virtual void Unload()
        {
        }

        public virtual int GetCountTextures()
        {
            return 0;
        }
	}
}
