/*
 * Input field that can clear its text when focused and submits its value each time focus is lost.
 */
using UnityEngine;

public class UIInputSubmitOnDeselection : UIInput {

	//Variables exportadas al editor
	[SerializeField]
	public bool resetOnSelection = true;	
	
	
	protected override void OnSelect(bool isSelected){
		if(isSelected){
			if(resetOnSelection){
				value = string.Empty;
				label.text = string.Empty;
			}
			this.OnSelectEvent();			
		}else{
			this.OnDeselectEvent();		
			this.Submit();
		}
	}
}
