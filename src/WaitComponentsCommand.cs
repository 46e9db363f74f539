using UnityEngine;

/// <summary>
/// Wait components command.
/// </summary>
public class WaitComponentsCommand : BaseCommand
{
		///<summary>
		///Gets the instance for the lock sistem components.
		///</summary>
        public static WaitComponentsCommand Create()
        {
            return WaitComponentsCommand.CreateInstance<WaitComponentsCommand>();
        }
	
		/// <summary>
		/// If there is lock then wait otherwise send call back should.
		/// </summary>
        protected override void Execute_pv()
        {
            // If the components are not locked, the command ends straight away. Otherwise it ends
            // on the first unlock event.
            if(LockComponents.Instance.IsLocked)
            {
                LockComponents.Instance.OnUnlock += OnWaitEnd;
            }
            else
                commandEndCallback();
        }

		/// <summary>
		/// calls back functions when components are free again.
		/// </summary>
        private void OnWaitEnd()
        {
            // The handler unsubscribes before ending, so a later unlock does not end this command
            // a second time.
            LockComponents.Instance.OnUnlock -= OnWaitEnd;
            commandEndCallback();
        }

        protected override void Interrupt_pv()
        {
              base.Interrupt_pv();
        }

        public override void Reset()
        {

        }
}
