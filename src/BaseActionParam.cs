using UnityEngine;

public class BaseActionParam
{  
	/// <summary>
	/// Actions that never set endCondition report Interrupt.
	/// </summary>
	public const GameEvent	_DEFAULT_END_CONDITION = GameEvent.Interrupt;
	
    public GameEvent 		endCondition = _DEFAULT_END_CONDITION;
    
    /*
     * Use this attribute to indicate action software 
     * to wait (this) frames before start the action
     * The minimum value is 1
     */
    private int				waitFrame = 1;
    
    public int WaitFrame
    {
    	get{return this.waitFrame;}
    	// Values below 1 are clamped to 1, so the wait is never zero frames.
    	set{waitFrame = Mathf.Max(1,value);}
    }
}
