/*
 * Lazily created singleton that maps integer ids to BaseMinigame factory functions. Its
 * constructor registers BaseMinigame.Create under the hash code of "BaseMinigame".
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Minigame
{
	public class MinigameRegister
	{
        private MinigameRegister()
		{
            this.AddRegistryEntry("BaseMinigame".GetHashCode(), BaseMinigame.Create);
		}

		~MinigameRegister()
		{
			instance = null;
		}

		static MinigameRegister instance = null;

		static Dictionary<int, Func<BaseMinigame>> mKickMinigameContainer = new  Dictionary<int, Func<BaseMinigame>>();

		public static MinigameRegister getInstance()
		{
			if (instance == null) 
			{
				instance = new MinigameRegister ();
			}

			return instance;
		}

		/// <summary>
		/// Adding an id that is already present throws, and GetDelegate throws for an id that was
		/// never added.
		/// </summary>
		public void AddRegistryEntry(int  iId, Func<BaseMinigame> iMethodCreator)
		{
			mKickMinigameContainer.Add (iId, iMethodCreator);

		}

		public Func<BaseMinigame> GetDelegate(int iIdMinigame)
		{
			return mKickMinigameContainer [iIdMinigame]; 
		}

	}
}
