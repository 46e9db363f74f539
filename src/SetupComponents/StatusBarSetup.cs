/*
 * Setup step with no work on Init; Deinit disposes the held status bar handle when one is set.
 */
using System;
using UnityEngine;

using StaticConf;

namespace SetupComponents
{
    public class StatusBarSetup : GameSetupComponent
    {
        private static readonly int id = "StatusBarSetup".GetHashCode();
        public static int ID { get { return id; } }

        private IDisposable disposableStatusBar;

        private StatusBarSetup()
        { }

        public static StatusBarSetup Create()
        {
            return new StatusBarSetup();
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents)
        {
        }

        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            // The null check makes Deinit do nothing when no handle is held; the field is not
            // cleared after Dispose.
            if( disposableStatusBar != null )
                disposableStatusBar.Dispose();
        }
    }
}
