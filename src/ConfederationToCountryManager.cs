/*
 * Links a confederation popup to a nation popup. During Awake it maps each FootballConfederation
 * name to that confederation's countries. It then fills the nation popup with the IDs of the
 * countries for the selected confederation, which is found through the name of the selected
 * GameObject. A message appears when the list is empty. Opening the confederation grid hides the
 * nation picker and closing it shows it again. Changing the confederation refills the nation list
 * and lays its grid out again.
 */
using UnityEngine;
using System.Collections.Generic;
using FootballManagement;

public class ConfederationToCountryManager : MonoBehaviour
{

	/// <summary>
	/// Keys are the enum names, while lookups use the selected GameObject's name, so the two names
	/// must match exactly.
	/// </summary>
	private Dictionary<string, List<Country>> confederationToCountries;
	private List<string> mCountriesIDs = new List<string>();

	[SerializeField]
	private UIPopupGrid confederationSelectedField;
	
	[SerializeField]
	private UIPopupGrid nationSelectedField;
	
	[SerializeField]
	private UIGridFiller confederationsGridFiller;

	[SerializeField]
	private UICountryGridFiller nationsGridFiller;

	[SerializeField]
	private GameObject noNationFoundMsg;

	void Awake()
	{
		this.InitDictionary();
		this.mCountriesIDs = new List<string>();
		this.updateCountryIDs();
	}

	void Start () 
	{
		// The nation popup starts open.
		this.nationSelectedField.OpenPopup();

		base.enabled = false;
	}

	private void InitDictionary()
	{
		ManagementDataManager dataManag = ManagementDataManager.GetInstance();
		this.confederationToCountries = new Dictionary<string, List<Country>>();

		foreach(FootballConfederation legaConfed in System.Enum.GetValues(typeof(FootballConfederation)))
		{
			this.confederationToCountries.Add( legaConfed.ToString(), dataManag.GetCountriesByConfederation( legaConfed ) );
		}
	}

	public void OnConfederationsGridOpen()
	{
		this.nationSelectedField.ClosePopup();
		this.noNationFoundMsg.SetActive(false);
		this.nationSelectedField.gameObject.SetActive(false);
	}

	public void OnConfederationsGridClose()
	{
		this.nationSelectedField.gameObject.SetActive(true);
		// The message shows only when the selected confederation is a known key with zero
		// countries.
		this.noNationFoundMsg.SetActive(this.confederationToCountries.ContainsKey(this.confederationSelectedField.Selected.name)
			&& this.confederationToCountries[this.confederationSelectedField.Selected.name].Count == 0);
	}
	
	public void OnConfederationsGridValueChange()
	{
		// Hides the previously selected nation item, since it may not belong to the new
		// confederation.
		this.nationSelectedField.Selected.SetActive(false);
		this.noNationFoundMsg.SetActive(false);
		this.updateCountryIDs();

		// An inactive grid is switched on only for the Reposition call, then switched off again.
		if(!this.nationsGridFiller.gameObject.activeInHierarchy)
		{
			this.nationsGridFiller.gameObject.SetActive(true);
			this.nationsGridFiller.Reposition();
			this.nationsGridFiller.gameObject.SetActive(false);
		}
		else
		{
			this.nationsGridFiller.Reposition();
		}

		this.nationSelectedField.OpenPopup();
	}

	private void updateCountryIDs()
	{
		this.mCountriesIDs.Clear();
		
		// The selected name must be a key here; unlike OnConfederationsGridClose, this method does
		// not check ContainsKey.
		for(int i = 0; i < this.confederationToCountries[this.confederationSelectedField.Selected.name].Count; i++)
		{
			this.mCountriesIDs.Add(this.confederationToCountries[this.confederationSelectedField.Selected.name][i].Data.ID);
		}

		this.noNationFoundMsg.SetActive(this.mCountriesIDs.Count == 0);
		// The popup receives an array copy of the IDs in the confederation's list order.
		this.nationSelectedField.SetElems(mCountriesIDs.ToArray());
	}

}
