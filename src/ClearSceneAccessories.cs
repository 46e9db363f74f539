/*
 * Tears down every active MateSelector: each is unparented, reset and deactivated through the
 * pool, then all are released to MatchResourcesManager in one call before the command ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClearSceneAccessories : BaseCommand
{
	public static new ClearSceneAccessories Create()
	{
		return ScriptableObject.CreateInstance<ClearSceneAccessories>();
	}
	
	protected override void Execute_pv()
	{
		List<GameObject> selectedElements = MatchResourcesManager.Instance.GetActiveObjectsByTag("MateSelector");
		for( int i = 0; i < selectedElements.Count; i++ )
		{
			MateSelector selector = selectedElements[i].GetComponent<MateSelector>();
			selectedElements[i].transform.parent = null;
			selector.Reset();
			ObjectsPool.ManagedObject.SetActive(selectedElements[i], false);
		}
		MatchResourcesManager.Instance.ReleaseObject(selectedElements.ToArray());
		
		commandEndCallback();
	}
	
	protected override void Interrupt_pv () 
	{
		base.Interrupt_pv();
	}
}
