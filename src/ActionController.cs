/*
 * Runs one registered action handler at a time as a Unity component. StartAction looks the handler
 * up by ID and waits WaitFrame frames in Update. BeginAction then calls InitAction, raises
 * OnActionBegin and calls the handler's StartAction with EndAction as its completion callback.
 * EndAction clears the busy state before raising OnActionEnd and the caller's callback, so a new
 * action can be started from inside either of them. waitHandler is true from the moment the
 * handler begins until it completes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActionController : MonoBehaviour
{
	public event Action<int, BaseActionParam> OnActionBegin;
	public event Action<int, BaseActionParam> OnActionEnd;
	
	private Dictionary<int, BaseActionHandler> 	actionCollection = new Dictionary<int, BaseActionHandler>();
	private BaseActionHandler 					_actionHandler;
	private Action<BaseActionParam> 			_actionCallback;
	private BaseActionParam 					_inOutParam;
	
	private int 		startFrameCount;
	private bool 		waitHandler = false;
	private	bool 		disabledByUser = false;
	
	private void Start()
	{
		// Update is only needed while waiting for frames, so it starts disabled unless a wait is already pending.
		if( this._actionHandler == null || this.waitHandler )
		{
			this.enabled = false;
		}
	}
	
	public void AddAction (int actionId, BaseActionHandler actionHandler)
	{
		// Handlers can only be registered while no action is pending or running. A duplicate
		// actionId throws from Dictionary.Add.
		if( this._actionHandler == null )
		{
			this.actionCollection.Add( actionId, actionHandler );
			actionHandler.InitializeHandler();
		}
	}
	
	private BaseActionHandler GetActionById (int actionId)
	{
		// An unregistered ID throws KeyNotFoundException; it does not return null.
		return this.actionCollection[ actionId ];
	}
	
	public void StartAction (int actionId, Action<BaseActionParam> actionCallback, BaseActionParam inOutParam)
	{
		// A start request while another action is pending or running is ignored without notice.
		if(this._actionHandler == null)
		{
			this._actionHandler = this.GetActionById( actionId );
			
			if( this._actionHandler != null )
			{
				this._actionCallback = actionCallback;
				this._inOutParam = inOutParam;
				
				// do wait or init immediately
				if( this._inOutParam.WaitFrame > 0 )
				{
					// Example: WaitFrame 3 enables Update, which counts 1, 2, 3 and begins the
					// action on the third frame.
					this.startFrameCount = 0;
					this.enabled = true;
				}
				else
				{
					this.BeginAction();
				}
			}
		}
	}
	
	private void Update()
	{	
		if( !this.waitHandler )
		{
			if( ++this.startFrameCount >= this._inOutParam.WaitFrame )
			{
				this.enabled = false;
				this.startFrameCount = 0;
				this.BeginAction();
			}
		}
	}
	
	private void BeginAction ()
	{
		if( this._actionHandler != null )
		{
			// Set before the handler starts, because a handler may call EndAction synchronously
			// inside StartAction, as ActionCPU does, and EndAction ignores calls while this is
			// false.
			this.waitHandler = true;
			this._actionHandler.InitAction( this._inOutParam );
			if(this.OnActionBegin != null) 
			{
				this.OnActionBegin(this._actionHandler.ID, this._inOutParam);
			}
			this._actionHandler.StartAction( this.EndAction , this._inOutParam );
		}
	}
	
	private void EndAction(BaseActionParam actionParam)
	{
		if( this.waitHandler )
		{
			// The ID is read before the handler reference is cleared, so OnActionEnd can still
			// report it.
			int actionId = this._actionHandler.ID;
			this.waitHandler = false;
			this._actionHandler = null;
			if(this.OnActionEnd != null) 
			{
				this.OnActionEnd(actionId, actionParam);
			}
			this._actionCallback( actionParam );
		}
	}
	
	public void InterruptAction()
	{
		// Once the action has begun, the handler decides how to finish and must call back into
		// EndAction.
		if( this.waitHandler )
		{
			this._actionHandler.InterruptAction( this.EndAction , this._inOutParam );
		}
		else if( this._actionHandler != null )
		{
			// interrupt before starting action
			// we only destroy this action
			this.enabled = false;
			
			if(this._inOutParam != null)
			{
				this._inOutParam.endCondition = GameEvent.Interrupt;
			}
			
			// Set so that EndAction accepts the call for an action that never began. OnActionBegin
			// is not raised in this case, but OnActionEnd is.
			this.waitHandler = true;
			this.EndAction( this._inOutParam );
			
		}
	}
	
	public void Enable()
	{
		// Only undoes a previous Disable. The frame wait restarts from zero when resumed.
		if( this.disabledByUser && !this.enabled )
		{
			this.startFrameCount = 0;
			this.disabledByUser = false;
			this.enabled = true;
		}
	}
	
	public void Disable()
	{
		if( !this.disabledByUser && this.enabled )
		{
			this.enabled = false;
			this.disabledByUser = true;
		}
	}
	
	public bool DisabledByUser
	{
		get{return this.disabledByUser;}
	}
		
	public void OnDestroy()
	{
		// Every registered handler is terminated, including handlers that were never started.
		foreach(KeyValuePair<int, BaseActionHandler> keyvalue in actionCollection)
		{
			keyvalue.Value.TerminateHandler();
		}
		
		this._actionHandler = null;
		this.actionCollection.Clear();
		this.actionCollection = null;
		this.OnActionBegin = null;
		this.OnActionEnd = null;
	}
}
