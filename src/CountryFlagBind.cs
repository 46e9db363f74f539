/*
 * Serializable records that pair a country with the atlas and sprite name of its flag, grouped
 * under a nation by FlagCountryBinder so a whole list can be authored in the inspector or built in
 * code. CountryFlagBind is a MonoBehaviour whose Start and Update have empty bodies.
 */
using UnityEngine;

    public class CountryFlagBind : MonoBehaviour
    {

        void Start()
        {

        }

        void Update()
        {

        }
    }

[System.Serializable]
public class FlagCountryBinderElem
{
    /// <summary>
    /// Fills the private serialized fields directly; entries authored in the inspector get the same
    /// fields from Unity's serializer instead.
    /// </summary>
    public FlagCountryBinderElem(string iCountry, string iAtlasName, string iFlagSpriteName)
    {
        country = iCountry;
        atlasName = iAtlasName;
        flagSpriteName = iFlagSpriteName;
    }
    #region Serializer
    [SerializeField]
    private string country;
    [SerializeField]
    private string atlasName;
    [SerializeField]
    private string flagSpriteName;
    #endregion
    #region Accessors

    public string Country
    {
        get { return country; }
    }

    public string AtlasName
    {
        get { return atlasName; }
    }

    public string FlagSpriteName
    {
        get { return flagSpriteName; }
    }
    #endregion
}

[System.Serializable] 
public class FlagCountryBinder 
{
    /// <summary>
    /// Keeps the passed array reference, so later changes to the caller's array show through
    /// Countries.
    /// </summary>
    public FlagCountryBinder (string iNation, FlagCountryBinderElem [] iCountries) 
    {
        nation = iNation;
        countries = iCountries; 
    }
		
	[SerializeField]
    private string nation;
    [SerializeField]
    private FlagCountryBinderElem []countries;
	
	public string Nation { get { return this.nation; } }
    public FlagCountryBinderElem [] Countries { get { return countries; } }
}
