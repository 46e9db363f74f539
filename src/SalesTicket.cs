/*
 * Shows an old price in a label and toggles its own GameObject; Awake disables the component,
 * which only responds to calls.
 */
using UnityEngine;

public class SalesTicket: MonoBehaviour
{
	#region Canviar a prefabs
	[SerializeField] private UILabel oldPriceMoney;
	#endregion
	
	private void Awake()
	{
		this.enabled = false;
	}
	
	public void SetOldPrice(string oldPriceText)
	{
		oldPriceMoney.text = oldPriceText;
	}
	
	public void SetActive(bool active)
	{		
		gameObject.SetActive(active);		
	}
}
