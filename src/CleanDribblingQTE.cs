/*
 * Performs the CleanSchemaCommand tag-based cleanup unchanged, which also ends the command;
 * dribblingParam only exposes a DribblingQTEParam in the inspector.
 */
using UnityEngine;

public class CleanDribblingQTE : CleanSchemaCommand
{
	#region public
	public static new CleanDribblingQTE Create()
	{
		return ScriptableObject.CreateInstance<CleanDribblingQTE>();
	}
	#endregion
	
	#region public & inspector
	public DribblingQTEParam dribblingParam;
	
	#endregion
	
	protected override void Execute_pv()
	{
	    base.Execute_pv();
	}
	
	protected override void Interrupt_pv ()
	{
		base.Interrupt_pv();
	}
}
