using System;

namespace Multiplayer
{
	/// <summary>
	/// Command that is asynchronous and can be canceled while waiting for the callback.
	/// </summary>
	public abstract class AsyncCommand : Command
	{
		/// <summary>
		/// Error codes returned by the start and stop hooks. Any value other than NONE is treated
		/// as a synchronous failure and rolls back the state flag set just before the hook ran.
		/// </summary>
		public enum AsyncCommandError
		{
			NONE = 0,
			UNKNOWN_ERROR = 1,
		}
		
		/// <summary>
		/// True from Execute until the start or stop completes. It blocks a second Execute and
		/// gates which completion callback is honoured.
		/// </summary>
		private bool running;
		/// <summary>
		/// Set while a stop is pending. CompleteStart checks it so a late start callback is ignored
		/// once Stop has been requested.
		/// </summary>
		private bool stopping;
		
		public event Action<AsyncCommand> OnStartingOperationBegin;
		public event Action<AsyncCommand> OnStartingOperationEnd;
		public event Action<AsyncCommand> OnStartingOperationError;
		
		public event Action<AsyncCommand> OnStoppingOperationBegin;
		public event Action<AsyncCommand> OnStoppingOperationEnd;
		public event Action<AsyncCommand> OnStoppingOperationError;
		
		public event Action<AsyncCommand> OnCompletedOperation;
		public event Action<AsyncCommand> OnCanceledOperation;
		
		public AsyncCommand(string id) : base(id)
		{
			
		}
		
		/// <summary>
		/// Interrupts whichever operation is still pending before clearing the events, so
		/// subclasses can release external work. Completion callbacks arriving afterwards still run
		/// the state checks but raise nothing, because the events are null.
		/// </summary>
		public override void Dispose()
		{
			// Decide how to stop the start if the command is pending
			if (running && (!stopping))
			{
				// A start is pending with no stop requested, so only the start needs interrupting.
				InternalStartOperationInterrupt();
			}
			
			// Decide how to stop the stop if the command is pending
			if (stopping)
			{
				// Once a stop is pending, only the stop is interrupted; the start it was
				// cancelling is not interrupted separately.
				InternalStopOperationInterrupt();
			}
			
			// Clear callbacks
			OnStartingOperationBegin = null;
			OnStartingOperationEnd = null;
			OnStartingOperationError = null;
			
			OnStoppingOperationBegin = null;
			OnStoppingOperationEnd = null;
			OnStoppingOperationError = null;
			
			OnCompletedOperation = null;
			OnCanceledOperation = null;
		}
		
		public override void Execute()
		{
			if (IsStartAllowed)
			{
				// Flags are set before StartOperation because the hook may call CompleteStart
				// synchronously, and CompleteStart only acts when running is already true.
				stopping = false;
				running = true;
				
				AsyncCommandError error_flag = StartOperation();
				
				if (error_flag != AsyncCommandError.NONE)
				{
					// A synchronous start error means no callback is expected, so running is
					// cleared to allow a retry.
					running = false;
				}
			}
		}
		
		public void Stop()
		{
			if (IsStopAllowed)
			{
				// Set before StopOperation so that a synchronous CompleteStop sees running &&
				// stopping and raises the cancel.
				stopping = true;
				
				AsyncCommandError error_flag = StopOperation();
				
				if (error_flag != AsyncCommandError.NONE)
				{
					// A stop error leaves the start still running. Clearing the flag lets Stop be
					// tried again and lets the start callback complete normally.
					stopping = false;
				}
			}
		}
		
		public void Cancel()
		{
			Stop();
		}
		
		private AsyncCommandError StartOperation()
		{
			// Raise the OnStartingOperationBegin callback
			RaiseAction(OnStartingOperationBegin);
			
			// Start the operation based on the concrete
			AsyncCommandError asyncResult =
				InternalStartOperation(CompleteStart);
			
			// Handle the response.
			if (asyncResult == AsyncCommandError.NONE)
			{
				RaiseAction(OnStartingOperationEnd);
			}
			else
			{
				RaiseAction(OnStartingOperationError);
			}
			
			return asyncResult;
		}
		
		private AsyncCommandError StopOperation()
		{
			// Raise the OnStoppingOperationBegin callback
			RaiseAction(OnStoppingOperationBegin);
			
			// Stop the operation based on the concrete
			AsyncCommandError asyncResult =
				InternalStopOperation(CompleteStop);
			
			// Handle the response.
			if (asyncResult == AsyncCommandError.NONE)
			{
				RaiseAction(OnStoppingOperationEnd);
			}
			else
			{
				RaiseAction(OnStoppingOperationError);
			}
			
			return asyncResult;
		}
		
		private void CompleteStart()
		{
			// Ignores the start callback if a stop was requested or the command already finished.
			// This keeps completion and cancellation mutually exclusive and each raised at most
			// once.
			if (running && (!stopping))
			{
				InternalCompletedOperation();
				
				// Raise the OnCompletedOperation callback
				RaiseAction(OnCompletedOperation);
				
				// Cleared after the events are raised, so handlers still see the command as
				// running.
				running = false;
				stopping = false;
			}
		}
		
		private void CompleteStop()
		{
			// Only a stop issued while running produces a cancel. A stop that arrives after the
			// start has completed is dropped.
			if (running && stopping)
			{
				InternalCanceledOperation();
				
				// Raise the OnCanceledOperation callback
				RaiseAction(OnCanceledOperation);
				
				running = false;
				stopping = false;
			}
		}
		
		private void RaiseAction(Action<AsyncCommand> action)
		{
			if (action != null)
			{
				action(this);
			}
		}
		
		/// <summary>
		/// Operations is allowed to start if its not already running and not awaiting to stop.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is start allowed; otherwise, <c>false</c>.
		/// </value>
		protected virtual bool IsStartAllowed
		{
			get { return !running; }
		}

		/// <summary>
		/// Operations is allowed to stop if its running and not awaiting to stop.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is stop allowed; otherwise, <c>false</c>.
		/// </value>
		protected virtual bool IsStopAllowed
		{
			get { return running && (!stopping); }
		}
		
		/// <summary>
		/// Specifies what to do when starting the async command. Override this method
		/// to specify and implement the command behaviour. if the operation completes
		/// synchronously the callback parameter can be ignored or passed at the end
		/// of the operation.
		/// </summary>
		/// <param name='callback'>
		/// Callback to be called if the operation completes asynchronously.
		/// </param>
		/// <returns>
		/// <c>AsyncCommandError.NONE</c> if operations were performed as expected or an error ocurred.
		/// In the case of non error response this method MUST call the <c>callback</c> parameter at some point.
		/// This method can return an error flag to determine a synchronous error.
		/// </returns>
		protected virtual AsyncCommandError InternalStartOperation(Action callback)
		{
			// The default completes synchronously, so OnCompletedOperation fires inside Execute
			// before OnStartingOperationEnd.
			callback();
			return AsyncCommandError.NONE;
		}
		
		/// <summary>
		/// Specifies what to do when stopping the async command. Override this method
		/// to specify and implement the stop command behaviour. if the operation completes
		/// synchronously the callback parameter can be ignored or passed at the end.
		/// </summary>
		/// <param name='callback'>
		/// Callback to be called if the operation completes asynchronously.
		/// </param>
		/// <returns>
		/// <c>AsyncCommandError.NONE</c> if operations were performed as expected or an error ocurred.
		/// In the case of non error response this method MUST call the <c>callback</c> parameter at some point.
		/// This method can return an error flag to determine a synchronous error.
		/// </returns>
		protected virtual AsyncCommandError InternalStopOperation(Action callback)
		{
			// The default cancels synchronously, so OnCanceledOperation fires before
			// OnStoppingOperationEnd.
			callback();
			return AsyncCommandError.NONE;
		}
		
		/// <summary>
		/// Handles the way an start operation is interrupted. Sometimes the operation
		/// need to be specific to do what the subclass wants to do.
		/// </summary>
		protected virtual void InternalStartOperationInterrupt()
		{
			
		}
		
		/// <summary>
		/// Handles the way an stop operation is interrupted. Sometimes the operation
		/// need to be specific to do what the subclass wants to do.
		/// </summary>
		protected virtual void InternalStopOperationInterrupt()
		{
			
		}
		
		/// <summary>
		/// Spefices what to do when the command operations are completed correctly.
		/// </summary>
		protected virtual void InternalCompletedOperation()
		{
			
		}
		
		/// <summary>
		/// Spefices what to do when the command operations are canceled.
		/// </summary>
		protected virtual void InternalCanceledOperation()
		{
			
		}
	}
}
