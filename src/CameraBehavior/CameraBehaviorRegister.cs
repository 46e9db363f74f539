/*
 * Keeps a process-wide table from int behavior ids to factory functions, each of which builds a
 * new behavior instance. getInstance creates the single instance lazily, and its constructor fills
 * the static table. Most ids are the GetHashCode of a class-name string; some come from a class's
 * BehaviourID. Callers look a factory up by id with GetDelegate and invoke it.
 */
using System;
using System.Collections.Generic;

namespace CameraBehavior 
{
    public class CameraBehaviorRegister
    {
        /// <summary>
        /// Created on the first getInstance call only; the table below is static, so the
        /// constructor must run once, or its Add calls would meet ids already present.
        /// </summary>
        private static CameraBehaviorRegister instance = null;
        private static Dictionary<int, Func<FreeCameraBehavior>> mCamBeahviorContainer = new Dictionary<int, Func<FreeCameraBehavior>>();

        private CameraBehaviorRegister()
        {
            // Each id must be distinct: a second entry with an equal id makes Dictionary.Add throw
            // and stops the constructor.
            AddRegistryEntry("FreeCameraBehavior".GetHashCode(), FreeCameraBehavior.Create);
            AddRegistryEntry("OnTopTargetBehavior".GetHashCode(), OnTopTargetBehavior.Create);
            AddRegistryEntry("OnTopTargetsBehavior".GetHashCode(), OnTopTargetsBehavior.Create);
            AddRegistryEntry("NearTargetBehavior".GetHashCode(), NearTargetBehavior.Create);
            AddRegistryEntry("FollowTargetBehavior".GetHashCode(), FollowTargetBehavior.Create);
            AddRegistryEntry("FollowTargetStatic".GetHashCode(), FollowTargetStatic.Create);
            AddRegistryEntry("FollowTargetDynamic".GetHashCode(), FollowTargetDynamic.Create);
            AddRegistryEntry("FollowTargetStartPosition".GetHashCode(), FollowTargetStartPosition.Create);
            AddRegistryEntry("TargetAreaInFrustumBehavior".GetHashCode(), TargetAreaInFrustumBehavior.Create);
            AddRegistryEntry("CameraBehindTarget".GetHashCode(), CameraBehindTarget.Create);
            AddRegistryEntry(CameraBehindTargetDynamic.BehaviourID, CameraBehindTargetDynamic.Create);
            AddRegistryEntry("FollowTargetBehind".GetHashCode(), FollowTargetBehind.Create);
            AddRegistryEntry(LookupTargetBehavior.BehaviourID, LookupTargetBehavior.Create);
            AddRegistryEntry(DynamicNearTargetBehavior.BehaviourID, DynamicNearTargetBehavior.Create);
            AddRegistryEntry(ProjectionMatrixBlenderBehavior.BehaviourID, ProjectionMatrixBlenderBehavior.Create);
            AddRegistryEntry("InstantTargetBehavior".GetHashCode(), InstantTargetBehavior.Create);
            AddRegistryEntry("CommentaryCameraBehavior".GetHashCode(), CommentaryCameraBehavior.Create);
            AddRegistryEntry(CameraStaticPosition.BehaviourID, CameraStaticPosition.Create);
            
        }

        public static CameraBehaviorRegister getInstance()
        {
            if (instance == null)
            {
                instance = new CameraBehaviorRegister();
            }
            return instance;
        }

        /// <summary>
        /// Also open to callers for extra entries; a duplicate id throws ArgumentException.
        /// </summary>
        public void AddRegistryEntry(int iId, Func<FreeCameraBehavior> iMethodCreator)
        {
            mCamBeahviorContainer.Add(iId, iMethodCreator);
        }

        public Func<FreeCameraBehavior> GetDelegate(int iIdCamera)
        {
            // An unregistered id throws KeyNotFoundException rather than returning null.
            return mCamBeahviorContainer[iIdCamera];
        }
    }
	
}
