using UnityEngine;

/// <summary>
/// Wait for input command.
/// </summary>
public class WaitForInputCommand : BaseCommand
{
		/// <summary>
		/// The touch detector object that will manage the command.
		/// </summary>
		protected TouchDetector touchDetector;
	
		///<summary>
		///Gets the instance object.
		///</summary>
        public static WaitForInputCommand Create()
        {
            return WaitForInputCommand.CreateInstance<WaitForInputCommand>();
        }

		/// <summary>
		/// Execute the specified parameters and use this in local context.
		/// </summary>
        protected override void Execute_pv()
        {
            touchDetector = GameplayComponents.Instance.GetObjectComponent<TouchDetector>(StaticConf.GameComponentsID.TouchDetector);
            // Only the first touch counts. The detector is turned off in OnTouch, so further
            // touches are ignored.
            touchDetector.TouchCallBack = OnTouch;
            touchDetector.enabled = true;
        }

		/// <summary>
		/// Call back when the user touch a screen.
		/// </summary>
		/// <param name="x">The x coordinate.</param>
		/// <param name="y">The y coordinate.</param>
        protected void OnTouch(float x, float y)
        {
            touchDetector.enabled = false;
            commandEndCallback();
        }

        protected override void Interrupt_pv()
        {
            ReleaseTouchDetector();
            base.Interrupt_pv();
        }

        /// <summary>
        /// Turns the detector off and detaches this command's callback.
        /// </summary>
        private void ReleaseTouchDetector()
        {
            if (touchDetector == null) return;
            touchDetector.enabled = false;
            touchDetector.TouchCallBack = null;
        }

        /// <summary>
        /// Reset
        /// </summary>
        public override void Reset()
        {
            // The detector is turned off and its callback cleared before the reference is dropped.
            ReleaseTouchDetector();
            touchDetector = null;
        }
}
